using System.Drawing;
using Priteza.Geom2D;

namespace AnimationShapeDemo
{
    /// <summary>A dot of the plot: its place, its diameter (model units) and its colour.</summary>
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
