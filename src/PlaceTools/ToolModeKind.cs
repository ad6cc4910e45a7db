using System;

namespace PlaceTools
{
    /// <summary>What a placing tool shows and allows (see <c>EditorTools.ToolSettings.Mode</c>).</summary>
    [Flags]
    public enum ToolModeKind
    {
        None = 0,
        /// <summary>Vertical lines from the object down to the floor.</summary>
        DrawVerticalLines = 1,
        /// <summary>Horizontal lines along the object parallel to the walls.</summary>
        DrawHorizontalLinesParallelToZAxis = 2,
        /// <summary>Clicking an object in the view selects it.</summary>
        Select = 4,
        /// <summary>The object is dragged.</summary>
        Drag = 8,
        /// <summary>The objects that stop the placed one are shown.</summary>
        ShowObstacle = 16,
        All = DrawVerticalLines | DrawHorizontalLinesParallelToZAxis | Select | Drag | ShowObstacle
    }
}
