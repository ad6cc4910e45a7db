/*
 * A path of move, line, quadratic, cubic and close segments. It is stored as a list of segment
 * types plus one flat list of coordinates, where each type consumes CoordCount coordinates in
 * order. Shapes are copied in through their PathIterator. Other shapes reach Area and ShapeTools
 * through ToGeneralPath followed by Flatten, which turns curves into polylines using a step count
 * derived from the control points. GetPathIterator iterates a copy, so transforms never touch the
 * stored path.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public class GeneralPath : Shape
    {
        /// <summary>
        /// Tied to m_coords only by count: the coordinates of segment k start after the CoordCount
        /// sums of all earlier types.
        /// </summary>
        private readonly List<PathIteratorSeg> m_types = new List<PathIteratorSeg>();
        private readonly List<double> m_coords = new List<double>();

        public GeneralPath()
        {
        }

        public GeneralPath(Shape shape)
        {
            Append(shape, false);
        }

        public void MoveTo(double x, double y)
        {
            Add(PathIteratorSeg.Move, x, y);
        }

        public void MoveTo(Point2D point)
        {
            MoveTo(point.X, point.Y);
        }

        public void LineTo(double x, double y)
        {
            Add(PathIteratorSeg.Line, x, y);
        }

        public void LineTo(Point2D point)
        {
            LineTo(point.X, point.Y);
        }

        public void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            Add(PathIteratorSeg.Cubic, x1, y1, x2, y2, x3, y3);
        }

        /// <summary>
        /// Ignored on an empty path or right after another close, so two closes never follow each
        /// other.
        /// </summary>
        public void ClosePath()
        {
            if (m_types.Count > 0 && m_types[m_types.Count - 1] != PathIteratorSeg.Close)
                m_types.Add(PathIteratorSeg.Close);
        }

        /// <summary>
        /// With connect set, a first Move of the appended shape that would open a new subpath
        /// becomes a Line from the current open subpath. connect is cleared after the first
        /// segment, so later Moves stay Moves.
        /// </summary>
        public void Append(Shape shape, bool connect)
        {
            PathIterator iterator = shape.GetPathIterator(null);
            double[] c = new double[6];
            for (; !iterator.IsDone(); iterator.Next())
            {
                PathIteratorSeg type = iterator.CurrentSegment(c);
                if (type == PathIteratorSeg.Move && connect && m_types.Count > 0 && m_types[m_types.Count - 1] != PathIteratorSeg.Close)
                    type = PathIteratorSeg.Line;
                connect = false;
                if (type == PathIteratorSeg.Close)
                    ClosePath();
                else
                    Add(type, c);
            }
        }

        /// <summary>
        /// Maps every stored coordinate pair, curve control points included; this is enough because
        /// an affine map of the controls gives the mapped curve.
        /// </summary>
        public void Transform(AffineTransform transform)
        {
            if (transform == null)
                return;
            for (int i = 0; i + 1 < m_coords.Count; i += 2)
            {
                Point2D p = transform.Transform(new Point2D(m_coords[i], m_coords[i + 1]));
                m_coords[i] = p.X;
                m_coords[i + 1] = p.Y;
            }
        }

        /// <summary>
        /// Returns a copy. GeneralPath overrides GetPathIterator, so copying through Append does
        /// not loop back into ToGeneralPath.
        /// </summary>
        public override GeneralPath ToGeneralPath()
        {
            return new GeneralPath(this);
        }

        /// <summary>
        /// Uses every stored point, control points included, so for curves the box can be larger
        /// than the drawn path; Arc2D measures its bounds on a flattened path instead.
        /// </summary>
        public override Rectangle2D GetBounds()
        {
            Point2D[] points = new Point2D[m_coords.Count / 2];
            for (int i = 0; i < points.Length; i++)
                points[i] = new Point2D(m_coords[2 * i], m_coords[2 * i + 1]);
            return Rectangle2D.FromPoints(points);
        }

        public override PathIterator GetPathIterator(AffineTransform transform)
        {
            GeneralPath path = new GeneralPath();
            path.m_types.AddRange(m_types);
            path.m_coords.AddRange(m_coords);
            path.Transform(transform);
            return new PathIterator(path.m_types.ToArray(), path.m_coords.ToArray());
        }

        /// <summary>
        /// Rebuilds the flattened polylines as Move and Line segments, closing those that Flatten
        /// marked as closed.
        /// </summary>
        public override PathIterator GetPathIterator(AffineTransform transform, double flatness)
        {
            List<bool> closed = new List<bool>();
            List<List<Point2D>> polylines = Flatten(transform, flatness, closed);
            GeneralPath path = new GeneralPath();
            for (int i = 0; i < polylines.Count; i++)
            {
                path.MoveTo(polylines[i][0]);
                for (int j = 1; j < polylines[i].Count; j++)
                    path.LineTo(polylines[i][j]);
                if (closed[i])
                    path.ClosePath();
            }
            return new PathIterator(path.m_types.ToArray(), path.m_coords.ToArray());
        }

        /// <summary>
        /// Returns one polyline per subpath. When closed is given, it receives one flag per
        /// polyline, in the same order, set when a Close ended that polyline. The pen position last
        /// is the end of the previous segment, and a Close returns it to the subpath start. A
        /// drawing segment with no open polyline (after a Close, or in a path without a leading
        /// Move) starts a new polyline there, or at the origin if nothing came before. A Move right
        /// after a Move leaves a one-point polyline.
        /// </summary>
        internal List<List<Point2D>> Flatten(AffineTransform transform, double flatness, List<bool> closed)
        {
            List<List<Point2D>> result = new List<List<Point2D>>();
            List<Point2D> current = null;
            Point2D last = Point2D.Zero, start = Point2D.Zero;
            PathIterator iterator = GetPathIterator(transform);
            double[] c = new double[6];
            for (; !iterator.IsDone(); iterator.Next())
            {
                PathIteratorSeg type = iterator.CurrentSegment(c);
                if (type == PathIteratorSeg.Close)
                {
                    if (current != null && closed != null)
                        closed[closed.Count - 1] = true;
                    current = null;
                    last = start;
                    continue;
                }
                if (type == PathIteratorSeg.Move || current == null)
                {
                    start = type == PathIteratorSeg.Move ? new Point2D(c[0], c[1]) : last;
                    current = new List<Point2D> { start };
                    result.Add(current);
                    closed?.Add(false);
                    if (type == PathIteratorSeg.Move)
                    {
                        last = start;
                        continue;
                    }
                }
                int count = PathIterator.CoordCount(type) / 2;
                Point2D[] controls = new Point2D[count + 1];
                controls[0] = last;
                for (int i = 0; i < count; i++)
                    controls[i + 1] = new Point2D(c[2 * i], c[2 * i + 1]);
                // Lines take one step. For curves, deviation is the largest second difference of
                // the control points, and steps = ceil(sqrt(factor·deviation/flatness)), kept
                // within 1..256. For example, a cubic with deviation 4 and flatness 0.1 gives
                // ceil(sqrt(30)) = 6. A flatness of zero or less is replaced by 1e-12, so nothing
                // divides by zero.
                int steps = 1;
                if (count > 1)
                {
                    double deviation = 0;
                    for (int i = 0; i + 2 < controls.Length; i++)
                        deviation = Math.Max(deviation, ((controls[i] - controls[i + 1]) - (controls[i + 1] - controls[i + 2])).Length());
                    double factor = count == 2 ? 0.25 : 0.75;
                    steps = (int)Math.Min(256, Math.Max(1, Math.Ceiling(Math.Sqrt(factor * deviation / Math.Max(flatness, 1e-12)))));
                }
                // Sampling starts at t = 1/steps, so the segment's first point, already in the
                // polyline, is not added twice; t = 1 adds the exact end point.
                for (int s = 1; s <= steps; s++)
                    current.Add(Bezier(controls, (double)s / steps));
                last = controls[count];
            }
            return result;
        }

        // Adds the elliptic arc around (cx, cy) with radii rx, ry from angle start over extent (radians,
        // counter-clockwise), as cubic curves of at most a quarter turn each.
        internal void AppendArc(double cx, double cy, double rx, double ry, double start, double extent, bool moveFirst)
        {
            // The number of curves. The 1e-9 keeps an exact multiple of a quarter turn from
            // rounding up, so a full turn gives 4 and a half turn gives 2.
            int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(extent) / (Math.PI / 2) - 1e-9));
            // k = 4/3·tan(step/4) is the usual handle factor for a cubic that follows a circular
            // arc; for a quarter turn it is about 0.5523. A negative extent makes both step and k
            // negative, so the handles still point along the direction of travel.
            double step = extent / n, k = 4.0 / 3.0 * Math.Tan(step / 4);
            Func<double, Point2D> at = a => new Point2D(cx + rx * Math.Cos(a), cy + ry * Math.Sin(a));
            Func<double, Vector2D> tangent = a => new Vector2D(-rx * Math.Sin(a), ry * Math.Cos(a)) * k;
            // With moveFirst false, a straight line joins the current point to the start of the
            // arc.
            if (moveFirst)
                MoveTo(at(start));
            else
                LineTo(at(start));
            for (int i = 0; i < n; i++)
            {
                double a = start + i * step, b = a + step;
                Point2D c1 = at(a) + tangent(a), c2 = at(b) - tangent(b), end = at(b);
                CurveTo(c1.X, c1.Y, c2.X, c2.Y, end.X, end.Y);
            }
        }

        /// <summary>
        /// de Casteljau evaluation on a copy, so controls is left unchanged; it works for any
        /// number of control points, a straight line included.
        /// </summary>
        private static Point2D Bezier(Point2D[] controls, double t)
        {
            Point2D[] q = (Point2D[])controls.Clone();
            for (int n = q.Length - 1; n > 0; n--)
                for (int i = 0; i < n; i++)
                    q[i] = new Point2D(q[i].X + (q[i + 1].X - q[i].X) * t, q[i].Y + (q[i + 1].Y - q[i].Y) * t);
            return q[0];
        }

        /// <summary>
        /// Takes exactly CoordCount(type) values from coords; fewer throws an
        /// IndexOutOfRangeException, and extra values are ignored.
        /// </summary>
        private void Add(PathIteratorSeg type, params double[] coords)
        {
            m_types.Add(type);
            for (int i = 0; i < PathIterator.CoordCount(type); i++)
                m_coords.Add(coords[i]);
        }
    }
}
