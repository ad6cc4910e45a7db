/*
 * A serializable two-float point whose text form uses the invariant culture.
 */
using System;

namespace PritezaMath
{
    [Serializable]
    public struct Float2
    {
        public float X;
        public float Y;

        public Float2(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Treats the point as the row vector (x, y, 0, 1), so the matrix's third row is skipped.
        /// The result is divided by w unless w is 0 or 1; with w equal to 0 the raw values come
        /// back.
        /// </summary>
        public static Float2 TransformCoordinate(Float2 v, Float4x4 m)
        {
            float x = v.X * m.M11 + v.Y * m.M21 + m.M41;
            float y = v.X * m.M12 + v.Y * m.M22 + m.M42;
            float w = v.X * m.M14 + v.Y * m.M24 + m.M44;
            return w == 0 || w == 1 ? new Float2(x, y) : new Float2(x / w, y / w);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({X}; {Y})");
        }
    }
}
