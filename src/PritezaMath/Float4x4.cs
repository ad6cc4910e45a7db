/*
 * A serializable 4x4 float matrix stored as sixteen fields, where M(row)(column) is laid out row
 * by row. The constructor and ToArray share that row-major order, so the product converts both
 * operands to arrays, multiplies them and rebuilds a matrix.
 */
using System;

namespace PritezaMath
{
    [Serializable]
    public struct Float4x4
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>
        /// The array must hold at least sixteen values, which are read row by row.
        /// </summary>
        public Float4x4(float[] v)
        {
            M11 = v[0]; M12 = v[1]; M13 = v[2]; M14 = v[3];
            M21 = v[4]; M22 = v[5]; M23 = v[6]; M24 = v[7];
            M31 = v[8]; M32 = v[9]; M33 = v[10]; M34 = v[11];
            M41 = v[12]; M42 = v[13]; M43 = v[14]; M44 = v[15];
        }

        public static Float4x4 Identity
        {
            // A default struct is all zeros, so the identity is built as a unit scaling, which
            // also sets M44 to 1.
            get { return Scaling(1, 1, 1); }
        }

        public static Float4x4 Translation(float x, float y, float z)
        {
            Float4x4 result = Identity;
            // Translation sits in the fourth row because points are multiplied as row vectors,
            // matching Float3.TransformCoordinate.
            result.M41 = x;
            result.M42 = y;
            result.M43 = z;
            return result;
        }

        public static Float4x4 Scaling(float x, float y, float z)
        {
            return new Float4x4 { M11 = x, M22 = y, M33 = z, M44 = 1 };
        }

        public float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        public static Float4x4 operator *(Float4x4 a, Float4x4 b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Entry (i, j) is row i of a times column j of b. For row vectors, v*(a*b)
                    // applies a first and then b.
                    r[i * 4 + j] = x[i * 4] * y[j] + x[i * 4 + 1] * y[4 + j] + x[i * 4 + 2] * y[8 + j] + x[i * 4 + 3] * y[12 + j];
                }
            }
            return new Float4x4(r);
        }
    }
}
