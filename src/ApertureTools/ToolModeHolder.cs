/*
 * Holds one settable combination of EditMode flags and has no logic.
 */
namespace ApertureTools
{
    public class ToolModeHolder
    {
        public EditMode Modes { get; set; }
    }
}
