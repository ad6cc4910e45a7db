/*
 * The base for shapes placed by a frame: an origin X, Y plus Width and Height, with derived min,
 * max and center values. Subclasses set the frame through SetFrame or SetFrameFromDiagonal and
 * build their outline from it in ToGeneralPath. GetBounds returns a copy of the frame.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public abstract class RectangularShape : Shape
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double MinX => X;

        public double MinY => Y;

        public double MaxX => X + Width;

        public double MaxY => Y + Height;

        public double CenterX => X + Width / 2;

        public double CenterY => Y + Height / 2;

        /// <summary>
        /// Written as !(W &gt; 0 &amp;&amp; H &gt; 0), so zero, negative and NaN sizes all count as
        /// empty.
        /// </summary>
        public bool IsEmpty()
        {
            return !(Width > 0 && Height > 0);
        }

        public void SetFrame(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Accepts any two opposite corners. For example, (4, 1) and (1, 3) give origin (1, 1),
        /// width 3 and height 2.
        /// </summary>
        public void SetFrameFromDiagonal(Point2D p1, Point2D p2)
        {
            SetFrame(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p1.X - p2.X), Math.Abs(p1.Y - p2.Y));
        }

        public override Rectangle2D GetBounds()
        {
            return new Rectangle2D(X, Y, Width, Height);
        }
    }
}
