namespace Priteza.Geom2D.Shapes.Tools
{
    public static class RingTools
    {
        /// <summary>Whether the point lies on the segment, within <paramref name="tolerance"/>.</summary>
        public static bool IsPointBelongToLine(Line2D line, Point2D point, double tolerance)
        {
            return line.IsPointBelongToLine(point, tolerance);
        }

        /// <summary>Whichever of <paramref name="p1"/> and <paramref name="p2"/> is nearer to <paramref name="point"/> (p1 on a tie).</summary>
        public static Point2D SelectNearestPoint(Point2D point, Point2D p1, Point2D p2)
        {
            return point.DistanceSqr(p2) < point.DistanceSqr(p1) ? p2 : p1;
        }
    }
}
