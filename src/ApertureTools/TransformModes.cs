/*
 * Bit flags for transform modes; only Rotate is defined, as 2.
 */
using System;

namespace ApertureTools
{
    [Flags]
    public enum TransformModes
    {
        None = 0,
        Rotate = 2
    }
}
