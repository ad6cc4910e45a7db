/*
 * Wraps a light as a wall-mounted preview object. At construction it builds a group holding an
 * invisible ellipse and, only when the light is enabled, a second ellipse carrying an ObjectLight
 * whose settings are copied from the source light. The connector comes from the source's global
 * connector, or is a default connector at the light's position when there is none. ConnectorHeight
 * is the connector's Z alone, without adding the height.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details.Controls.Nodes.DataModel;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditorTools
{
    internal class LightFixture : RoomObjectBase
    {
        private readonly Light light;

        internal const double DefaultLightHeight = 2300f;

        private readonly Object3D geometry;

        public override Object3D Geometry
        {
            get { return geometry; }
        }

        public override bool IsWallMounted
        {
            get { return true; }
        }

        public override double Width
        {
            get { return light.Width; }
        }

        public override double Height
        {
            get { return light.Height; }
        }

        public override double Thickness
        {
            get { return light.Thickness; }
        }

        public ObjectLight ObjectLight { get; private set; }

        private RoomElement.UserLocationTypes userLocationType;

        public override RoomElement.UserLocationTypes UserLocationType
        {
            get { return userLocationType; }
            set { userLocationType = value; }
        }

        public LightFixture(Light source) : base(source)
        {
            light = source;
            geometry = BuildGeometry();
            // Runs after BuildGeometry; the null-conditional falls back to a new default connector
            // at the source position.
            Connector = source.GlobalConnector?.Copy() ?? new Priteza.Datamodel.Architect.Connectors.DefaultConnector(source.Position);
        }

        public override double GetDefaultMountingHeight()
        {
            return 2300f;
        }

        public override Point2D GetUserLocationPoint(RoomElement.UserLocationTypes locationType)
        {
            // Every location type maps to the origin for lights.
            return new Point2D(0, 0);
        }

        public override double ConnectorHeight
        {
            get { return Connector.Location.Z; }
        }

        private Object3D BuildGeometry()
        {
            // A transparent color with Transparency 1 keeps the ellipse invisible.
            var material = new Material(Color.Transparent) {Transparency = 1};
            material.SetParameter("hl_vs_refl_balance", 0f);
            var shape = new MaterialObejct3D(material, GeometryBuilder.BuildElipse(2, 1,  1, false));
            // The ObjectLight is created and exposed even for a disabled light, although it is
            // then attached to no shape.
            ObjectLight = new ObjectLight();
            CopyLightSettings(ObjectLight, light);
            // The light shape gets its own copy of the material rather than sharing the first
            // shape's instance.
            var lightShape = light.IsEnabled ? new LightMaterialObject3D(material.Copy(), GeometryBuilder.BuildElipse(2, 1,  1, false), ObjectLight) : null;
            var group = new Object3DGroup();
            group.Children.Add(shape);
            if (lightShape != null) group.Children.Add(lightShape);
            return group;
        }

        private void CopyLightSettings(ObjectLight target, Light source)
        {
            var spotLight = source as SpotLight;
            // A spot light keeps its direction and cutoff. Any other light becomes a custom mesh
            // light with a zero direction, and its Cutoff is left as created.
            target.PrimitiveType = spotLight != null ? PrimitiveType.Spotlight : PrimitiveType.CustomMeshLight;
            target.Direction = spotLight?.Direction ?? Priteza.Geom3D.Vector3D.Zero;
            if (spotLight != null) target.Cutoff = spotLight.Cutoff;
            // Set to true on the copy whatever the source says; a disabled source is handled by
            // leaving the light shape out.
            target.IsEnabled = true;
            target.IntensityLumen = source.IntensityLumen;
            target.Color = source.Color;
            target.Radius = source.Radius;
            target.SourceRadius = source.SourceRadius;
            target.Temperature = source.Temperature;
            target.SourceLength = source.SourceLength;
        }
    }
}
