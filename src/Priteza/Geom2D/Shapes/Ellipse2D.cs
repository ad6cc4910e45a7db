using System;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>The ellipse inscribed in its framing rectangle.</summary>
    [Serializable]
    public class Ellipse2D : RectangularShape
    {
        public Ellipse2D(double x, double y, double width, double height)
        {
            SetFrame(x, y, width, height);
        }

        /// <summary>The ellipse framed by the rectangle whose opposite corners are the two points.</summary>
        public Ellipse2D(Point2D p1, Point2D p2)
        {
            SetFrameFromDiagonal(p1, p2);
        }

        public override bool Contains(Point2D point)
        {
            if (IsEmpty())
                return false;
            double dx = (point.X - CenterX) / (Width / 2), dy = (point.Y - CenterY) / (Height / 2);
            return dx * dx + dy * dy <= 1;
        }

        public override GeneralPath ToGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            path.AppendArc(CenterX, CenterY, Width / 2, Height / 2, 0, 2 * Math.PI, true);
            path.ClosePath();
            return path;
        }
    }
}
