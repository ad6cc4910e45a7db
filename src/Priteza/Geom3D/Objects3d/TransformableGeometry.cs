/*
 * Abstract base tying a parent element and an Object3D to the matrix that places the object, each
 * subclass computing that matrix in GetMatrix.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public abstract class TransformableGeometry : AbstractChild
    {
        protected TransformableGeometry(AbstractChild parent, Object3D geometry)
        {
            Parent = parent;
            Geometry = geometry;
        }

        public Object3D Geometry { get; set; }

        public abstract Matrix4D GetMatrix();
    }
}
