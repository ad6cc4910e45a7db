/*
 * Value type for directions and displacements, with the dot product on * and the cross product in
 * VectorProduct, exact equality and the axis units as constants. Normalize changes the vector in
 * place, so code copies a property into a local before normalizing it.
 */
using System;

namespace Priteza.Geom3D
{
    [Serializable]
    public struct Vector3D : IEquatable<Vector3D>
    {
        public static readonly Vector3D Zero = new Vector3D(0, 0, 0);
        public static readonly Vector3D OrtX = new Vector3D(1, 0, 0);
        public static readonly Vector3D OrtY = new Vector3D(0, 1, 0);
        public static readonly Vector3D OrtZ = new Vector3D(0, 0, 1);

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Points from from to to, so it equals to − from.
        /// </summary>
        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public static bool IsNaN(Vector3D v)
        {
            return double.IsNaN(v.X) || double.IsNaN(v.Y) || double.IsNaN(v.Z);
        }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public void Normalize()
        {
            double length = Length();
            // A zero vector is left as it is rather than divided by zero, so it stays zero and
            // yields no NaN.
            if (length > 0)
            {
                X /= length;
                Y /= length;
                Z /= length;
            }
        }

        public Vector3D VectorProduct(Vector3D other)
        {
            // Right-handed: OrtX × OrtY gives OrtZ, and swapping the operands flips the sign.
            return new Vector3D(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        public double ScalarProduct(Vector3D other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        // The unsigned angle to other, in radians (0..π).
        public double GetAngle(Vector3D other)
        {
            double lengths = Length() * other.Length();
            // A zero-length vector has no direction; 0 is returned instead of the NaN the division
            // would give.
            if (lengths == 0)
            {
                return 0;
            }
            // Rounding can push the ratio just past ±1, where Acos returns NaN; e.g. (1,0,0) and
            // (1,1,0) give 1/√2 and π/4.
            return Math.Acos(Math.Max(-1, Math.Min(1, ScalarProduct(other) / lengths)));
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3D operator -(Vector3D v)
        {
            return new Vector3D(-v.X, -v.Y, -v.Z);
        }

        public static Vector3D operator *(Vector3D v, double k)
        {
            return new Vector3D(v.X * k, v.Y * k, v.Z * k);
        }

        public static Vector3D operator *(double k, Vector3D v)
        {
            return v * k;
        }

        public static Vector3D operator /(Vector3D v, double k)
        {
            return new Vector3D(v.X / k, v.Y / k, v.Z / k);
        }

        /// <summary>
        /// Dot product, the same as ScalarProduct; e.g. (1,2,3)·(4,5,6) = 32.
        /// </summary>
        public static double operator *(Vector3D a, Vector3D b)
        {
            return a.ScalarProduct(b);
        }

        public static bool operator ==(Vector3D a, Vector3D b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Vector3D a, Vector3D b)
        {
            return !a.Equals(b);
        }

        public bool Equals(Vector3D other)
        {
            // Exact comparison like Point3D's, with NaN equal to NaN.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3D && Equals((Vector3D)obj);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"[{X}; {Y}; {Z}]");
        }
    }
}
