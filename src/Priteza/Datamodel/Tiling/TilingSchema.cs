/*
 * An ordered tile list plus a joint width, in which the first tile is the main one. The schema can
 * list its distinct materials, give its tiles fresh material copies, and clone itself with cloned
 * tiles.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling
{
    [Serializable]
    public class TilingSchema
    {
        public TilingSchema()
        {
            Tiles = new TileCollection();
            JointWidth = 2.0;
        }

        public TileCollection Tiles { get; private set; }

        // The width (mm) of the grout joint between two tiles.
        public double JointWidth { get; set; }

        public Tile MainTile
        {
            get { return Tiles.Count > 0 ? Tiles[0] : null; }
        }

        public List<Material> GetUsedMaterials()
        {
            List<Material> result = new List<Material>();
            foreach (Tile tile in Tiles)
            {
                // Skips null materials and keeps first-seen order; duplicates are found with
                // Contains, so by Equals.
                if (tile.Material != null && !result.Contains(tile.Material))
                {
                    result.Add(tile.Material);
                }
            }
            return result;
        }

        public void InvalidateMaterials()
        {
            Dictionary<Material, Material> copies = new Dictionary<Material, Material>();
            foreach (Tile tile in Tiles)
            {
                if (tile.Material == null)
                {
                    continue;
                }
                Material copy;
                // Tiles that shared one material get the same single copy, which keeps the sharing
                // while separating them from the originals.
                if (!copies.TryGetValue(tile.Material, out copy))
                {
                    copy = tile.Material.Copy();
                    copies.Add(tile.Material, copy);
                }
                tile.Material = copy;
            }
        }

        public TilingSchema Clone()
        {
            TilingSchema clone = (TilingSchema)MemberwiseClone();
            // MemberwiseClone would share Tiles, so a new collection of cloned tiles is built; the
            // tiles' Materials stay shared.
            clone.Tiles = new TileCollection();
            foreach (Tile tile in Tiles)
            {
                clone.Tiles.Add(tile.Clone());
            }
            return clone;
        }
    }
}
