/*
 * A straight segment between two stored endpoints, usable as a Shape. Length, vectors, nearest
 * points and bounds are rebuilt from X1..Y2 on each call rather than cached. Setting the
 * coordinates directly is therefore reflected at once. Distance checks clamp to the segment, while
 * GetProjection works on the infinite line.
 */
using System;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Line2D : Shape
    {
        public Line2D()
        {
        }

        public Line2D(double x1, double y1, double x2, double y2)
        {
            SetLine(x1, y1, x2, y2);
        }

        public Line2D(Point2D p1, Point2D p2) : this(p1.X, p1.Y, p2.X, p2.Y)
        {
        }

        public Line2D(Point2D p1, Vector2D direction) : this(p1, p1 + direction)
        {
        }

        public double X1 { get; set; }

        public double Y1 { get; set; }

        public double X2 { get; set; }

        public double Y2 { get; set; }

        public double Length => GetP1().Distance(GetP2());

        public Point2D GetP1()
        {
            return new Point2D(X1, Y1);
        }

        public Point2D GetP2()
        {
            return new Point2D(X2, Y2);
        }

        public Point2D GetCenterPoint()
        {
            return new Point2D((X1 + X2) / 2, (Y1 + Y2) / 2);
        }

        public void SetLine(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public void SetLine(Line2D line)
        {
            SetLine(line.X1, line.Y1, line.X2, line.Y2);
        }

        public Vector2D GetVector(bool normalize)
        {
            Vector2D v = new Vector2D(GetP1(), GetP2());
            return normalize ? v.Normalize() : v;
        }

        /// <summary>
        /// Pushes both ends outward along the direction by distance: (0,0)-(10,0) with 2 becomes
        /// (-2,0)-(12,0), and a negative value pulls the ends inward.
        /// </summary>
        public void Enlarge(double distance)
        {
            Vector2D d = GetVector(true) * distance;
            Point2D p1 = GetP1() - d, p2 = GetP2() + d;
            SetLine(p1.X, p1.Y, p2.X, p2.Y);
        }

        public bool IsNaN()
        {
            return double.IsNaN(X1) || double.IsNaN(Y1) || double.IsNaN(X2) || double.IsNaN(Y2);
        }

        /// <summary>
        /// Compares the X values within 1e-6, so nearly vertical segments count as vertical.
        /// </summary>
        public bool IsVertical()
        {
            return Math.Abs(X1 - X2) < 1e-6;
        }

        public double PtSegDistSq(Point2D point)
        {
            return PtSegDistSq(GetP1(), GetP2(), point);
        }

        /// <summary>
        /// Compares the squared distance to the segment, not to the infinite line, with the squared
        /// tolerance.
        /// </summary>
        public bool IsPointBelongToLine(Point2D point, double tolerance = 1e-3)
        {
            return PtSegDistSq(point) <= tolerance * tolerance;
        }

        public Point2D GetProjection(Point2D point)
        {
            Vector2D d = new Vector2D(GetP1(), GetP2());
            double lengthSqr = d * d;
            // Written as not-greater-than-zero so that a NaN length also returns NaN. Unlike
            // GetNearestPoint, the projection is onto the infinite line and is not clamped.
            if (!(lengthSqr > 0))
                return Point2D.NaN;
            return GetP1() + d * ((point - GetP1()) * d / lengthSqr);
        }

        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.FromPoints(new[] { GetP1(), GetP2() });
        }

        public override GeneralPath ToGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(X1, Y1);
            path.LineTo(X2, Y2);
            return path;
        }

        public static double PtSegDistSq(Point2D a, Point2D b, Point2D point)
        {
            return point.DistanceSqr(GetNearestPoint(a, b, point));
        }

        /// <summary>
        /// The parameter t = (point - a)·d / |d|² is clamped to 0..1. For a (0,0), b (10,0) and
        /// point (15,3), t = 1.5 clamps to 1, giving (10,0) and a squared distance of 34. A
        /// zero-length segment returns a.
        /// </summary>
        public static Point2D GetNearestPoint(Point2D a, Point2D b, Point2D point)
        {
            Vector2D d = b - a;
            double lengthSqr = d * d;
            return lengthSqr > 0 ? a + d * Math.Max(0, Math.Min(1, (point - a) * d / lengthSqr)) : a;
        }
    }
}
