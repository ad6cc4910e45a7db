/*
 * Places a copy of the current aperture into a wall side face. Setup snapshots CurrentAperture
 * into previewAperture and wraps it in a preview ApertureObject with its own connector. Only
 * side-face connectors are accepted under the mouse. On update the placement is converted into the
 * owning construction's local coordinates and a copy is added through ConnectorPlacer.
 */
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
        private Aperture previewAperture;

        public override bool CanActivate()
        {
            // pasting needs an opening on the clipboard (CreateAperture reads it)
            return (Priteza.Framework.Get.UIManager.CurrentToolType != Priteza.Framework.UI.Tools.ToolTypes.PasteWindow
                || Priteza.Framework.Clipboard.Clipboard.GetDataReference()?.Object is Aperture) && base.CanActivate();
        }

        protected override void OnSetupTool()
        {
            // Later updates copy from this snapshot, not from CurrentAperture.
            Aperture aperture = previewAperture = CurrentAperture;
            LightObject = new ApertureObject(aperture) { UserLocationType = RoomElement.UserLocationTypes.BottomCenter, Connector = CreateConnector() };
            Owner.DefaultMountingHeight = aperture.MountingHeight;
        }

        protected override AbstractConnector GetConnectorUnderMouse()
        {
            // Any other connector type is returned as null, so the preview only attaches to side
            // faces.
            return base.GetConnectorUnderMouse() as SideFaceConnector;
        }

        protected override void OnUpdateTool()
        {
            var connector = LightObject.Connector as SideFaceConnector;
            var owner = connector?.Face?.Construction as IAperturable;
            if (owner == null)
                return;
            // Multiplies by the owner's inverse global matrix to express the placement in the
            // owner's local frame.
            Matrix4D placement = GetPlacementMatrix() * owner.GlobalMatrix.Inverse;
            // Transforms both bottom corners; Math.Min picks the leftmost whatever the face
            // direction, e.g. left.X 1200 and right.X 300 gives an offset of 300, while the height
            // comes from left.Z.
            Point3D left = placement.Transform(Point3D.Zero), right = placement.Transform(new Point3D(LightObject.Width, 0, 0));
            LastApertureOwner = owner;
            // Adds a copy so each placed aperture is independent of the preview.
            ConnectorPlacer.AddAperture(previewAperture.Copy(), owner, Math.Min(left.X, right.X), left.Z);
        }

        private void OnCurrentChange(object sender, EventArgs e)
        {
            currentAperture = null;
        }
    }
}
