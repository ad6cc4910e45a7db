/*
 * An axis-aligned rectangle built on the frame of RectangularShape. It has helpers to fit it
 * around points, move or grow it, and list its corners. It can also become a closed path or a
 * System.Drawing RectangleF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Rectangle2D : RectangularShape
    {
        public Rectangle2D()
        {
        }

        public Rectangle2D(double x, double y, double width, double height)
        {
            SetFrame(x, y, width, height);
        }

        /// <summary>
        /// Takes the min and max of X and Y over the points. With no points, minX stays at
        /// double.MaxValue, which is above maxX, so a zero rectangle at the origin is returned; a
        /// single point gives a zero-size rectangle at that point.
        /// </summary>
        public static Rectangle2D FromPoints(IEnumerable<Point2D> points)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (Point2D p in points)
            {
                minX = Math.Min(minX, p.X);
                maxX = Math.Max(maxX, p.X);
                minY = Math.Min(minY, p.Y);
                maxY = Math.Max(maxY, p.Y);
            }
            return minX > maxX ? new Rectangle2D() : new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Moves only the origin; width and height are kept.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        /// <summary>
        /// Grows each side by margin, so width and height each rise by twice the margin. For
        /// example, a 10×4 frame at (0,0) with margin 1 becomes 12×6 at (-1,-1). A negative margin
        /// shrinks the frame.
        /// </summary>
        public void Enlarge(double margin)
        {
            SetFrame(X - margin, Y - margin, Width + 2 * margin, Height + 2 * margin);
        }

        /// <summary>
        /// Corners come in the order min-min, max-min, max-max, min-max, and ToGeneralPath walks
        /// them in that order.
        /// </summary>
        public Point2D[] GetBoundPoints()
        {
            return new[] { new Point2D(MinX, MinY), new Point2D(MaxX, MinY), new Point2D(MaxX, MaxY), new Point2D(MinX, MaxY) };
        }

        public override GeneralPath ToGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            Point2D[] corners = GetBoundPoints();
            path.MoveTo(corners[0]);
            for (int i = 1; i < corners.Length; i++)
                path.LineTo(corners[i]);
            path.ClosePath();
            return path;
        }

        /// <summary>
        /// Each value is narrowed to float, so large or finely placed coordinates lose precision.
        /// </summary>
        public static explicit operator RectangleF(Rectangle2D rectangle)
        {
            return new RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }
    }
}
