/*
 * A tiling schema holding one given tile, which becomes its MainTile.
 */
using System;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling
{
    [Serializable]
    public class SimpleSchema : TilingSchema
    {
        public SimpleSchema(Tile tile)
        {
            Tiles.Add(tile);
        }
    }
}
