/*
 * A serializable three-float vector with cross and dot products, length, normalization,
 * subtraction and negation. It is transformed by a Float4x4 as a row vector, with translation
 * taken from the matrix's fourth row.
 */
using System;

namespace PritezaMath
{
    [Serializable]
    public struct Float3
    {
        public float X;
        public float Y;
        public float Z;

        public Float3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Float3 Cross(Float3 a, Float3 b)
        {
            // Uses the right-handed component formula; for example, (1,0,0) crossed with (0,1,0)
            // gives (0,0,1).
            return new Float3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static float Dot(Float3 a, Float3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public float Length()
        {
            return (float)Math.Sqrt(Dot(this, this));
        }

        public Float3 Normalize()
        {
            float length = Length();
            // A zero-length vector is returned unchanged instead of being divided by zero.
            return length > 0 ? new Float3(X / length, Y / length, Z / length) : this;
        }

        public Float3 TransformCoordinate(Float4x4 m)
        {
            float x = X * m.M11 + Y * m.M21 + Z * m.M31 + m.M41;
            float y = X * m.M12 + Y * m.M22 + Z * m.M32 + m.M42;
            float z = X * m.M13 + Y * m.M23 + Z * m.M33 + m.M43;
            float w = X * m.M14 + Y * m.M24 + Z * m.M34 + m.M44;
            // The perspective divide is skipped when w is 1, the affine case, and when w is 0,
            // where the raw x, y and z are returned.
            return w == 0 || w == 1 ? new Float3(x, y, z) : new Float3(x / w, y / w, z / w);
        }

        public Float3 TransformNormal(Float4x4 m)
        {
            // Directions use only the upper 3x3 block, so the translation in the fourth row and
            // the w column play no part.
            return new Float3(X * m.M11 + Y * m.M21 + Z * m.M31, X * m.M12 + Y * m.M22 + Z * m.M32, X * m.M13 + Y * m.M23 + Z * m.M33);
        }

        public static Float3 operator -(Float3 a, Float3 b)
        {
            return new Float3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Float3 operator -(Float3 a)
        {
            return new Float3(-a.X, -a.Y, -a.Z);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({X}; {Y}; {Z})");
        }
    }
}
