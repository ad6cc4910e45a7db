/*
 * Helpers that measure shapes through their outline. CreateSegmentsFromShape flattens a shape into
 * straight Segment2D pieces, and the distance and intersection searches walk those pieces with a
 * fixed flatness of 0.1. The other helpers find the farthest pair of points or the nearest line by
 * brute force; they write results into ref parameters or return null when nothing qualifies.
 */
using System.Collections.Generic;
using Priteza.Geom2D.Lines;

namespace Priteza.Geom2D.Shapes.Tools
{
    public static class ShapeTools
    {
        /// <summary>
        /// Closed polylines get their first point appended, so the closing edge becomes a segment.
        /// Pairs of consecutive points that compare equal are skipped.
        /// </summary>
        public static List<Segment2D> CreateSegmentsFromShape(Shape shape, AffineTransform transform, double flatness)
        {
            List<Segment2D> result = new List<Segment2D>();
            List<bool> closed = new List<bool>();
            List<List<Point2D>> polylines = shape.ToGeneralPath().Flatten(transform, flatness, closed);
            for (int i = 0; i < polylines.Count; i++)
            {
                List<Point2D> points = polylines[i];
                if (closed[i] && points.Count > 2)
                    points.Add(points[0]);
                for (int j = 0; j + 1 < points.Count; j++)
                    if (points[j] != points[j + 1])
                        result.Add(new Segment2D(points[j], points[j + 1]));
            }
            return result;
        }

        /// <summary>
        /// p1 and p2 keep their incoming values when fewer than two points are given.
        /// </summary>
        public static void SearchMostDistantPoints(IEnumerable<Point2D> points, ref Point2D p1, ref Point2D p2)
        {
            Point2DCollection most = new Point2DCollection(points).GetMostDistantPoints();
            if (most.Count == 2)
            {
                p1 = most[0];
                p2 = most[1];
            }
        }

        /// <summary>
        /// A null sequence counts as empty. Returns null when there are no lines, and the first of
        /// any tied lines otherwise.
        /// </summary>
        public static Line2D SearchNearestLine(IEnumerable<Line2D> lines, Point2D point)
        {
            Line2D nearest = null;
            double min = double.MaxValue;
            foreach (Line2D line in lines ?? new Line2D[0])
            {
                double d = line.PtSegDistSq(point);
                if (d < min)
                {
                    min = d;
                    nearest = line;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Returns positive infinity and leaves nearest as it was when the shape yields no
        /// segments; otherwise nearest is the closest point found on the flattened outline.
        /// </summary>
        public static double CalculateDistance(Shape shape, Point2D point, ref Point2D nearest)
        {
            double min = double.PositiveInfinity;
            foreach (Segment2D segment in CreateSegmentsFromShape(shape, null, 0.1))
            {
                Point2D candidate = Line2D.GetNearestPoint(segment.P1, segment.P2, point);
                double d = candidate.Distance(point);
                if (d < min)
                {
                    min = d;
                    nearest = candidate;
                }
            }
            return min;
        }

        /// <summary>
        /// Results for which IsNaN is true are skipped. A point within 1e-6 of one already found is
        /// not added again, so a crossing at the shared vertex of two neighbouring segments is
        /// listed once.
        /// </summary>
        public static List<Point2D> GetIntersectionPoints(Shape shape, Line2D line)
        {
            List<Point2D> result = new List<Point2D>();
            foreach (Segment2D segment in CreateSegmentsFromShape(shape, null, 0.1))
            {
                Point2D p = LineIntersector.Intersect(segment.P1, segment.P2, line.GetP1(), line.GetP2());
                if (!p.IsNaN() && !result.Exists(q => q.DistanceSqr(p) < 1e-12))
                    result.Add(p);
            }
            return result;
        }
    }
}
