/*
 * A Tile subtype with the same constructor and no added members.
 */
using System;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class Parquet : Tile
    {
        public Parquet(double width, double height, float thickness, Material material) : base(width, height, thickness, material)
        {
        }
    }
}
