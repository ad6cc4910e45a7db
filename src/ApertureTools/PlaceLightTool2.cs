/*
 * Runs the transform tool for the current light. Setup wraps Get.CurLight in a LightFixture, marks
 * the light standalone, makes it the transformed object and forces a geometry update. Deactivate
 * and Release both reset the standalone flag on the original light through RestoreOriginalLight.
 * While the tool runs, the connector height is clamped below the current wall, and GetConnector
 * supplies a temporary placement connector that is reused while the owner keeps the current
 * connector. The constructor subscribes to LightObject3DModified, and that handler stays attached
 * until UnsubscribeFromUIManager is called.
 */
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using EditorTools;
using PlaceTools;

using Point = Priteza.Geom2D.Point2D;

namespace ApertureTools
{
    internal sealed partial class PlaceLightTool2 : RotateToolBase<LightFixture>
    {
        private AbstractConnector _keepConnector;
        private GeometryPrimitive lightObject;
        private readonly CustomGuiElement m_lightGui = new CustomGuiElement("TransformLightTool::m_lightGui");
        private readonly CustomGuiElement m_lightBillboardGui = new CustomGuiElement("TransformLightTool::m_lightBillboardGui");

        public PlaceLightTool2(ToolManager2 app)
            : base(app)
        {
            // Only the DrawVerticalLines bit is cleared from the mode, and a vertical line is
            // forced to show at all times.
            GuiParams.Mode &= ~ToolModeKind.DrawVerticalLines;
            GuiParams.ShowAlwaysVerticalLine = true;
            // This subscription is held by the UI manager until UnsubscribeFromUIManager removes
            // it.
            Get.UIManager.LightObject3DModified += OnLightObject3DModified;
        }

        public void UnsubscribeFromUIManager()
        {
            Get.UIManager.LightObject3DModified -= OnLightObject3DModified;
        }

        protected override void OnSetupTool()
        {
            var curLight = Get.CurLight;
            LightObject = new LightFixture(curLight);

            // The light is flagged standalone with standalone editing turned off.
            // RestoreOriginalLight later sets IsStandalone back to false on
            // LightObject.OriginalObject.
            curLight.IsStandalone = true;
            curLight.IsStandaloneEnabled = false;
            ToolManager.CurrentTransformedObject = curLight;

            // Invalidating geometry and then calling PerformUpdate applies the flag change
            // immediately instead of waiting for the next update pass.
            ChangeManager.Invalidate(curLight, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();

        }

        private ObjectLight CurLight
        {
            get { return LightObject != null ? LightObject.ObjectLight : null; }
        }


        protected override AbstractConnector ClampConnectorHeight()
        {
            var connector = base.ClampConnectorHeight();
            // The clamp applies only when Z is strictly above the wall height. With a wall of 250
            // and Z of 260, Z becomes 249, while Z equal to 250 is left as it is. X and Y are
            // kept.
            if (Get.CurWall != null && connector.Location.Z > Get.CurWall.Height)
                connector.Location = new Point3D(connector.Location.X, connector.Location.Y, Get.CurWall.Height - 1);
            return connector;
        }


        /// <summary>
        /// The offset is used only if the result stays above zero. With Z = 100, a targetX of 20
        /// gives 120, while -150 gives -50, which is not positive, so 100 is returned. A sum of
        /// exactly 0 also falls back to Z.
        /// </summary>
        protected override double ComputeHeight(Point3D location, double targetX)
        {
            if (location.Z + targetX > 0)
                return location.Z + targetX;
            else
                return location.Z;
        }


        public override Point3D GetPosition()
        {
            return LightObject.Connector.Location;
        }


        protected override bool IsEnabledByDefault
        {
            get { return false; }
        }


        /// <summary>
        /// Edge profile light containers are excluded even when a current light exists.
        /// </summary>
        public override bool CanActivate()
        {
            return Get.CurLight != null && !(Get.CurLight is EdgeProfileLightContainer);
        }


        public override void Attach()
        {
            base.Attach();
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);
        }

        /// <summary>
        /// The transformed object is cleared and the light restored before base deactivation, and
        /// the UI is notified last.
        /// </summary>
        public override void Deactivate()
        {
            ToolManager.CurrentTransformedObject = null;
            RestoreOriginalLight();
            base.Deactivate();
            Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);
        }

        /// <summary>
        /// Deactivate also restores the light, so both calls can run. A second call sets the same
        /// flag again and triggers another update.
        /// </summary>
        public override void Release()
        {
            RestoreOriginalLight();
            base.Release();
        }



        private void RestoreOriginalLight()
        {
            // Nothing happens if there is no LightObject or if its original object is not a Light.
            var origLight = LightObject?.OriginalObject as Light;
            if (origLight != null)
            {
                origLight.IsStandalone = false;

                ChangeManager.Invalidate(origLight, ChangeAspect.Geometry);
                ChangeManager.PerformUpdate();
            }
        }


        protected override AbstractConnector GetConnector()
        {
            // When the owner keeps the connector, the one made earlier is re-aimed at the light's
            // current location instead of being rebuilt.
            if (Owner.KeepCurrentConnector && _keepConnector != null)
            {
                // Both support flags are off during the location assignment and are switched back
                // on afterwards, so the kept connector always ends with both set to true.
                _keepConnector.SupportLocation = _keepConnector.SupportRotation = false;
                // The light's location is taken into the connector's own space through the inverse
                // of the connector matrix.
                _keepConnector.Location = _keepConnector.Matrix.Inverse.Transform(LightObject.Connector.Location);

                _keepConnector.SupportLocation = _keepConnector.SupportRotation = true;
            }
            else
            {
                // A new temporary placement is built at the light's X and Y. Its location is then
                // set in local space exactly as in the reuse branch.
                _keepConnector = TempPlacementFactory.CreateTempPlacement(new Point(LightObject.Connector.Location.X, LightObject.Connector.Location.Y), 0);
                _keepConnector.Location = _keepConnector.Matrix.Inverse.Transform(LightObject.Connector.Location);
            }
            return _keepConnector;
        }
    }
}
