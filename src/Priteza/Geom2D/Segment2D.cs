/*
 * A mutable segment between two points, built from two points, from a start and a direction
 * vector, or from a Line2D. It gives its midpoint, length and unit direction, and projects points
 * through Line2D.
 */
using System;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Segment2D
    {
        public Segment2D(Point2D p1, Point2D p2)
        {
            P1 = p1;
            P2 = p2;
        }

        /// <summary>
        /// The end point is p1 moved by direction.
        /// </summary>
        public Segment2D(Point2D p1, Vector2D direction) : this(p1, p1 + direction)
        {
        }

        public Segment2D(Line2D line) : this(line.GetP1(), line.GetP2())
        {
        }

        public Point2D P1 { get; set; }

        public Point2D P2 { get; set; }

        public Point2D Center => new Point2D((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);

        public double Length => P1.Distance(P2);

        /// <summary>
        /// Unit vector from P1 to P2. When the points coincide, the zero vector comes back
        /// unchanged, because Normalize skips a zero length.
        /// </summary>
        public Vector2D GetNormalizedVector()
        {
            return new Vector2D(P1, P2).Normalize();
        }

        public Point2D Project(Point2D point)
        {
            return new Line2D(P1, P2).GetProjection(point);
        }
    }
}
