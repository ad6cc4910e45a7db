using Priteza.Datamodel.Common;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    /// <summary>A mesh filled with one colour (its alpha makes it see-through), moved by Transform.</summary>
    public class GeometryPrimitive : GuiPrimitive
    {
        private ITransform3D transform = IdentityTransform.Instance;

        public Geometry3D Geometry { get; set; }

        public ITransform3D Transform
        {
            get { return transform; }
            set { transform = value ?? IdentityTransform.Instance; }
        }

        /// <summary>The elements the mesh must never hide (the highlighted element itself).</summary>
        public AbstractChild[] UnoccludableAssociatedObjects { get; set; }
    }
}
