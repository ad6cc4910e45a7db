using System;
using System.Linq;

namespace Priteza.Geom2D.Shapes
{
    public enum ArcType
    {
        Open,
        Chord,
        Pie
    }

    // A part of the ellipse inscribed in the framing rectangle (a round wall's outline). Angles are in degrees,
    // counter-clockwise from the X axis; the point at angle a is (CenterX + Width/2·cos a, CenterY + Height/2·sin a).
    [Serializable]
    public class Arc2D : RectangularShape
    {
        public double AngleStart { get; set; }

        public double AngleExtent { get; set; }

        public ArcType Type { get; set; }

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
    }
}
