/*
 * Value type for positions in space with exact component equality, NaN and zero constants, and
 * operators that keep points and vectors apart: a point plus a vector is a point, and two points
 * differ by a vector.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D
{
    // A point in the model's space (centimetres, X right, Y forward, Z up).
    [Serializable]
    public struct Point3D : IEquatable<Point3D>
    {
        public static readonly Point3D Zero = new Point3D(0, 0, 0);
        /// <summary>
        /// Marks a missing point; test it with IsNaN, which is true when any component is NaN.
        /// </summary>
        public static readonly Point3D NaN = new Point3D(double.NaN, double.NaN, double.NaN);

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Point3D point) : this(point.X, point.Y, point.Z)
        {
        }

        public Point3D(Point2D point, double z) : this(point.X, point.Y, z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public bool IsNaN()
        {
            return double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z);
        }

        /// <summary>
        /// Squared distance, cheaper than Distance when only comparing.
        /// </summary>
        public double DistanceSqr(Point3D other)
        {
            double dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public double Distance(Point3D other)
        {
            return Math.Sqrt(DistanceSqr(other));
        }

        public Point2D ToPointXY()
        {
            return new Point2D(X, Y);
        }

        public Vector3D GetVector()
        {
            return new Vector3D(X, Y, Z);
        }

        public static Point3D operator +(Point3D p, Vector3D v)
        {
            return new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static Point3D operator -(Point3D p, Vector3D v)
        {
            return new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        public static Vector3D operator -(Point3D a, Point3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static bool operator ==(Point3D a, Point3D b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Point3D a, Point3D b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Point3D other)
        {
            // double.Equals is exact and treats NaN as equal to NaN, so NaN == NaN holds for
            // points though not for plain doubles; values off by rounding compare unequal.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3D && Equals((Point3D)obj);
        }

        public override int GetHashCode()
        {
            // The multipliers weight Y and Z so that swapping coordinates changes what is hashed.
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            // Invariant culture keeps the decimal point whatever the locale; e.g. (1.5; 2; 0).
            return FormattableString.Invariant($"({X}; {Y}; {Z})");
        }
    }
}
