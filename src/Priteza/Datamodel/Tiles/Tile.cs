/*
 * Plain data for one tile, with descriptive names and a shallow copy made by MemberwiseClone, so a
 * clone shares its Material object with the source.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Tiles
{
    // A tile of a catalogue: its size (mm), thickness and material.
    [Serializable]
    public class Tile
    {
        public Tile(double width, double height, float thickness, Material material)
        {
            Width = width;
            Height = height;
            Thickness = thickness;
            Material = material;
        }

        public string Name { get; set; }

        public string Brand { get; set; }

        public string Series { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public float Thickness { get; set; }

        public Material Material { get; set; }

        public Tile Clone()
        {
            return (Tile)MemberwiseClone();
        }

        public override string ToString()
        {
            // Without a Name, shows the size, e.g. 300 x 600.
            return Name ?? string.Format("{0} x {1}", Width, Height);
        }
    }
}
