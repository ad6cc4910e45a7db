using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling.Decoration
{
    /// <summary>A decor tile put in place of one tile of a tiled region.</summary>
    [Serializable]
    public class DecorationTile
    {
        public DecorationTile(TileRegion tileRegion, Tile tile)
        {
            TileRegion = tileRegion;
            Tile = tile;
        }

        public TileRegion TileRegion { get; set; }

        public Tile Tile { get; set; }
    }
}
