/*
 * A region stored as a list of closed polygons that Clipper2 has already unioned, so overlaps and
 * self-crossings are resolved. Any Shape is flattened into polylines and unioned on entry. Add,
 * Subtract and Intersect run Clipper Boolean operations against another Area and replace the
 * polygons through SetPaths. Point tests use a winding count over all polygons, and Transform
 * moves points in place while keeping each ring's orientation. GetPaths and Precision are shared
 * with ShapeScaler for offsetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public class Area : Shape
    {
        /// <summary>
        /// The number of decimal places Clipper keeps when it rounds coordinates.
        /// </summary>
        internal const int Precision = 6;

        private List<Point2D[]> m_polygons = new List<Point2D[]>();

        public Area()
        {
        }

        public Area(Shape shape)
        {
            if (shape is Area area)
            {
                // A deep copy, so Transform on either Area leaves the other's arrays alone.
                m_polygons = area.Clone().m_polygons;
                return;
            }
            Rectangle2D bounds = shape.GetBounds();
            // Flatness scales with the shape's size and is clamped to [1e-9, 0.1]. For example, a
            // 200×100 box gives 0.03 and a 5000×5000 box gives 0.1.
            double flatness = Math.Max(Math.Min(0.1, (bounds.Width + bounds.Height) * 1e-4), 1e-9);
            PathsD paths = new PathsD();
            // Polylines of two points or fewer enclose nothing and are dropped; open polylines
            // still go to Clipper as closed rings.
            foreach (List<Point2D> polyline in shape.ToGeneralPath().Flatten(null, flatness, null))
                if (polyline.Count > 2)
                    paths.Add(ToPath(polyline));
            m_polygons = new Area(paths).m_polygons;
        }

        internal Area(PathsD paths)
        {
            // A union with an empty clip set under the non-zero rule merges overlapping or
            // self-crossing input into non-overlapping rings, with outer rings and hole rings
            // oriented opposite ways.
            SetPaths(Clipper.BooleanOp(ClipType.Union, paths, new PathsD(), FillRule.NonZero, Precision));
        }

        public Area(double x, double y, double width, double height) : this(new Rectangle2D(x, y, width, height))
        {
        }

        public static Area Empty
        {
            get { return new Area(); }
        }

        /// <summary>
        /// The list is read-only, but the arrays in it are the stored ones.
        /// </summary>
        public IList<Point2D[]> Polygons
        {
            get { return m_polygons.AsReadOnly(); }
        }

        public void Add(Area other)
        {
            Combine(ClipType.Union, other);
        }

        public void Subtract(Area other)
        {
            Combine(ClipType.Difference, other);
        }

        public void Intersect(Area other)
        {
            Combine(ClipType.Intersection, other);
        }

        public bool IsEmpty()
        {
            return m_polygons.Count == 0;
        }

        public double CalculateArea()
        {
            // Clipper gives hole rings a signed area of the opposite sign to their outer rings, so
            // the sum is the enclosed area minus the holes; Abs removes the overall sign.
            return Math.Abs(Clipper.Area(GetPaths()));
        }

        public Area Clone()
        {
            Area clone = new Area();
            foreach (Point2D[] polygon in m_polygons)
                clone.m_polygons.Add((Point2D[])polygon.Clone());
            return clone;
        }

        /// <summary>
        /// Changes the stored points in place; a null transform does nothing.
        /// </summary>
        public void Transform(AffineTransform transform)
        {
            if (transform == null)
                return;
            foreach (Point2D[] polygon in m_polygons)
            {
                for (int i = 0; i < polygon.Length; i++)
                    polygon[i] = transform.Transform(polygon[i]);
                // A mirroring map flips every ring's direction. Reversing the array restores it,
                // so holes keep cancelling in Contains and in Clipper's signed areas.
                if (transform.Determinant < 0)
                    Array.Reverse(polygon);
            }
        }

        public Area CreateTransformedArea(AffineTransform transform)
        {
            Area result = Clone();
            result.Transform(transform);
            return result;
        }

        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.FromPoints(m_polygons.SelectMany(p => p));
        }

        /// <summary>
        /// Uses a non-zero winding count. An edge that crosses the point's horizontal line upward
        /// with the point on its left adds one, and a downward crossing with the point on its right
        /// subtracts one. Hole rings run the other way and cancel their outer ring. A point exactly
        /// on an edge gives a zero cross product there and is not counted by that edge;
        /// ApproximateContains covers that case.
        /// </summary>
        public override bool Contains(Point2D point)
        {
            int winding = 0;
            foreach (Point2D[] polygon in m_polygons)
            {
                for (int i = 0; i < polygon.Length; i++)
                {
                    Point2D a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                    double cross = (b.X - a.X) * (point.Y - a.Y) - (point.X - a.X) * (b.Y - a.Y);
                    if (a.Y <= point.Y)
                    {
                        if (b.Y > point.Y && cross > 0)
                            winding++;
                    }
                    else if (b.Y <= point.Y && cross < 0)
                    {
                        winding--;
                    }
                }
            }
            return winding != 0;
        }

        /// <summary>
        /// Falls back to a distance test: returns true when the point is within tolerance of any
        /// ring edge, including the closing edge from the last point back to the first.
        /// </summary>
        public bool ApproximateContains(Point2D point, double tolerance = 0.1)
        {
            if (Contains(point))
                return true;
            foreach (Point2D[] polygon in m_polygons)
                for (int i = 0; i < polygon.Length; i++)
                    if (Line2D.PtSegDistSq(polygon[i], polygon[(i + 1) % polygon.Length], point) <= tolerance * tolerance)
                        return true;
            return false;
        }

        /// <summary>
        /// Each ring becomes one closed subpath of straight lines.
        /// </summary>
        public override GeneralPath ToGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            foreach (Point2D[] polygon in m_polygons)
            {
                path.MoveTo(polygon[0]);
                for (int i = 1; i < polygon.Length; i++)
                    path.LineTo(polygon[i]);
                path.ClosePath();
            }
            return path;
        }

        /// <summary>
        /// A null other leaves the area unchanged.
        /// </summary>
        private void Combine(ClipType type, Area other)
        {
            if (other == null)
                return;
            SetPaths(Clipper.BooleanOp(type, GetPaths(), other.GetPaths(), FillRule.NonZero, Precision));
        }

        internal PathsD GetPaths()
        {
            PathsD paths = new PathsD();
            foreach (Point2D[] polygon in m_polygons)
                paths.Add(ToPath(polygon));
            return paths;
        }

        /// <summary>
        /// Rings with fewer than three points are dropped, which keeps polygon[0] valid in
        /// ToGeneralPath.
        /// </summary>
        private void SetPaths(PathsD paths)
        {
            m_polygons = new List<Point2D[]>();
            foreach (PathD path in paths)
            {
                if (path.Count < 3)
                    continue;
                Point2D[] polygon = new Point2D[path.Count];
                for (int i = 0; i < path.Count; i++)
                    polygon[i] = new Point2D(path[i].x, path[i].y);
                m_polygons.Add(polygon);
            }
        }

        private static PathD ToPath(IList<Point2D> points)
        {
            PathD path = new PathD(points.Count);
            foreach (Point2D p in points)
                path.Add(new PointD(p.X, p.Y));
            return path;
        }
    }
}
