using System;

namespace ApertureTools
{
    /// <summary>The axis the rotate tool turns the object about.</summary>
    [Flags]
    public enum EditMode
    {
        Not = 0,
        X = 1,
        Y = 2,
        NormalZ = 4
    }
}
