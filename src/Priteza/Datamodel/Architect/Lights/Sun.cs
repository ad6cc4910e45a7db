using System;
using System.Drawing;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>The sun of the scene: where it stands (degrees) and how strongly it shines.</summary>
    [Serializable]
    public class Sun : ICommonLightPropertiesProvider
    {
        public Sun()
        {
            Enabled = true;
            Azimuth = 135;
            Elevation = 45;
            Intensity = 1.0;
            Color = Color.FromArgb(255, 250, 235);
        }

        public bool Enabled { get; set; }

        /// <summary>Degrees counter-clockwise from the X axis.</summary>
        public double Azimuth { get; set; }

        /// <summary>Degrees above the horizon.</summary>
        public double Elevation { get; set; }

        public double Intensity { get; set; }

        public Color Color { get; set; }

        /// <summary>The unit vector from the scene towards the sun.</summary>
        public Vector3D Direction
        {
            get
            {
                double a = Azimuth * Math.PI / 180, e = Elevation * Math.PI / 180;
                return new Vector3D(Math.Cos(e) * Math.Cos(a), Math.Cos(e) * Math.Sin(a), Math.Sin(e));
            }
        }
    }
}
