namespace Priteza.Framework.Settings
{
    /// <summary>How the 3D view marks the selected element.</summary>
    public enum HighlightSelectionStyles
    {
        Rectangle,
        Fill,
        Border
    }
}
