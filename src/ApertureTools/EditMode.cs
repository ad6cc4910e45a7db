/*
 * Bit flags for edit modes, combinable, with Not meaning no flag.
 */
using System;

namespace ApertureTools
{
    [Flags]
    public enum EditMode
    {
        Not = 0,
        X = 1,
        Y = 2,
        NormalZ = 4
    }
}
