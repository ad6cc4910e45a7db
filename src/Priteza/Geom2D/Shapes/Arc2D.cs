using System;
using System.Linq;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>How an arc is closed: not at all, by its chord, or by two lines to the centre.</summary>
    public enum ArcType
    {
        Open,
        Chord,
        Pie
    }

    /// <summary>
    /// A part of the ellipse inscribed in the framing rectangle (a round wall's outline). Angles are in degrees,
    /// counter-clockwise from the X axis; the point at angle a is (CenterX + Width/2·cos a, CenterY + Height/2·sin a).
    /// </summary>
    [Serializable]
    public class Arc2D : RectangularShape
    {
        public Arc2D(double x, double y, double width, double height, double start, double extent, ArcType type)
        {
            SetFrame(x, y, width, height);
            AngleStart = start;
            AngleExtent = extent;
            Type = type;
        }

        public double AngleStart { get; set; }

        public double AngleExtent { get; set; }

        public ArcType Type { get; set; }

        /// <summary>The bounds of the arc's points (and of the centre for a pie).</summary>
        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.FromPoints(ToGeneralPath().Flatten(null, 1e-4 * (Width + Height), null).SelectMany(p => p));
        }

        public override GeneralPath ToGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            path.AppendArc(CenterX, CenterY, Width / 2, Height / 2, AngleStart * Math.PI / 180, AngleExtent * Math.PI / 180, true);
            if (Type == ArcType.Pie)
                path.LineTo(CenterX, CenterY);
            if (Type != ArcType.Open)
                path.ClosePath();
            return path;
        }

        private Point2D PointAt(double degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Point2D(CenterX + Width / 2 * Math.Cos(a), CenterY + Height / 2 * Math.Sin(a));
        }
    }
}
