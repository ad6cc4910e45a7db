/*
 * One tile's piece of a TiledRegion: the tile and its clipped Area, with the surface always taken
 * from the owning tiled region. GetCutPart sorts the piece by how much of the whole tile it
 * covers.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    public enum TileCutPart
    {
        Large,
        Medium,
        Small
    }

    [Serializable]
    public class TileRegion : Region
    {
        public TileRegion(TiledRegion tiledRegion, Tile tile, Area area)
        {
            TiledRegion = tiledRegion;
            Parent = tiledRegion;
            Tile = tile;
            Area = area;
        }

        public TiledRegion TiledRegion { get; private set; }

        public Tile Tile { get; set; }

        public override Surface Surface
        {
            get { return TiledRegion?.Surface; }
            // Assignments are ignored; the surface comes from TiledRegion.
            set { }
        }

        public TileCutPart GetCutPart()
        {
            double full = Tile.Width * Tile.Height;
            // Example: a 300x300 tile with a piece of area 45000 gives 0.5, which is Medium; a
            // tile with zero or negative size counts as Large.
            double ratio = full > 0 ? Area.CalculateArea() / full : 1.0;
            if (ratio >= 2.0 / 3.0)
            {
                return TileCutPart.Large;
            }
            return ratio >= 1.0 / 3.0 ? TileCutPart.Medium : TileCutPart.Small;
        }
    }
}
