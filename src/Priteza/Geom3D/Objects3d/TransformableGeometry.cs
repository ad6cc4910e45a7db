using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// A movable part of an element (a door leaf, a sash, a drawer): its geometry and how it is moved now. It is a
    /// child of its element, so that the 3D scene can key the part's own object group by it.
    /// </summary>
    [Serializable]
    public abstract class TransformableGeometry : AbstractChild
    {
        protected TransformableGeometry(AbstractChild parent, Object3D geometry)
        {
            Parent = parent;
            Geometry = geometry;
        }

        /// <summary>The part's geometry in the element's coordinates, before GetMatrix.</summary>
        public Object3D Geometry { get; set; }

        /// <summary>The part's current movement, in the element's coordinates.</summary>
        public abstract Matrix4D GetMatrix();
    }
}
