namespace ApertureTools
{
    /// <summary>The edit mode (rotation axis) of the rotate tool.</summary>
    public class ToolModeHolder
    {
        public EditMode Modes { get; set; }
    }
}
