using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Materials
{
    /// <summary>The look of a surface: a colour, an optional diffuse texture and a few rendering parameters.</summary>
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

        /// <summary>The diffuse colour.</summary>
        public Color Color { get; set; }

        /// <summary>0 = opaque, 1 = fully transparent.</summary>
        public float Transparency { get; set; }

        public float Reflectivity { get; set; }

        public bool CastShadows { get; set; }

        /// <summary>The length (mm) one repetition of the texture covers on a surface.</summary>
        public double TextureSize { get; set; }

        public TextureSource DiffuseMap { get; set; }

        /// <summary>The file of the diffuse texture, or null when the texture is not a file.</summary>
        public string TextureFileName
        {
            get { return DiffuseMap?.FileName; }
        }

        public IDictionary<string, float> Parameters
        {
            get { return parameters; }
        }

        public void SetParameter(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetParameter(string name, float defaultValue)
        {
            float value;
            return parameters.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>Takes over every property of <paramref name="other"/>.</summary>
        public virtual void Assign(Material other)
        {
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
            return Name ?? Color.Name;
        }
    }
}
