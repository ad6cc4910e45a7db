/*
 * On each tool update, gives the light behind the preview a copy of the tool's connector,
 * invalidates its location, runs the update and tells the UI the light changed; the event handler
 * forwards to HandleLightObject3DModified.
 */
using System;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace ApertureTools
{
    internal sealed partial class PlaceLightTool2
    {
        protected override void OnUpdateTool()
        {
            var light = LightObject.OriginalObject as Light;
            if (light == null)
                return;
            light.Connector = GetConnector().Copy();
            ChangeManager.Invalidate(this, light, ChangeAspect.Location);
            ChangeManager.PerformUpdate();
            // Other tools react to this notice; the base handler skips notices whose sender is
            // this tool.
            Get.UIManager.NotifyLightObject3DModified(this);
        }

        private void OnLightObject3DModified(object sender, EventArgs e)
        {
            HandleLightObject3DModified(sender, e);
        }
    }
}
