/*
 * A plain, serializable snapshot of light settings that is detached from any room element, with a
 * primitive kind that tells a point light from a spotlight. The copy constructor starts from the
 * same defaults as Light and then takes the settings from a given Light. Only a SpotLight also
 * supplies its direction and cutoff. SpotLight builds one of these from itself as its indicator
 * light.
 */
using System;
using System.Drawing;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    public enum PrimitiveType
    {
        PointLight,
        Spotlight,
        CustomMeshLight
    }

    [Serializable]
    public class ObjectLight
    {
        public ObjectLight()
        {
            PrimitiveType = PrimitiveType.PointLight;
            // Points straight down; a non-spot light keeps this value because the copy constructor
            // only overwrites Direction for a SpotLight.
            Direction = new Vector3D(0, 0, -1);
            IsEnabled = true;
            Color = Color.White;
            IntensityLumen = 800;
            Temperature = 3000;
            Radius = 5000;
            SourceRadius = 20;
        }

        /// <summary>
        /// light must not be null, since its properties are read unconditionally; CastShadows and
        /// the standalone flags are not copied.
        /// </summary>
        public ObjectLight(Light light) : this()
        {
            SpotLight spot = light as SpotLight;
            // Any Light that is not a SpotLight, RoomObjectLight included, becomes a point light;
            // this constructor never picks CustomMeshLight.
            PrimitiveType = spot != null ? PrimitiveType.Spotlight : PrimitiveType.PointLight;
            if (spot != null)
            {
                Direction = spot.Direction;
                Cutoff = spot.Cutoff;
            }
            IsEnabled = light.IsEnabled;
            IntensityLumen = light.IntensityLumen;
            Color = light.Color;
            Radius = light.Radius;
            SourceRadius = light.SourceRadius;
            Temperature = light.Temperature;
            SourceLength = light.SourceLength;
        }

        public PrimitiveType PrimitiveType { get; set; }

        public Vector3D Direction { get; set; }

        // Half the opening angle of a spot, in degrees.
        public double Cutoff { get; set; }

        public bool IsEnabled { get; set; }

        public double IntensityLumen { get; set; }

        public Color Color { get; set; }

        public double Radius { get; set; }

        public double SourceRadius { get; set; }

        public double Temperature { get; set; }

        public double SourceLength { get; set; }
    }
}
