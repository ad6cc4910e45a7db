/*
 * Sky settings for the scene: on or off, a pale blue default colour, an optional texture file name
 * and intensity 0.5. TextureFileName stays null until it is set.
 */
using System;
using System.Drawing;

namespace Priteza.Datamodel.Architect.Lights
{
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

        public string TextureFileName { get; set; }

        public double Intensity { get; set; }
    }
}
