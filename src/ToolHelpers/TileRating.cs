/*
 * An immutable pairing of a 2D point with an integer rating.
 */
using Priteza.Geom2D;

namespace ToolHelpers
{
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
