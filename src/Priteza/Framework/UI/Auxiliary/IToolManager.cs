namespace Priteza.Framework.UI.Auxiliary
{
    /// <summary>Marks the object that runs a view's editing tools.</summary>
    public interface IToolManager
    {
    }
}
