using System;

namespace ApertureTools
{
    /// <summary>What the transform gizmo is doing.</summary>
    [Flags]
    public enum TransformModes
    {
        None = 0,
        Move = 1,
        Rotate = 2
    }
}
