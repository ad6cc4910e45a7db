/*
 * Offsets a shape's outline by a distance through Clipper2, and keeps the unscaled area when the
 * offset leaves nothing.
 */
using Clipper2Lib;

namespace Priteza.Geom2D.Shapes.Tools
{
    public static class ShapeScaler
    {
        /// <summary>
        /// Uses miter joins with a miter limit of 2 on closed polygons; a positive distance grows
        /// the shape and a negative one shrinks it. For example, a 10×10 square shrunk by 6
        /// vanishes, so the unscaled square is returned instead.
        /// </summary>
        public static Area ScaleShapeProtected(Shape shape, double distance)
        {
            Area area = new Area(shape);
            Area result = new Area(Clipper.InflatePaths(area.GetPaths(), distance, JoinType.Miter, EndType.Polygon, 2.0, Area.Precision));
            return result.IsEmpty() ? area : result;
        }
    }
}
