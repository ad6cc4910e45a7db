/*
 * A GUI primitive that carries only a BoundingBox besides the base settings.
 */
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    public class BoundingBoxPrimitive : GuiPrimitive
    {
        public BoundingBox BoundingBox { get; set; }
    }
}
