using System;
using System.Drawing;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    // The sun of the scene: where it stands (degrees) and how strongly it shines.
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

        // Degrees counter-clockwise from the X axis.
        public double Azimuth { get; set; }

        // Degrees above the horizon.
        public double Elevation { get; set; }

        public double Intensity { get; set; }

        public Color Color { get; set; }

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
