/*
 * Bit flags that can be combined; All sets all five.
 */
using System;

namespace PlaceTools
{
    [Flags]
    public enum ToolModeKind
    {
        DrawVerticalLines = 1,
        DrawHorizontalLinesParallelToZAxis = 2,
        Select = 4,
        Drag = 8,
        ShowObstacle = 16,
        All = DrawVerticalLines | DrawHorizontalLinesParallelToZAxis | Select | Drag | ShowObstacle
    }
}
