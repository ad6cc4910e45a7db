using System;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace PlaceTools
{
    internal sealed partial class PlaceSanitaryTool
    {
        /// <summary>The preview of the object to place: from the catalogue, the clipboard or a copy of the current one.</summary>
        protected override void OnSetupTool()
        {
            RoomObject source = GetSourceRoomObject();
            if (source == null)
                return;
            LightObject = new RoomElementObject(source);
            UpdateDefaultMountingHeight(source);
            Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(PanelOnCurrentChange);
            Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(PanelOnCurrentChange);
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, false);
            Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(true, true, false);
        }

        /// <summary>Adds a copy of the object on the preview's connector to the room; an IDM proxy passes its variation to the article beside it.</summary>
        protected override void OnUpdateTool()
        {
            var roomObject = (RoomObject)((RoomObject)LightObject.OriginalObject).DeepClone();
            roomObject.Connector = LightObject.Connector.Copy();
            if (LightObject.RotateFlipSteps != null && LightObject.RotateFlipSteps.Count > 0)
                roomObject.SetRotateFlip(LightObject.RotateFlipSteps);
            RoomObject adjacent = SanitaryObjectRules.IsSpecialProxyObject(LightObject) ? SanitaryObjectRules.FindAdjacentSanitaryObject(roomObject, roomObject.GetBoundingBox()) : null;
            ConnectorPlacer.AddRoomElement(roomObject);
            if (adjacent != null)
                SanitaryObjectRules.ApplyProxyVariations(adjacent, LightObject);
        }

        /// <summary>The locate-parameters panel follows the current room object.</summary>
        private void PanelOnCurrentChange(object sender, EventArgs e)
        {
            Ad();
        }
    }
}
