/*
 * Collects snapping lines from the tiles of a tiled region. For each tile with non-empty bounds it
 * builds the edge lines in the chosen directions, plus center lines when additional is set. Each
 * line is mapped through the transform and can be dropped when its midpoint falls outside the
 * region's area. Duplicate lines are removed.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Snapping
{
    public static class TileTools
    {
        public sealed class TiledRegionSnapObjects
        {
            public TiledRegionSnapObjects()
            {
                Lines = new Line2DCollection();
            }

            public Line2DCollection Lines { get; private set; }
        }

        public static TiledRegionSnapObjects GetTiledRegionSnapObjects(TiledRegion region, AffineTransform transform, bool additional, bool vertical, bool horizontal, bool clipToRegion)
        {
            var result = new TiledRegionSnapObjects();
            // Keys are the endpoint coordinates formatted to one decimal in the current culture,
            // so lines whose ends agree to 0.1 are kept once. Endpoints in reversed order produce
            // a different key.
            var seen = new HashSet<string>();
            Area area = region.Area;
            foreach (TileRegion tile in region.TileRegions)
            {
                Rectangle2D b = tile.Area.GetBounds();
                // Tiles with empty bounds contribute no lines.
                if (b.IsEmpty())
                    continue;
                var lines = new List<Line2D>();
                if (vertical)
                {
                    lines.Add(new Line2D(b.MinX, b.MinY, b.MinX, b.MaxY));
                    lines.Add(new Line2D(b.MaxX, b.MinY, b.MaxX, b.MaxY));
                    if (additional)
                        lines.Add(new Line2D(b.CenterX, b.MinY, b.CenterX, b.MaxY));
                }
                if (horizontal)
                {
                    lines.Add(new Line2D(b.MinX, b.MinY, b.MaxX, b.MinY));
                    lines.Add(new Line2D(b.MinX, b.MaxY, b.MaxX, b.MaxY));
                    if (additional)
                        lines.Add(new Line2D(b.MinX, b.CenterY, b.MaxX, b.CenterY));
                }
                foreach (Line2D line in lines)
                {
                    Point2D p1 = transform.Transform(line.GetP1()), p2 = transform.Transform(line.GetP2());
                    // Clipping tests the midpoint after transformation against the region's area,
                    // and only when clipToRegion is set.
                    if (clipToRegion && !area.Contains(new Line2D(p1, p2).GetCenterPoint()))
                        continue;
                    if (seen.Add(string.Format("{0:F1};{1:F1};{2:F1};{3:F1}", p1.X, p1.Y, p2.X, p2.Y)))
                        result.Lines.Add(new Line2D(p1, p2));
                }
            }
            return result;
        }
    }
}
