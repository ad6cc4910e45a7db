using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>A point light of the document: where it is (its connector), its colour and how strongly it shines.</summary>
    [Serializable]
    public class Light : RoomElement, ICommonLightPropertiesProvider
    {
        public Light()
        {
            IsEnabled = true;
            Color = Color.White;
            IntensityLumen = 800;
            Temperature = 3000;
            Radius = 5000;
            SourceRadius = 20;
            Width = Thickness = Height = 100;
        }

        /// <summary>A light at <paramref name="position"/> (the level's coordinates).</summary>
        public Light(Point3D position, Color color, double intensityLumen) : this()
        {
            Connector = new DefaultConnector(position);
            Color = color;
            IntensityLumen = intensityLumen;
        }

        /// <summary>The light is switched on.</summary>
        public bool IsEnabled { get; set; }

        /// <summary>The light drops shadows.</summary>
        public bool CastShadows { get; set; } = true;

        public double IntensityLumen { get; set; }

        public Color Color { get; set; }

        /// <summary>How far the light reaches.</summary>
        public double Radius { get; set; }

        /// <summary>The size of the glowing source.</summary>
        public double SourceRadius { get; set; }

        /// <summary>The colour temperature in kelvin.</summary>
        public double Temperature { get; set; }

        /// <summary>The length of a linear source (0 for a point source).</summary>
        public double SourceLength { get; set; }

        /// <summary>The light stands by itself (is not given by a room object).</summary>
        public bool IsStandalone { get; set; }

        public bool IsStandaloneEnabled { get; set; }

        /// <summary>Where the light shines from, in the level's coordinates.</summary>
        public Point3D Position
        {
            get { return GlobalMatrix.Transform(Point3D.Zero); }
        }
    }
}
