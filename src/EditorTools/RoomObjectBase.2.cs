using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditorTools
{
    public abstract partial class RoomObjectBase
    {
        /// <summary>From the preview geometry's own coordinates to the coordinates <paramref name="placement"/> puts the object in.</summary>
        public Matrix4D GeometryToWorld(Matrix4D placement)
        {
            return Geometry == null ? placement : Geometry.Transform.BuildMatrix().Inverse * placement;
        }

        /// <summary>The object's box when placed by <paramref name="matrix"/>.</summary>
        protected virtual BoundingBox BuildBoundingBox(Matrix4D matrix)
        {
            if (Geometry == null)
                return new BoundingBox(Width, Thickness, Height).Transform(matrix);
            return Geometry.CalculateBoundingBox(GeometryToWorld(matrix));
        }

        /// <summary>The point of the object (in its ground plane) that follows the mouse while it is placed.</summary>
        public virtual Point2D GetInsertionPoint()
        {
            return GetUserLocationPoint(UserLocationType);
        }
    }
}
