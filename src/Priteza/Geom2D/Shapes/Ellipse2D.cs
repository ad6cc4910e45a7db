/*
 * An axis-aligned ellipse inside its frame, given either as an origin and size or as two opposite
 * corners. Its outline is one full-turn arc from angle 0, which AppendArc splits into four cubic
 * quarters, and the path is then closed.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public class Ellipse2D : RectangularShape
    {
        public Ellipse2D(double x, double y, double width, double height)
        {
            SetFrame(x, y, width, height);
        }

        public Ellipse2D(Point2D p1, Point2D p2)
        {
            SetFrameFromDiagonal(p1, p2);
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
