/*
 * Builds a preview placement of the current accessory set for whichever sanitary object in
 * AvailableSanitary is under the mouse, and applies it on left mouse-up. Each hovered object gets
 * one placement, created on first hover and cached in placementsByObject, so moving back and forth
 * between objects reuses earlier placements. OnUpdateTool looks up the object that owns the
 * selected placement, makes it the room's current object and invokes the apply command. The cache
 * and selection are cleared on setup, on deactivation and whenever the room's current object
 * changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EditCommands;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;

namespace PlaceTools
{
    internal sealed partial class PlaceAccessorySetTool
    {
        protected override void OnSetupTool()
        {
            placementsByObject.Clear();
            SelectedAccessorySet = null;
            AllAccessories = null;
        }

        public override void Deactivate()
        {
            // Uses the null-conditional so deactivating with no current room still clears state
            // and notifies the UI.
            Get.CurRoom?.RoomObjects.IgnoreOnCurrentChange(OnCurrentObjectChanged);
            SelectedAccessorySet = null;
            placementsByObject.Clear();
            base.Deactivate();
            Get.UIManager.NotifyPlaceTool3DStateChanged(false, false);
        }

        protected override void OnMouseMove()
        {
            RoomObject target = SceneLookup.GetRoomObjectOf(PickedObject);
            // Anything that is not an available sanitary object clears both the selection and the
            // preview object before refreshing.
            if (target == null || AvailableSanitary == null || !AvailableSanitary.Contains(target))
            {
                SelectedAccessorySet = null;
                LightObject = null;
                RefreshPreview();
                return;
            }
            AccessorySetPlacement placement;
            // The command is built from the accessory set current at first hover, so a later
            // change of set only takes effect once the cache is cleared.
            if (!placementsByObject.TryGetValue(target, out placement))
                placementsByObject[target] = placement = CreatePlacement(new PlaceAccessoriesCommand(ObjectSetSelector.Instance.CurrentAccessorySet, target));
            // Skips the refresh when the mouse stays over the same object.
            if (placement == SelectedAccessorySet)
                return;
            SelectedAccessorySet = placement;
            AllAccessories = placement;
            LightObject = placement?.LightAccessoriesObject;
            RefreshPreview();
        }

        protected override void OnMouseUp()
        {
            if (InputState != null && (InputState.MouseButtons & MouseButtons.Left) != 0 && SelectedAccessorySet != null)
                Commit();
        }

        protected override void ApplyTool()
        {
            OnUpdateTool();
        }

        protected override void OnUpdateTool()
        {
            // Reverse lookup from placement to owning object; with no match the default pair's
            // null key ends the method.
            RoomObject target = placementsByObject.FirstOrDefault(p => p.Value == SelectedAccessorySet).Key;
            if (target == null)
                return;
            // The target is already captured, so the selection can be cleared before the current
            // object changes, which may run current-change handling that empties the cache.
            SelectedAccessorySet = null;
            target.Room.RoomObjects.Current = target;
            CreateApplyCommand().Invoke();
        }

        private void OnCurrentObjectChanged(object sender, EventArgs e)
        {
            SelectedAccessorySet = null;
            placementsByObject.Clear();
        }
    }
}
