using System;

namespace Priteza.Framework
{
    /// <summary>What placed objects snap to on surfaces.</summary>
    [Flags]
    public enum SurfaceSnapMode
    {
        None = 0,
        Edges = 1,
        Objects = 2,
        Tiling = 4
    }
}
