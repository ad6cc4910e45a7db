using System;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>A parquet (wooden floor) board laid like a tile.</summary>
    [Serializable]
    public class Parquet : Tile
    {
        public Parquet(double width, double height, float thickness, Material material) : base(width, height, thickness, material)
        {
        }

        /// <summary>The kind of wood (oak, beech ...).</summary>
        public string Wood { get; set; }
    }
}
