/*
 * Supplies the placement geometry for room objects. GeometryToWorld puts the inverse of the
 * geometry's own transform in front of a placement, and BuildBoundingBox uses that matrix to box
 * the geometry. Without geometry it boxes a plain Width by Thickness by Height block instead.
 */
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditorTools
{
    public abstract partial class RoomObjectBase
    {
        public Matrix4D GeometryToWorld(Matrix4D placement)
        {
            return Geometry == null ? placement : Geometry.Transform.BuildMatrix().Inverse * placement;
        }

        protected virtual BoundingBox BuildBoundingBox(Matrix4D matrix)
        {
            if (Geometry == null)
                return new BoundingBox(Width, Thickness, Height).Transform(matrix);
            return Geometry.CalculateBoundingBox(GeometryToWorld(matrix));
        }

        public virtual Point2D GetInsertionPoint()
        {
            return GetUserLocationPoint(UserLocationType);
        }
    }
}
