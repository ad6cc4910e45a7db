// Row-vector convention: p' = p * M (translation in row 3, [3,0..2]); a * b applies a first, then b.
using System;
using System.Linq;
using PritezaMath;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Matrix4D : ITransform3D
    {
        /// <summary>
        /// Stored row-major: element [row, column] lives at row * 4 + column.
        /// </summary>
        private readonly double[] m = new double[16];

        public Matrix4D()
        {
            m[0] = m[5] = m[10] = m[15] = 1;
        }

        /// <summary>
        /// Fills only the upper-left 3 × 3 over an identity, so the translation stays 0 and [3,3]
        /// stays 1. Each row is the image of one axis, with row 0 the image of X.
        /// </summary>
        public Matrix4D(double m00, double m01, double m02, double m10, double m11, double m12, double m20, double m21, double m22) : this()
        {
            m[0] = m00; m[1] = m01; m[2] = m02;
            m[4] = m10; m[5] = m11; m[6] = m12;
            m[8] = m20; m[9] = m21; m[10] = m22;
        }

        public double this[int row, int column]
        {
            get { return m[row * 4 + column]; }
            set { m[row * 4 + column] = value; }
        }

        /// <summary>
        /// The translation sits in row 3. Example: BuildTranslation(1, 2, 3) moves (0, 0, 0) to (1,
        /// 2, 3).
        /// </summary>
        public static Matrix4D BuildTranslation(double x, double y, double z)
        {
            var result = new Matrix4D();
            result.m[12] = x;
            result.m[13] = y;
            result.m[14] = z;
            return result;
        }

        public static Matrix4D BuildScale(double x, double y, double z)
        {
            return new Matrix4D(x, 0, 0, 0, y, 0, 0, 0, z);
        }

        // Rotation about the X axis by angle radians (right-hand rule: Y turns to Z).
        public static Matrix4D BuildRotationX(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Matrix4D(1, 0, 0, 0, c, s, 0, -s, c);
        }

        /// <summary>
        /// Follows the right-hand rule about Y, so Z turns toward X; at PI/2, X goes to (0, 0, -1).
        /// </summary>
        public static Matrix4D BuildRotationY(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Matrix4D(c, 0, -s, 0, 1, 0, s, 0, c);
        }

        /// <summary>
        /// Follows the right-hand rule about Z, so X turns toward Y.
        /// </summary>
        public static Matrix4D BuildRotationZ(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Matrix4D(c, s, 0, -s, c, 0, 0, 0, 1);
        }

        /// <summary>
        /// The axis-angle (Rodrigues) form in the same layout; for axis Z it matches
        /// BuildRotationZ. The axis is normalized first, so its length does not matter.
        /// </summary>
        public static Matrix4D BuildRotation(Vector3D axis, double angle)
        {
            axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = axis.X, y = axis.Y, z = axis.Z;
            return new Matrix4D(
                t * x * x + c, t * x * y + s * z, t * x * z - s * y,
                t * x * y - s * z, t * y * y + c, t * y * z + s * x,
                t * x * z + s * y, t * y * z - s * x, t * z * z + c);
        }

        /// <summary>
        /// The rows are the images of local X, Y and Z, and row Z is the normalized direction, so
        /// local Z is turned onto it. X comes from OrtZ × z, or is OrtX when the direction is
        /// within about 0.08° of vertical, where that product becomes tiny. Y is z × x.
        /// </summary>
        public static Matrix4D BuildRotationFromDirection(Vector3D direction)
        {
            Vector3D z = direction;
            z.Normalize();
            Vector3D x = Math.Abs(z.Z) < 0.999999 ? Vector3D.OrtZ.VectorProduct(z) : Vector3D.OrtX;
            x.Normalize();
            Vector3D y = z.VectorProduct(x);
            return new Matrix4D(x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z);
        }

        /// <summary>
        /// Multiplies row r of a by column c of b. With row vectors p * (a * b) = (p * a) * b, so a
        /// acts first.
        /// </summary>
        public static Matrix4D operator *(Matrix4D a, Matrix4D b)
        {
            var result = new Matrix4D();
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    result.m[r * 4 + c] = a.m[r * 4] * b.m[c] + a.m[r * 4 + 1] * b.m[4 + c] + a.m[r * 4 + 2] * b.m[8 + c] + a.m[r * 4 + 3] * b.m[12 + c];
                }
            }
            return result;
        }

        public Point3D Transform(Point3D p)
        {
            double x = p.X * m[0] + p.Y * m[4] + p.Z * m[8] + m[12];
            double y = p.X * m[1] + p.Y * m[5] + p.Z * m[9] + m[13];
            double z = p.X * m[2] + p.Y * m[6] + p.Z * m[10] + m[14];
            double w = p.X * m[3] + p.Y * m[7] + p.Z * m[11] + m[15];
            // Divides by w only for a projective result; when w is 1 (any affine matrix) or 0, x,
            // y and z come back undivided.
            return w == 1 || w == 0 ? new Point3D(x, y, z) : new Point3D(x / w, y / w, z / w);
        }

        /// <summary>
        /// Directions ignore row 3 and column 3, so there is no translation and no division.
        /// </summary>
        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(v.X * m[0] + v.Y * m[4] + v.Z * m[8], v.X * m[1] + v.Y * m[5] + v.Z * m[9], v.X * m[2] + v.Y * m[6] + v.Z * m[10]);
        }

        /// <summary>
        /// Stores local * this, so local acts before the existing transform. Example: Translate(1,
        /// 0, 0) on a rotation moves points first and then rotates them.
        /// </summary>
        public void Transform(Matrix4D local)
        {
            Array.Copy((local * this).m, m, 16);
        }

        public void Translate(double x, double y, double z)
        {
            Transform(BuildTranslation(x, y, z));
        }

        public Matrix4D Inverse
        {
            get
            {
                // Gauss-Jordan elimination with partial pivoting on a copy. The row operations
                // that reduce the copy to identity turn result, which starts as identity, into the
                // inverse.
                var a = (double[])m.Clone();
                var result = new Matrix4D();
                var inv = result.m;
                for (int col = 0; col < 4; col++)
                {
                    int pivot = col;
                    for (int r = col + 1; r < 4; r++)
                    {
                        // The largest remaining entry in the column becomes the pivot, which
                        // limits rounding error.
                        if (Math.Abs(a[r * 4 + col]) > Math.Abs(a[pivot * 4 + col])) pivot = r;
                    }
                    // A pivot below 1e-300 means the matrix is singular, and identity is returned
                    // instead of an inverse.
                    if (Math.Abs(a[pivot * 4 + col]) < 1e-300) return new Matrix4D();
                    if (pivot != col)
                    {
                        for (int c = 0; c < 4; c++)
                        {
                            Swap(a, pivot * 4 + c, col * 4 + c);
                            Swap(inv, pivot * 4 + c, col * 4 + c);
                        }
                    }
                    double d = a[col * 4 + col];
                    for (int c = 0; c < 4; c++)
                    {
                        a[col * 4 + c] /= d;
                        inv[col * 4 + c] /= d;
                    }
                    // Clears this column in every other row, above and below, so no back
                    // substitution is needed.
                    for (int r = 0; r < 4; r++)
                    {
                        double f = a[r * 4 + col];
                        if (r == col || f == 0) continue;
                        for (int c = 0; c < 4; c++)
                        {
                            a[r * 4 + c] -= f * a[col * 4 + c];
                            inv[r * 4 + c] -= f * inv[col * 4 + c];
                        }
                    }
                }
                return result;
            }
        }

        private static void Swap(double[] a, int i, int j)
        {
            double t = a[i];
            a[i] = a[j];
            a[j] = t;
        }

        public Matrix4D Clone()
        {
            var result = new Matrix4D();
            Array.Copy(m, result.m, 16);
            return result;
        }

        /// <summary>
        /// Returns a copy, so callers may change it without touching this matrix.
        /// </summary>
        public Matrix4D BuildMatrix()
        {
            return Clone();
        }

        public Float4x4 ToPritezaMathFloat4x4RightUpForward()
        {
            // s swaps indices 1 and 2 for rows and columns alike, which exchanges the Y and Z
            // axes. Example: r[1], at [0,1], takes m[2], at [0,2]. Values are narrowed to float.
            int[] s = { 0, 2, 1, 3 };
            var r = new float[16];
            for (int i = 0; i < 16; i++)
            {
                r[i] = (float)m[s[i / 4] * 4 + s[i % 4]];
            }
            return new Float4x4(r);
        }

        public override string ToString()
        {
            // Rows are separated by a vertical bar, and numbers use the invariant culture format.
            return string.Join(" | ", new[] { 0, 4, 8, 12 }.Select(i => FormattableString.Invariant($"{m[i]} {m[i + 1]} {m[i + 2]} {m[i + 3]}")));
        }
    }
}
