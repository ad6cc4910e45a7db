/*
 * Flags describing what kind of change an object underwent. Each value is a distinct bit, so
 * aspects combine, e.g. Geometry | Location is 3.
 */
using System;

namespace Priteza.Framework.ModuleCommunications
{
    [Flags]
    public enum ChangeAspect
    {
        Geometry = 1,
        Location = 2,
        Structure = 4,
        StructureEx = 8,
        StructureOut = 16,
        Construction = 32,
        Ownership = 64,
        Furniture = 128,
        Graphical = 256,
        Gui = 512,
        Visible = 1024,
        VisibilityOfObject = 2048,
    }
}
