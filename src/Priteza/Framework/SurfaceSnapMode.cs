/*
 * Combinable snap-target flags; e.g. Edges | Tiling has the value 5.
 */
using System;

namespace Priteza.Framework
{
    [Flags]
    public enum SurfaceSnapMode
    {
        Edges = 1,
        Objects = 2,
        Tiling = 4
    }
}
