/*
 * Owns every editor tool for one 3D view and keeps the active tool in step with the UI's current
 * tool type. When the tool type or work mode changes, FollowToolType maps the type to a Code with
 * GetCode and asks ActivateTool for the matching tool. When that tool cannot start, the default
 * tool takes over and the UI is switched back to its default type. Mouse and key events from the
 * view are wrapped in a ToolInputState and passed to the active tool, and its exceptions are
 * reported instead of thrown on.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;

namespace EditorTools
{
    internal partial class ToolManager2
    {
        public ToolManager2(App.RoomEditor.PickableView view)
        {
            View = view;
            AreEditToolsAvailable = true;
            // Tools built directly here are expected to construct everywhere; only the ones
            // wrapped in Create may end up null.
            SelectTool = new Select3DTool(this);
            SelectRegionTool = new Selection.RegionWatcher(this);
            lightSelectTool = new Selection.LightSelectTool(this);
            // The sash, part and zoom-window tools hold WPF windows: where WPF is missing (Mono) creating them
            // fails, and they stay null (GetTool then falls back to the default tool).
            translateTool = Create(m => new ApertureTools.TranslateTool(m));
            rotateGeometryTool = Create(m => new ApertureTools.RotateGeometryTool(m));
            rotatePartTool = Create(m => new ApertureTools.RotatePartTool(m));
            translatePartTool = Create(m => new ApertureTools.TranslatePartTool(m));
            zoomWindowTool = Create(m => new PlaceTools.ZoomWindowTool(m));
            tileDecorationTool = new PlaceTools.TileDecorationTool(this);
            tilingRegionTool = new PlaceTools.TilingRegionTool(this);
            texturingRegionTool = new PlaceTools.TexturingRegionTool(this);
            showWallTool = new PlaceTools.ShowWallTool(this);
            placeGroutTool = new PlaceTools.PlaceGroutTool(this);
            placeSanitaryTool = new PlaceTools.PlaceSanitaryTool(this);
            placeLightTool = new ApertureTools.PlaceLightTool(this);
            rotateObjectTool = new ApertureTools.RotateObjectTool(this);
            placeAccessorySetTool = new PlaceTools.PlaceAccessorySetTool(this);
            cutOutTool = new PlaceTools.CutOutTool(this);
            placeMuralTool = new ApertureTools.PlaceMuralTool(this);
            placeApertureTool = new PlaceTools.PlaceApertureTool(this);
            apertureInsertTool = new ApertureTools.ApertureInsertTool(this);
            placeCornerApertureTool = new PlaceTools.PlaceCornerApertureTool(this);
            placeGroupTool = new PlaceTools.PlaceGroupTool(this);
            groupObjectPlacementTool = new ApertureTools.GroupObjectPlacementTool(this);
            ceilingEditTool = new PlaceTools.CeilingEditTool(this);
            placeLightTool2 = new ApertureTools.PlaceLightTool2(this);
            ceilingFacesEditTool = new PlaceTools.CeilingFacesEditTool(this);
            moveStartingPointTool = new ApertureTools.MoveStartingPointTool(this);
            copyObjectTool = new PlaceTools.CopyObjectTool(this);
            focusPointTool = new FocusPointTool(this);
            roomSizeTool = new PlaceTools.RoomSizeTool(this);
            roomShapeTool = new PlaceTools.RoomShapeTool(this);
            wallSizeTool = new PlaceTools.WallSizeTool(this);
            regionSelectTool = new PlaceTools.RegionSelectTool(this);
            regionTrimTool = new PlaceTools.RegionTrimTool(this);

            // The initial tool is chosen only after both subscriptions are in place and every tool
            // field is set, since FollowToolType looks tools up by code.
            Get.UIManager.CurrentToolTypeChanged += OnCurrentToolTypeChanged;
            Get.UIManager.WorkModeChanged += OnWorkModeChanged;
            FollowToolType();
        }

        /// <summary>
        /// Reports a tool whose construction throws and returns null for it instead of letting the
        /// whole manager fail to build.
        /// </summary>
        private T Create<T>(Func<ToolManager2, T> create) where T : ToolBase
        {
            try
            {
                return create(this);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ToolManager2::Create", "The tool " + typeof(T).Name + " is not available here", ex, "", false);
                return null;
            }
        }

        /// <summary>
        /// Several tool types share one code and so one tool instance; for example placing and
        /// pasting sanitary objects both give UpperB. Any type not listed, including the default
        /// tool type, gives Code.Empty.
        /// </summary>
        internal static Code GetCode(ToolTypes type)
        {
            switch (type)
            {
                case ToolTypes.PlaceSanitary:
                case ToolTypes.PasteSanitary:
                    return Code.UpperB;
                case ToolTypes.PlaceAccessorySet:
                    return Code.UpperD;
                case ToolTypes.PlaceAperture:
                case ToolTypes.PasteWindow:
                case ToolTypes.Door:
                case ToolTypes.Window:
                case (ToolTypes)34:
                case (ToolTypes)39:
                case (ToolTypes)40:
                    return Code.UpperC;
                case ToolTypes.PlaceCornerAperture:
                    return Code.LowerD;
                case ToolTypes.MoveAperture:
                    return Code.LowerE;
                case ToolTypes.PlaceGroup:
                case ToolTypes.PasteGroup:
                case ToolTypes.PlaceShowerPanel:
                    return Code.UpperG;
                case ToolTypes.MoveGroup:
                    return Code.LowerH;
                case ToolTypes.MoveLight:
                case ToolTypes.LightSourceMover:
                    return Code.UpperF;
                case ToolTypes.MoveRoomObject:
                case ToolTypes.OOMObjectMover:
                    return Code.UpperE;
                case ToolTypes.RotateRoomObject:
                    return Code.UpperL;
                case ToolTypes.MoveMural:
                    return Code.LowerF;
                case ToolTypes.RotateSash:
                    return Code.MeasureTool;
                case ToolTypes.SlideSash:
                    return Code.AddWallTool;
                case ToolTypes.RotatePart:
                    return Code.EditOutlineTool;
                case ToolTypes.SlidePart:
                    return Code.EditWindowDoorTool;
                case ToolTypes.TilingRegion:
                    return Code.MakeFurnitureFromRegionTool;
                case ToolTypes.PasteTilingSchema:
                    return Code.AddFurnitureFromLibrary;
                case ToolTypes.TexturingRegion:
                    return Code.CutWallByFurnitureTool;
                case ToolTypes.PasteTexture:
                    return Code.LowerA;
                case ToolTypes.PlaceGrout:
                    return Code.UpperA;
                case ToolTypes.TileDecoration:
                    return Code.EditFurnitureTool;
                case ToolTypes.MoveStartingPoint:
                    return Code.UpperH;
                case ToolTypes.SelectRegion:
                    return Code.SelectRegionTool;
                case ToolTypes.FocusPoint:
                    return Code.UpperI;
                case ToolTypes.ZoomWindow:
                case ToolTypes.Loupe:
                    return Code.UpperM;
                case ToolTypes.ShowWall:
                    return Code.LowerB;
                case ToolTypes.CutOut:
                    return Code.LowerC;
                case ToolTypes.CeilingEdit:
                    return Code.LowerG;
                case ToolTypes.CeilingFacesEdit:
                    return Code.LowerI;
                case ToolTypes.RoomSize:
                    return Code.LowerJ;
                case ToolTypes.RoomShape:
                    return Code.UpperJ;
                case ToolTypes.CopyObject:
                case ToolTypes.OOMObjectCopy:
                    return Code.LowerK;
                case ToolTypes.RegionSelect:
                    return Code.UpperK;
                case ToolTypes.RegionTrim:
                    return Code.LowerL;
                case ToolTypes.WallSize:
                    return Code.LowerM;
                default:
                    return Code.Empty;
            }
        }

        private void OnCurrentToolTypeChanged(object sender, EventArgs e)
        {
            FollowToolType();
        }

        private void OnWorkModeChanged(object sender, EventArgs e)
        {
            // A work mode change re-evaluates only when the current type has no tool of its own,
            // so a running placement or edit tool is not replaced by it.
            if (GetCode(Get.UIManager.CurrentToolType) == Code.Empty)
                FollowToolType();
        }

        private void FollowToolType()
        {
            ToolTypes type = Get.UIManager.CurrentToolType;
            Code code = GetCode(type);
            // The shared aperture tool learns which aperture to place through a static property
            // set before activation; placing an aperture and pasting a window are both treated as
            // a window.
            if (code == Code.UpperC)
                PlaceTools.PlaceApertureTool.ApertureType = GetApertureType(type == ToolTypes.PlaceAperture || type == ToolTypes.PasteWindow ? ToolTypes.Window : type);
            // If the requested tool cannot start, the UI's type is reset to the default; when the
            // default type itself fails, nothing more is done.
            if (!ActivateTool(code) && type != Get.UIManager.DefaultToolType)
                Get.UIManager.SetDefaultToolType();
        }

        internal bool ActivateTool(Code code)
        {
            ActiveTool = null; // the old tool is deactivated before GetTool sets the paste flags of the new one
            ChangeManager.PerformUpdate();
            ToolBase tool = GetTool(code);
            bool canStart;
            try
            {
                // A null tool, such as one whose creation failed, or an exception from CanActivate
                // both count as unable to start; the exception is reported and not thrown on.
                canStart = tool != null && tool.CanActivate();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ToolManager2::ActivateTool", "The tool cannot start", ex, "", false);
                canStart = false;
            }
            // The default tool becomes active in its place, yet the result is still false so
            // callers know the requested tool did not start.
            ActiveTool = canStart ? tool : GetTool(Code.Empty);
            return canStart;
        }

        #region Input entry points (the 3D view hands its events here)

        public void MouseDown(MouseEventArgs e)
        {
            HandleMouse(ToolBase.MouseDownInput, e, e.Button);
        }

        public void MouseMove(MouseEventArgs e)
        {
            HandleMouse(ToolBase.MouseMoveInput, e, e.Button);
        }

        public void MouseUp(MouseEventArgs e)
        {
            HandleMouse(ToolBase.MouseUpInput, e, e.Button);
        }

        public void KeyDown(KeyEventArgs e)
        {
            // The active tool sees the key first; Escape and Enter get their manager-level meaning
            // only when the tool leaves the event unhandled.
            if (activeTool == null)
                return;
            activeTool.KeyDown(e);
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Escape)
            {
                Get.UIManager.SetDefaultToolType();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter && activeTool.IsAcceptable)
            {
                AcceptActiveTool();
                e.Handled = true;
            }
        }

        public void KeyUp(KeyEventArgs e)
        {
            activeTool?.KeyUp(e);
        }

        private void HandleMouse(int input, MouseEventArgs e, MouseButtons button)
        {
            // Modifier keys are read from the keyboard state at this moment, not from the mouse
            // event.
            Keys modifiers = Control.ModifierKeys;
            // The picked object starts as null, so the first read of PickedObject during this
            // event performs the pick.
            SetLastInputState(new ToolInputState(new Priteza.Geom2D.Point2D(e.X, e.Y), button,
                (modifiers & Keys.Control) != 0, (modifiers & Keys.Alt) != 0, (modifiers & Keys.Shift) != 0, null));
            // The input state is recorded even when no tool is active, and a local copy keeps the
            // same tool for handling and for the error report.
            ToolBase tool = activeTool;
            if (tool == null)
                return;
            try
            {
                // Exceptions from a tool are reported with its description and swallowed, so one
                // failing handler does not break event handling in the view.
                tool.HandleMouse(input, button);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ToolManager2::HandleMouse", tool.InternalDescription, ex, "", false);
            }
        }

        #endregion

        public void CompleteActiveTool()
        {
            activeTool?.Complete();
        }

        public void AcceptActiveTool()
        {
            activeTool?.AcceptTool();
        }

        public void Dispose()
        {
            Get.UIManager.CurrentToolTypeChanged -= OnCurrentToolTypeChanged;
            Get.UIManager.WorkModeChanged -= OnWorkModeChanged;
            // Clearing ActiveTool deactivates the current tool before the light-related tools drop
            // their own subscriptions.
            ActiveTool = null;
            placeLightTool.UnsubscribeLightEvents();
            rotateObjectTool.UnsubscribeLightEvents();
            placeLightTool2.UnsubscribeFromUIManager();
            // The light selection tool is wound down through OnDeactivate2 directly rather than
            // through a full Deactivate.
            lightSelectTool.OnDeactivate2();
        }
    }
}
