/*
 * Turns clicks in the 3D view into a selection and keeps an overlay that highlights what was
 * selected. A mouse-up close to the mouse-down point runs SelectPicked. SelectPicked asks a fixed
 * chain of selection kinds which one accepts the picked object and records the result in
 * highlighted. ShowHighlight rebuilds the overlay from that list, and document or settings changes
 * redraw it through RefreshHighlight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Selection;
using Region = Priteza.Datamodel.Regions.Region;

namespace EditorTools
{
    internal partial class Select3DTool
    {
        /// <summary>
        /// Largest distance in pixels, on each axis, that the mouse may move between down and up
        /// for the release to still count as a click.
        /// </summary>
        private const int ClickTolerance = 4;

        private readonly CustomGuiElement highlightGui = new CustomGuiElement("Select3DTool::m_highlightGui");
        /// <summary>
        /// Objects currently drawn as highlighted; ShowHighlight removes entries that are no longer
        /// visible, so they stay out on later refreshes.
        /// </summary>
        private readonly List<object> highlighted = new List<object>();
        private object highlightedPick;

        public Select3DTool(ToolManager2 manager) : base(manager)
        {
            mouseStateTracker = new Snapping.MouseStateTracker(manager.View) { InputSource = () => InputState };
            defaultCursor = Cursors.Default;
            protectedCursor = Cursors.No;
            // Kept in a local so the very same delegate instance can be removed again when the
            // view is disposed.
            EventHandler<Priteza.Framework.Settings.SettingChangedEventArgs> onSettingChanged = (sender, e) => RefreshHighlight();
            ChangeManager.ModifyingDocumentEvent += RefreshHighlight;
            Get.PritezaSettings.SettingChanged += onSettingChanged;
            // Both subscriptions are removed when the view goes away, so the tool no longer reacts
            // to later document or settings changes.
            manager.View.Disposed += (sender, e) =>
            {
                ChangeManager.ModifyingDocumentEvent -= RefreshHighlight;
                Get.PritezaSettings.SettingChanged -= onSettingChanged;
            };
        }

        public override Cursor ToolCursor
        {
            get { return IsSelectionLocked ? protectedCursor : defaultCursor; }
        }

        protected override void OnMouseDown()
        {
            OnMouseDown(MouseX, MouseY);
        }

        protected override void OnMouseUp()
        {
            ToolInputState state = InputState;
            // Only a left-button release selects, and never while the selection is locked.
            if (state == null || (state.MouseButtons & MouseButtons.Left) == 0 || IsSelectionLocked)
                return;
            // For example, down at (100, 100) and up at (103, 104) selects; up at (105, 100) is a
            // drag and does nothing.
            if (Math.Abs(MouseX - mouseDownLocation.X) > ClickTolerance || Math.Abs(MouseY - mouseDownLocation.Y) > ClickTolerance)
                return;
            SelectPicked(state.ControlKey);
        }

        protected void SelectPicked(bool multiselection)
        {
            object picked = PickedObject;
            Point3D point = PickPoint();
            // With nothing picked this is null, so selected is null too and the highlight is
            // cleared down to a single null entry that draws nothing.
            IReadyCheck selection = CreateSelection(picked, point, multiselection);
            object selected = SelectedObject(selection);
            // Validate runs only after the target has been read, and is skipped when no selection
            // kind accepted the pick.
            selection?.Validate();
            highlighted.Clear();
            highlightedPick = picked;
            // In a multiselection of room objects, murals or groups, the whole set now selected in
            // the current room is highlighted, not just the clicked item.
            if (multiselection && (selected is RoomObject || selected is Mural || selected is GroupObject) && Get.CurRoom != null)
                highlighted.AddRange(Get.CurRoom.GetSelectedElements());
            else
                highlighted.Add(selected);
            ShowHighlight();
        }

        private void ShowHighlight()
        {
            highlightGui.RemoveAllPrimitives();
            List<AbstractChild> items = Get.CurLevel?.GetAllItemsInTree();
            // Drops hidden or invisible children, and room objects, murals, groups or apertures
            // that are no longer in the current level's tree; without a current level that tree
            // check is skipped.
            highlighted.RemoveAll(item => item is AbstractChild child && (!child.Visible || (child as RoomElement)?.Hidden == true
                || (child is RoomObject || child is Mural || child is GroupObject || child is Aperture) && items != null && !items.Contains(child)));
            // The list is pruned even when nothing is drawn, but primitives are added only while
            // this is the active tool and the user setting asks for highlighting.
            if (Manager.ActiveTool == this && Get.PritezaSettings.CurrentUserSettings.HighlightSelection)
            {
                foreach (object item in highlighted)
                {
                    foreach (GuiPrimitive primitive in BuildHighlight(item, highlightedPick) ?? new List<GuiPrimitive>())
                        highlightGui.AddPrimitive(primitive);
                }
                ShowGui(highlightGui);
            }
            Redraw();
        }

        private void RefreshHighlight()
        {
            // Once the list is empty, document and settings changes stop triggering redraws.
            if (highlighted.Count > 0)
                ShowHighlight();
        }

        protected virtual IReadyCheck CreateSelection(object picked, Point3D point, bool multiselection)
        {
            if (picked == null)
                return null;
            var candidates = new List<IReadyCheck>();
            if (SelectsRegions)
                candidates.Add(new RegionSelection(picked, false, multiselection));
            candidates.Add(new LightSelection(picked, multiselection));
            candidates.Add(new RoomElementSelection(picked, point, multiselection));
            candidates.Add(new ApertureSelection(picked, multiselection));
            candidates.Add(new EdgeSelection(picked, multiselection));
            candidates.Add(new RoofDormerSelection(picked, multiselection));
            candidates.Add(new RoofBevelSelection(picked, multiselection));
            candidates.Add(new WallSelection(picked, point, multiselection));
            // The first kind that yields a target wins, so the order above is the priority:
            // regions (when enabled), lights, room elements, apertures, edges, dormers, bevels,
            // then walls.
            foreach (IReadyCheck candidate in candidates)
            {
                if (SelectedObject(candidate) != null)
                    return candidate;
            }
            return null;
        }

        protected virtual bool SelectsRegions
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the target from whichever selection kind was chosen; null or any other type gives
        /// null.
        /// </summary>
        private static object SelectedObject(IReadyCheck selection)
        {
            switch (selection)
            {
                case RegionSelection s: return s.ObjectToSelect;
                case LightSelection s: return s.ObjectToSelect;
                case RoomElementSelection s: return s.ObjectToSelect;
                case ApertureSelection s: return s.ObjectToSelect;
                case EdgeSelection s: return s.ObjectToSelect;
                case RoofDormerSelection s: return s.ObjectToSelect;
                case RoofBevelSelection s: return s.ObjectToSelect;
                case WallSelection s: return s.ObjectToSelect;
                default: return null;
            }
        }

        private static List<GuiPrimitive> BuildHighlight(object selected, object picked)
        {
            switch (selected)
            {
                case RoomObject roomObject: return RoomHighlighter.BuildRoomObjectHighlight(roomObject);
                case Mural mural: return RoomHighlighter.BuildMuralPrimitives(mural);
                case Aperture aperture: return RoomHighlighter.BuildApertureHighlight(aperture);
                case Region region: return RoomHighlighter.BuildRegionHighlight(region);
                case Light light:
                    // Lights have no geometry to outline, so an orange camera-facing circle of
                    // radius 60 around the light's position stands in, drawn even when objects are
                    // in front of it.
                    return new List<GuiPrimitive> { new ColoredCircle3DPrimitive { Center = light.Position, Radius = 60, NumberSegments = 32, IsCameraFaced = true, Color = Color.Orange, IsVisibleBehindObjectsInSpace = true, AssociatedObject = light, IsEnabled = true } };
                case null: return null;
                // For a selected object of any other type, the picked object is highlighted
                // instead when it is a region.
                default:
                    Region pickedRegion = picked as Region;
                    return pickedRegion != null ? RoomHighlighter.BuildRegionHighlight(pickedRegion) : null;
            }
        }
    }
}
