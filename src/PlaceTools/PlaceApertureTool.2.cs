using System;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal partial class PlaceApertureTool
    {
        /// <summary>The aperture the preview shows (Activate starts the next CurrentAperture afresh).</summary>
        private Aperture previewAperture;

        /// <summary>The preview of the aperture to place, centred on the mouse at the aperture's mounting height.</summary>
        protected override void OnSetupTool()
        {
            Aperture aperture = previewAperture = CurrentAperture;
            LightObject = new ApertureObject(aperture) { UserLocationType = RoomElement.UserLocationTypes.BottomCenter, Connector = CreateConnector() };
            Owner.DefaultMountingHeight = aperture.MountingHeight;
        }

        /// <summary>Apertures go into walls only.</summary>
        protected override AbstractConnector GetConnector2()
        {
            return base.GetConnector2() as SideFaceConnector;
        }

        /// <summary>Puts a copy of the previewed aperture into the wall under the preview.</summary>
        protected override void OnUpdateTool()
        {
            var connector = LightObject.Connector as SideFaceConnector;
            var owner = connector?.Face?.Construction as IAperturable;
            if (owner == null)
                return;
            Matrix4D placement = GetPlacementMatrix() * owner.GlobalMatrix.Inverse;
            Point3D left = placement.Transform(Point3D.Zero), right = placement.Transform(new Point3D(LightObject.Width, 0, 0));
            LastApertureOwner = owner;
            ConnectorPlacer.AddAperture(previewAperture.Copy(), owner, Math.Min(left.X, right.X), left.Z);
        }

        /// <summary>Another aperture became current: the next preview is made from it.</summary>
        private void OnCurrentChange(object sender, EventArgs e)
        {
            currentAperture = null;
        }
    }
}
