using System;
using System.Drawing;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>The sky around the scene: a colour or a picture, and the light it gives.</summary>
    [Serializable]
    public class Sky : ICommonLightPropertiesProvider
    {
        public Sky()
        {
            Enabled = true;
            Color = Color.FromArgb(190, 215, 240);
            Intensity = 0.5;
        }

        public bool Enabled { get; set; }

        public Color Color { get; set; }

        /// <summary>The picture of the surroundings, or null for a plain colour.</summary>
        public string TextureFileName { get; set; }

        public double Intensity { get; set; }
    }
}
