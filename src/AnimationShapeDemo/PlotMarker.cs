/*
 * Holds a marker's 2D location, size and color, set once through the constructor and only read
 * afterwards.
 */
using System.Drawing;
using Priteza.Geom2D;

namespace AnimationShapeDemo
{
    public class PlotMarker
    {
        public PlotMarker(Point2D location, double size, Color color)
        {
            Location = location;
            Size = size;
            Color = color;
        }

        public Point2D Location { get; private set; }

        public double Size { get; private set; }

        public Color Color { get; private set; }
    }
}
