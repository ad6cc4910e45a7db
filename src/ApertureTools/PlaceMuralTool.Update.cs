/*
 * Moves the mural behind the preview onto the tool's connector each update, applying any pending Z
 * rotation, and returns to the default tool when the current mural changes.
 */
using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureTools
{
    internal sealed partial class PlaceMuralTool
    {
        private void InitializeTool()
        {
            // Starts from the current mural's mounting height, or 0 without one.
            Owner.DefaultMountingHeight = Get.CurMural?.MountingHeight ?? 0;
        }

        protected override void OnUpdateTool()
        {
            var mural = LightObject.OriginalObject as Mural;
            if (mural == null)
                return;
            AbstractConnector connector = LightObject.Connector.Copy();
            // Only with a transformation set and a non-zero rotation: the location becomes the
            // transformed origin in connector coordinates, and RotationZ is reduced by the angle.
            if (TransformationMatrix != null && !RotationAngleZ.Equals(0d))
            {
                connector.Location = GetFrame(connector).Inverse.Transform(TransformationMatrix.Transform(Point3D.Zero));
                connector.RotationZ -= RotationAngleZ;
            }
            mural.Connector = connector;
            // Location and structure are both invalidated so position and shape are rebuilt in one
            // update.
            mural.Visible = true;
            ChangeManager.Invalidate(this, mural, ChangeAspect.Location);
            ChangeManager.Invalidate(this, mural, ChangeAspect.Structure);
            ChangeManager.PerformUpdate();
        }

        private void OnCurrentMuralChanged(object sender, EventArgs e)
        {
            Get.UIManager.SetDefaultToolType();
        }
    }
}
