/*
 * Describes a surface material: colour, transparency, reflectivity, shadow casting, texture repeat
 * size, an optional diffuse texture source and a dictionary of named float parameters. New
 * materials default to light grey, cast shadows and a 1000 mm texture size. Assign copies another
 * material into this one and Copy makes a new one. Both give the result its own parameter
 * dictionary while sharing the same DiffuseMap object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Materials
{
    [Serializable]
    public class Material
    {
        private Dictionary<string, float> parameters = new Dictionary<string, float>();

        public Material() : this(Color.LightGray)
        {
        }

        public Material(Color color)
        {
            Color = color;
            CastShadows = true;
            TextureSize = 1000.0;
        }

        public string Name { get; set; }

        public Color Color { get; set; }

        public float Transparency { get; set; }

        public float Reflectivity { get; set; }

        public bool CastShadows { get; set; }

        // The length (mm) one repetition of the texture covers on a surface.
        public double TextureSize { get; set; }

        public TextureSource DiffuseMap { get; set; }

        public string TextureFileName
        {
            get { return DiffuseMap?.FileName; }
        }

        public void SetParameter(string name, float value)
        {
            // Adds the named value or overwrites an existing one.
            parameters[name] = value;
        }

        public virtual void Assign(Material other)
        {
            // Null or self assignment changes nothing.
            if (other == null || ReferenceEquals(other, this))
            {
                return;
            }
            Name = other.Name;
            Color = other.Color;
            Transparency = other.Transparency;
            Reflectivity = other.Reflectivity;
            CastShadows = other.CastShadows;
            TextureSize = other.TextureSize;
            DiffuseMap = other.DiffuseMap;
            parameters = new Dictionary<string, float>(other.parameters);
        }

        public virtual Material Copy()
        {
            // MemberwiseClone shares every reference field, so the dictionary is replaced to keep
            // parameter edits apart.
            Material copy = (Material)MemberwiseClone();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }

        public object Clone()
        {
            return Copy();
        }

        public override string ToString()
        {
            // An unnamed material shows its colour's name.
            return Name ?? Color.Name;
        }
    }
}
