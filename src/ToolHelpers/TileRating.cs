using Priteza.Geom2D;

namespace ToolHelpers
{
    /// <summary>How good a starting point is for a tiled region: the share (0..100) of whole or large tile pieces it gives.</summary>
    public class TileRating
    {
        public TileRating(Point2D point, int rate)
        {
            Point = point;
            Rate = rate;
        }

        public Point2D Point { get; private set; }

        public int Rate { get; private set; }
    }
}
