/*
 * A 2D point value with distances, point-vector arithmetic, exact value equality and
 * culture-independent text. NaN serves as the "no result" marker returned by the line code.
 */
using System;
using System.Globalization;

namespace Priteza.Geom2D
{
    [Serializable]
    public struct Point2D : IEquatable<Point2D>
    {
        public static readonly Point2D Zero = new Point2D(0, 0);
        /// <summary>
        /// Test for this with IsNaN. == also works, because double.Equals treats NaN as equal to
        /// NaN.
        /// </summary>
        public static readonly Point2D NaN = new Point2D(double.NaN, double.NaN);

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public bool IsNaN()
        {
            return double.IsNaN(X) || double.IsNaN(Y);
        }

        public double DistanceSqr(Point2D other)
        {
            double dx = X - other.X, dy = Y - other.Y;
            return dx * dx + dy * dy;
        }

        public double Distance(Point2D other)
        {
            return Math.Sqrt(DistanceSqr(other));
        }

        public static Point2D operator +(Point2D p, Vector2D v)
        {
            return new Point2D(p.X + v.X, p.Y + v.Y);
        }

        public static Point2D operator -(Point2D p, Vector2D v)
        {
            return new Point2D(p.X - v.X, p.Y - v.Y);
        }

        /// <summary>
        /// Subtracting two points gives the vector that leads from b to a.
        /// </summary>
        public static Vector2D operator -(Point2D a, Point2D b)
        {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        public static bool operator ==(Point2D a, Point2D b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Point2D a, Point2D b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Point2D other)
        {
            // Exact comparison with no tolerance, so a point built from 0.1 + 0.2 differs from one
            // built from 0.3.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Point2D && Equals((Point2D)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so this is the X hash times 397, xor the Y
            // hash.
            return X.GetHashCode() * 397 ^ Y.GetHashCode();
        }

        public override string ToString()
        {
            // The invariant culture keeps a dot as the decimal separator, giving for example (1.5;
            // 2).
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1})", X, Y);
        }
    }
}
