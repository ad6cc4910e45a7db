using System;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling
{
    /// <summary>A schema of one tile laid in a straight grid.</summary>
    [Serializable]
    public class SimpleSchema : TilingSchema
    {
        public SimpleSchema(Tile tile)
        {
            Tiles.Add(tile);
        }
    }
}
