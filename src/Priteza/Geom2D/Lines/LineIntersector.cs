/*
 * Intersects two segments with cross products. It returns NaN when they are parallel or
 * degenerate, or when they do not meet.
 */
using System;
using Priteza.Geom1D;

namespace Priteza.Geom2D.Lines
{
    public static class LineIntersector
    {
        public static Point2D Intersect(Point2D a1, Point2D a2, Point2D b1, Point2D b2)
        {
            Vector2D r = a2 - a1, s = b2 - b1, q = b1 - a1;
            double den = r.X * s.Y - r.Y * s.X;
            // The threshold scales with both segment lengths. A zero-length segment gives 0 > 0,
            // which fails, and a NaN also fails.
            if (!(Math.Abs(den) > 1e-12 * r.Length() * s.Length()))
                return Point2D.NaN;
            // t locates the hit along a and u along b. For a (0,0)-(2,0) and b (1,-1)-(1,1), den
            // is 4 and t = u = 0.5, giving (1,0).
            double t = (q.X * s.Y - q.Y * s.X) / den, u = (q.X * r.Y - q.Y * r.X) / den;
            // The 1e-9 slack keeps hits that land exactly on an endpoint.
            Interval range = new Interval(-1e-9, 1 + 1e-9);
            return range.Contains(t) && range.Contains(u) ? a1 + r * t : Point2D.NaN;
        }
    }
}
