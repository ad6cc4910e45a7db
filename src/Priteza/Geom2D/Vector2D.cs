/*
 * A mutable 2D vector struct with the usual arithmetic: sums, scaling, division, a dot product
 * through the * operator between two vectors, length, normalizing, rotating and signed angles.
 * Equality compares both components exactly, and the hash is built from the same two values, so
 * equal vectors hash alike.
 */
using System;
using System.Globalization;

namespace Priteza.Geom2D
{
    // A 2D vector. Angles are in radians, counter-clockwise positive.
    [Serializable]
    public struct Vector2D : IEquatable<Vector2D>
    {
        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Vector2D(Point2D from, Point2D to) : this(to.X - from.X, to.Y - from.Y)
        {
        }

        public static Vector2D OrtX
        {
            get { return new Vector2D(1, 0); }
        }

        public static Vector2D OrtY
        {
            get { return new Vector2D(0, 1); }
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// Changes this value and returns a copy of it; a zero vector is left unchanged instead of
        /// being divided by zero. When called on a copy, such as a property result, only the
        /// returned value is normalized.
        /// </summary>
        public Vector2D Normalize()
        {
            double length = Length();
            if (length > 0)
            {
                X /= length;
                Y /= length;
            }
            return this;
        }

        /// <summary>
        /// Turns the vector clockwise by a quarter turn: (1, 0) gives (0, -1).
        /// </summary>
        public Vector2D Normal()
        {
            return new Vector2D(Y, -X);
        }

        /// <summary>
        /// Turns the vector counter-clockwise by angle: (1, 0) turned by π/2 gives (0, 1), up to
        /// rounding.
        /// </summary>
        public Vector2D Rotate(double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return new Vector2D(X * cos - Y * sin, X * sin + Y * cos);
        }

        /// <summary>
        /// The signed angle in (-π, π] that turns other onto this, taken from atan2 of the cross
        /// and dot products. For example, this = (0, 1) and other = (1, 0) give +π/2.
        /// </summary>
        public double GetAngle(Vector2D other)
        {
            return Math.Atan2(other.X * Y - other.Y * X, other.X * X + other.Y * Y);
        }

        public static Vector2D operator +(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2D operator -(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2D operator -(Vector2D v)
        {
            return new Vector2D(-v.X, -v.Y);
        }

        public static Vector2D operator *(Vector2D v, double k)
        {
            return new Vector2D(v.X * k, v.Y * k);
        }

        public static Vector2D operator *(double k, Vector2D v)
        {
            return new Vector2D(v.X * k, v.Y * k);
        }

        public static Vector2D operator /(Vector2D v, double k)
        {
            return new Vector2D(v.X / k, v.Y / k);
        }

        /// <summary>
        /// A dot product, not a component-wise multiply.
        /// </summary>
        public static double operator *(Vector2D a, Vector2D b)
        {
            return a.X * b.X + a.Y * b.Y;
        }

        /// <summary>
        /// An exact comparison. double.Equals treats NaN as equal to NaN, so two NaN vectors
        /// compare equal.
        /// </summary>
        public bool Equals(Vector2D other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2D && Equals((Vector2D)obj);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() * 397 ^ Y.GetHashCode();
        }

        /// <summary>
        /// The invariant culture keeps the decimal point fixed, e.g. [1.5; -2].
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}; {1}]", X, Y);
        }
    }
}
