/*
 * Three ways a selection highlight can be drawn: rectangle, fill, border.
 */
namespace Priteza.Framework.Settings
{
    public enum HighlightSelectionStyles
    {
        Rectangle,
        Fill,
        Border
    }
}
