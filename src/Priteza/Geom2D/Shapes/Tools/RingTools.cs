/*
 * Two small helpers: a tolerance test that hands off to Line2D, and a choice between two points by
 * their DistanceSqr to a third.
 */
namespace Priteza.Geom2D.Shapes.Tools
{
    public static class RingTools
    {
        public static bool IsPointBelongToLine(Line2D line, Point2D point, double tolerance)
        {
            return line.IsPointBelongToLine(point, tolerance);
        }

        /// <summary>
        /// On a tie p1 is returned, because the test is strict.
        /// </summary>
        public static Point2D SelectNearestPoint(Point2D point, Point2D p1, Point2D p2)
        {
            return point.DistanceSqr(p2) < point.DistanceSqr(p1) ? p2 : p1;
        }
    }
}
