/*
 * Display options for a tool: a vertical line that can always show, off by default, and the
 * placement mode.
 */
namespace EditorTools
{
    public class ToolSettings
    {
        public bool ShowAlwaysVerticalLine { get; set; }

        public ToolSettings()
        {
            ShowAlwaysVerticalLine = false;
        }

        public PlaceTools.ToolModeKind Mode { get; set; }
    }
}
