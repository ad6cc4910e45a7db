using System;

namespace Priteza.Framework.ModuleCommunications
{
    /// <summary>What changed in an invalidated object.</summary>
    [Flags]
    public enum ChangeAspect
    {
        None = 0,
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
        All = Geometry | Location | Structure | StructureEx | StructureOut | Construction | Ownership | Furniture | Graphical | Gui | Visible | VisibilityOfObject
    }
}
