/*
 * Places sanitary objects from a source room object. Setup builds the preview, sets the default
 * mounting height and re-positions the preview whenever the room's current object changes. Each
 * update adds a deep clone carrying the preview's connector and rotate/flip steps, plus a light
 * when the object has one. For special proxy objects, an adjacent sanitary object found beforehand
 * then takes the proxy's variations.
 */
using System;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;

namespace PlaceTools
{
    internal sealed partial class PlaceSanitaryTool
    {
        protected override void OnSetupTool()
        {
            RoomObject source = GetSourceRoomObject();
            if (source == null)
                return;
            LightObject = new RoomElementObject(source);
            UpdateDefaultMountingHeight(source);
            // Unsubscribing first keeps repeated setups from adding the handler twice.
            Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(PanelOnCurrentChange);
            Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(PanelOnCurrentChange);
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, false);
            Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(true, true, false);
        }

        protected override void OnUpdateTool()
        {
            // The deep clone, together with the copied connector, keeps the placed object
            // independent of the preview.
            var roomObject = (RoomObject)((RoomObject)LightObject.OriginalObject).DeepClone();
            roomObject.Connector = LightObject.Connector.Copy();
            if (LightObject.RotateFlipSteps != null && LightObject.RotateFlipSteps.Count > 0)
                roomObject.SetRotateFlip(LightObject.RotateFlipSteps);
            // The neighbour search uses the clone's bounding box and runs before the clone is
            // added to the room.
            RoomObject adjacent = SanitaryObjectRules.IsSpecialProxyObject(LightObject) ? SanitaryObjectRules.FindAdjacentSanitaryObject(roomObject, roomObject.GetBoundingBox()) : null;
            if (roomObject.HasObjectLight())
                Get.Document.Lights.Add(new RoomObjectLight(roomObject));
            ConnectorPlacer.AddRoomElement(roomObject);
            if (adjacent != null)
                SanitaryObjectRules.ApplyProxyVariations(adjacent, LightObject);
        }

        private void PanelOnCurrentChange(object sender, EventArgs e)
        {
            OnPositionEdited();
        }
    }
}
