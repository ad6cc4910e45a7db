namespace Priteza.Framework.UI
{
    /// <summary>How the views present the document.</summary>
    public enum ViewModes
    {
        Normal,
        Plan,
        Elevation,
        View3D
    }
}
