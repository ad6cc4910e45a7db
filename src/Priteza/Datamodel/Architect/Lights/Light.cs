/*
 * A light element placed in a room, holding colour, lumen intensity, colour temperature, reach and
 * source size. The parameterless constructor sets the defaults. The positioned constructor chains
 * to those defaults, places the light with a DefaultConnector and then overrides colour and
 * intensity. Position is derived from the inherited GlobalMatrix, so it follows the connector and
 * any connector parent.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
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
            // Gives the light a 100-unit box of its own; RoomObjectLight overwrites all three
            // sizes with zero.
            Width = Thickness = Height = 100;
        }

        public Light(Point3D position, Color color, double intensityLumen) : this()
        {
            Connector = new DefaultConnector(position);
            Color = color;
            IntensityLumen = intensityLumen;
        }

        public bool IsEnabled { get; set; }

        public bool CastShadows { get; set; } = true;

        public double IntensityLumen { get; set; }

        public Color Color { get; set; }

        public double Radius { get; set; }

        public double SourceRadius { get; set; }

        public double Temperature { get; set; }

        public double SourceLength { get; set; }

        public bool IsStandalone { get; set; }

        public bool IsStandaloneEnabled { get; set; }

        public Point3D Position
        {
            // The origin of the light's own frame mapped through GlobalMatrix, so it is recomputed
            // on each read rather than stored.
            get { return GlobalMatrix.Transform(Point3D.Zero); }
        }
    }
}
