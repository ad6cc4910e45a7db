/*
 * Pairs a Tile with a TileRegion; TiledRegion.UpdateTiles re-points or removes it on each rebuild.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling.Decoration
{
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
