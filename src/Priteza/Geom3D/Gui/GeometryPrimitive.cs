/*
 * A GUI primitive that pairs a Geometry3D with a transform. The Transform setter replaces null
 * with the shared IdentityTransform, so the getter never returns null.
 */
using Priteza.Datamodel.Common;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    public class GeometryPrimitive : GuiPrimitive
    {
        private ITransform3D transform = IdentityTransform.Instance;

        public Geometry3D Geometry { get; set; }

        public ITransform3D Transform
        {
            get { return transform; }
            set { transform = value ?? IdentityTransform.Instance; }
        }

        public AbstractChild[] UnoccludableAssociatedObjects { get; set; }
    }
}
