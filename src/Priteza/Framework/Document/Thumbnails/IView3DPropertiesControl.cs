namespace Priteza.Framework.Document.Thumbnails
{
    /// <summary>A control that edits the 3D view properties used for pictures.</summary>
    public interface IView3DPropertiesControl
    {
        View3DProperties Properties { get; set; }
    }
}
