namespace Priteza.Framework.UI.Tools
{
    /// <summary>A tool's state after an action, kept by the undo stack.</summary>
    public interface IToolState
    {
    }
}
