/*
 * A 2D affine map held as six doubles: a point (x, y) goes to (m00·x + m01·y + m02, m10·x + m11·y
 * + m12). Factory methods build translations, rotations and scales, and Concatenate composes maps
 * in place. The map can be applied to points or Areas, or exchanged with a System.Drawing Matrix,
 * whose Elements use the same six-value order.
 */
using System;
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public class AffineTransform
    {
        /// <summary>
        /// The default values form the identity map.
        /// </summary>
        private double m00 = 1, m10, m01, m11 = 1, m02, m12;

        public AffineTransform()
        {
        }

        public AffineTransform(double m00, double m10, double m01, double m11, double m02, double m12)
        {
            this.m00 = m00;
            this.m10 = m10;
            this.m01 = m01;
            this.m11 = m11;
            this.m02 = m02;
            this.m12 = m12;
        }

        /// <summary>
        /// Reads the six elements in the order GetMatrix writes them, so a round trip keeps each
        /// value up to float precision.
        /// </summary>
        public AffineTransform(Matrix matrix)
        {
            float[] e = matrix.Elements;
            m00 = e[0];
            m10 = e[1];
            m01 = e[2];
            m11 = e[3];
            m02 = e[4];
            m12 = e[5];
        }

        // The angle by which the transform turns the X axis (radians, counter-clockwise).
        public double Angle => Math.Atan2(m10, m00);

        /// <summary>
        /// Negative when the map mirrors; Area.Transform uses this to keep polygon orientation.
        /// </summary>
        public double Determinant => m00 * m11 - m01 * m10;

        public static AffineTransform GetTranslateInstance(double tx, double ty)
        {
            return new AffineTransform(1, 0, 0, 1, tx, ty);
        }

        // A counter-clockwise turn by theta radians around the origin.
        public static AffineTransform GetRotateInstance(double theta)
        {
            return GetRotateInstance(theta, 0, 0);
        }

        // A counter-clockwise turn by theta radians around (x, y).
        public static AffineTransform GetRotateInstance(double theta, double x, double y)
        {
            double cos = Math.Cos(theta), sin = Math.Sin(theta);
            // This equals moving (x, y) to the origin, turning, and moving back, so the
            // translation is (x, y) minus the turned (x, y). For example, theta = 90° around (1,
            // 0) keeps (1, 0) in place and sends (2, 0) to (1, 1).
            return new AffineTransform(cos, sin, -sin, cos, x - cos * x + sin * y, y - sin * x - cos * y);
        }

        public static AffineTransform GetScaleInstance(double sx, double sy)
        {
            return new AffineTransform(sx, 0, 0, sy, 0, 0);
        }

        /// <summary>
        /// Replaces this map with this × other, so other acts on a point first. For example, with
        /// this = translate(5, 0) and other = scale(2, 2), the point (1, 1) goes to (2, 2) and then
        /// to (7, 2).
        /// </summary>
        public void Concatenate(AffineTransform other)
        {
            Set(Multiply(this, other));
        }

        public Point2D Transform(Point2D point)
        {
            return new Point2D(m00 * point.X + m01 * point.Y + m02, m10 * point.X + m11 * point.Y + m12);
        }

        /// <summary>
        /// Leaves area untouched and returns a transformed copy.
        /// </summary>
        public Area CreateTransformedArea(Area area)
        {
            return area.CreateTransformedArea(this);
        }

        public Matrix GetMatrix()
        {
            return new Matrix((float)m00, (float)m10, (float)m01, (float)m11, (float)m02, (float)m12);
        }

        public AffineTransform Clone()
        {
            return new AffineTransform(m00, m10, m01, m11, m02, m12);
        }

        /// <summary>
        /// The matrix product a·b of the two 3×3 affine matrices, written out for the six stored
        /// entries.
        /// </summary>
        private static AffineTransform Multiply(AffineTransform a, AffineTransform b)
        {
            return new AffineTransform(
                a.m00 * b.m00 + a.m01 * b.m10, a.m10 * b.m00 + a.m11 * b.m10,
                a.m00 * b.m01 + a.m01 * b.m11, a.m10 * b.m01 + a.m11 * b.m11,
                a.m00 * b.m02 + a.m01 * b.m12 + a.m02, a.m10 * b.m02 + a.m11 * b.m12 + a.m12);
        }

        private void Set(AffineTransform t)
        {
            m00 = t.m00;
            m10 = t.m10;
            m01 = t.m01;
            m11 = t.m11;
            m02 = t.m02;
            m12 = t.m12;
        }
    }
}
