/*
 * Gathers the joint lines of every tiled region in a region's hierarchy, or none for a null
 * region. It snaps a coordinate to the nearest joint of the requested orientation within a
 * distance.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    public class Tile
    {
        public Tile(Region region)
        {
            Region = region;
            JointLines = new Line2DCollection();
            if (region == null)
                return;
            foreach (TiledRegion tiled in region.RegionsInHiererhy.OfType<TiledRegion>())
                JointLines.AddRange(global::Snapping.TileTools.GetTiledRegionSnapObjects(tiled, new AffineTransform(), false, true, true, true).Lines);
        }

        public Region Region { get; private set; }

        public Line2DCollection JointLines { get; private set; }

        /// <summary>
        /// Vertical lines supply X1 values. With vertical false, every non-vertical line, slanted
        /// ones included, supplies Y1. Only joints strictly closer than distance count, and
        /// otherwise the value comes back unchanged. Example: joints at 10 and 12, value 11.5 and
        /// distance 1 give 12.
        /// </summary>
        public double Snap(double value, bool vertical, double distance)
        {
            double best = value, bestDistance = distance;
            foreach (Line2D line in JointLines)
            {
                if (line.IsVertical() != vertical)
                    continue;
                double joint = vertical ? line.X1 : line.Y1;
                if (Math.Abs(joint - value) < bestDistance)
                {
                    bestDistance = Math.Abs(joint - value);
                    best = joint;
                }
            }
            return best;
        }
    }
}
