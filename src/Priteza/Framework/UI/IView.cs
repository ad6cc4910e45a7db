namespace Priteza.Framework.UI
{
    /// <summary>Marks a control that shows the document.</summary>
    public interface IView
    {
    }
}
