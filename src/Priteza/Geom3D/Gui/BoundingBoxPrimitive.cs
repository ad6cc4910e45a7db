using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    /// <summary>The twelve edges of a box.</summary>
    public class BoundingBoxPrimitive : GuiPrimitive
    {
        public BoundingBox BoundingBox { get; set; }
    }
}
