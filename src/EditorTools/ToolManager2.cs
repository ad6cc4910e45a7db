/*
 * Owns one long-lived instance of each editor tool in readonly fields and hands the matching
 * instance out from GetTool for a Code value, so the same tool object, with whatever state it
 * holds, is reused each time that code is chosen. Switching happens through the ActiveTool setter,
 * which deactivates and resets the outgoing tool before activating the incoming one. Many codes
 * are gated by AreEditToolsAvailable and fall back to whatever Code.Empty resolves to, which in
 * turn depends on the current UI work mode. The manager also keeps the last ToolInputState for
 * tools to read, and has helpers that map ToolTypes values to mural and aperture types.
 */
namespace EditorTools
{
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.UI.Tools;
    using ToolTypes = Priteza.Framework.UI.Tools.ToolTypes;

    internal partial class ToolManager2 : System.IDisposable, IToolManager
    {
        /// <summary>
        /// Readonly and assigned once, so GetTool returns the same object for a given code every
        /// time; only Reset, called on replacement, clears a tool's per-use state.
        /// </summary>
        private readonly ApertureTools.TranslateTool translateTool;
        private readonly ApertureTools.RotateGeometryTool rotateGeometryTool;
        private readonly ApertureTools.RotatePartTool rotatePartTool;
        private readonly ApertureTools.TranslatePartTool translatePartTool;
        private readonly PlaceTools.TileDecorationTool tileDecorationTool;
        private readonly PlaceTools.TilingRegionTool tilingRegionTool;
        private readonly PlaceTools.TexturingRegionTool texturingRegionTool;
        private readonly PlaceTools.ShowWallTool showWallTool;
        private readonly PlaceTools.PlaceGroutTool placeGroutTool;
        private readonly PlaceTools.PlaceSanitaryTool placeSanitaryTool;
        private readonly ApertureTools.PlaceLightTool placeLightTool;
        private readonly ApertureTools.RotateObjectTool rotateObjectTool;
        private readonly PlaceTools.PlaceAccessorySetTool placeAccessorySetTool;
        private readonly PlaceTools.CutOutTool cutOutTool;
        private readonly ApertureTools.PlaceMuralTool placeMuralTool;
        private readonly PlaceTools.PlaceApertureTool placeApertureTool;
        private readonly ApertureTools.ApertureInsertTool apertureInsertTool;
        private readonly PlaceTools.PlaceCornerApertureTool placeCornerApertureTool;
        private readonly PlaceTools.PlaceGroupTool placeGroupTool;
        private readonly ApertureTools.GroupObjectPlacementTool groupObjectPlacementTool;
        private readonly PlaceTools.CeilingEditTool ceilingEditTool;
        private readonly ApertureTools.PlaceLightTool2 placeLightTool2;
        private readonly Selection.LightSelectTool lightSelectTool;
        private readonly PlaceTools.CeilingFacesEditTool ceilingFacesEditTool;
        private readonly ApertureTools.MoveStartingPointTool moveStartingPointTool;
        private readonly PlaceTools.CopyObjectTool copyObjectTool;
        private readonly FocusPointTool focusPointTool;
        private readonly PlaceTools.RoomSizeTool roomSizeTool;
        private readonly PlaceTools.RoomShapeTool roomShapeTool;
        private readonly PlaceTools.WallSizeTool wallSizeTool;
        private readonly PlaceTools.ZoomWindowTool zoomWindowTool;
        private readonly PlaceTools.RegionSelectTool regionSelectTool;
        private readonly PlaceTools.RegionTrimTool regionTrimTool;
        /// <summary>
        /// Replaced wholesale by SetLastInputState and exposed through PreviousTool; null until the
        /// first state is stored.
        /// </summary>
        private ToolInputState lastInputState;
        /// <summary>
        /// Change this only through ActiveTool so that Deactivate, Reset and Activate stay paired.
        /// </summary>
        private ToolBase activeTool;

        public System.Boolean LockTiltChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Event-handler signature; sender and args are ignored and the currently active tool is
        /// completed.
        /// </summary>
        private void OnToolCompleted(System.Object sender, System.EventArgs args)
        {
            CompleteActiveTool();
        }

        public App.RoomEditor.PickableView View
        {
            get;
            private set;
        }
        
        public Select3DTool SelectTool
        {
            get;
            private set;
        }

        public Selection.RegionWatcher SelectRegionTool
        {
            get;
            private set;
        }

        internal ToolBase ActiveTool
        {
            get { return activeTool; }
            // There is no equality check, so assigning the tool that is already active
            // deactivates, resets and re-activates it; assigning null only shuts down the current
            // tool and leaves no active tool.
            set
            {
                if (activeTool != null)
                {
                    // The outgoing tool is deactivated and then reset before the field changes, so
                    // its cleanup still runs while it is the active tool.
                    activeTool.Deactivate();
                    activeTool.Reset();
                }

                activeTool = value;

                if (activeTool != null)
                    activeTool.Activate();
            }
        }

        /// <summary>
        /// Returns the last stored ToolInputState, which ToolBase.InputState reads back.
        /// </summary>
        public ToolInputState PreviousTool
        {
            get { return lastInputState; }
        }

        /// <summary>
        /// Read by GetTool on each call; while false, every gated code resolves to the Code.Empty
        /// tool.
        /// </summary>
        public System.Boolean AreEditToolsAvailable
        {
            get;
            set;
        }

        public void SetLastInputState(ToolInputState state)
        {
            lastInputState = state;
        }

        #region Tool management
        /// <summary>
        /// Maps a code to a tool instance and may have side effects (static FromClipboard flags,
        /// ConnectorPlacer preparation) even if the caller never activates the result. Gated cases
        /// recurse once into Code.Empty, which never recurses further. For example, with
        /// AreEditToolsAvailable false, Code.UpperB becomes GetTool(Code.Empty), and in the Light
        /// work mode that returns lightSelectTool. Codes without a case return null.
        /// </summary>
        internal ToolBase GetTool(Code type)
        {
            switch (type)
            {
                case Code.Empty:
                    // The fallback tool depends on the work mode at call time: the room and
                    // wall-related modes listed below get SelectRegionTool, Light gets
                    // lightSelectTool, and every other mode gets SelectTool.
                    switch (Priteza.Framework.Get.UIManager.WorkMode)
                    {
                        case Priteza.Framework.UI.WorkModes.Room:
                        case Priteza.Framework.UI.WorkModes.WallAperture:
                        case Priteza.Framework.UI.WorkModes.WallSill:
                        case Priteza.Framework.UI.WorkModes.WallSubaperture:
                        case Priteza.Framework.UI.WorkModes.RoomCounterTop:
                            return this.SelectRegionTool;

                        case Priteza.Framework.UI.WorkModes.Light:
                            return lightSelectTool;

                        default:
                            return this.SelectTool;
                    }

                case Code.SelectRegionTool:
                    return this.SelectRegionTool;

                case Code.MeasureTool:
                    return rotateGeometryTool;

                case Code.AddWallTool:
                    return translateTool;

                case Code.EditOutlineTool:
                    return rotatePartTool;

                case Code.EditWindowDoorTool:
                    return translatePartTool;

                // Gate pattern used by most cases below: when edit tools are unavailable, the
                // caller gets the Code.Empty fallback instead of the requested tool.
                case Code.EditFurnitureTool:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return tileDecorationTool;

                case Code.AddFurnitureFromLibrary:
                    // FromClipboard is static, so it is shared by every TilingRegionTool instance;
                    // this case sets it to true and MakeFurnitureFromRegionTool sets it to false.
                    // TexturingRegionTool's flag is paired the same way between LowerA and
                    // CutWallByFurnitureTool.
                    PlaceTools.TilingRegionTool.FromClipboard = true;
                    return tilingRegionTool;

                case Code.LowerA:
                    PlaceTools.TexturingRegionTool.FromClipboard = true;
                    return texturingRegionTool;

                case Code.MakeFurnitureFromRegionTool:
                    // The flag is cleared before the EnabledStartTool check, so it is false even
                    // when SelectRegionTool is returned instead.
                    PlaceTools.TilingRegionTool.FromClipboard = false;
                    if (!Priteza.Framework.Get.TileSelector.EnabledStartTool)
                        return SelectRegionTool;
                    return tilingRegionTool;

                case Code.CutWallByFurnitureTool:
                    PlaceTools.TexturingRegionTool.FromClipboard = false;
                    return texturingRegionTool;

                case Code.LowerB:
                    return showWallTool;

                case Code.UpperA:
                    return placeGroutTool;

                case Code.UpperB:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeSanitaryTool;

                case Code.UpperD:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeAccessorySetTool;

                case Code.LowerC:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return cutOutTool;

                case Code.UpperC:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeApertureTool;

                case Code.LowerD:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeCornerApertureTool;

                case Code.UpperG:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeGroupTool;

                case Code.LowerE:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return apertureInsertTool;

                case Code.UpperE:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeLightTool;

                case Code.UpperL:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return rotateObjectTool;

                case Code.LowerF:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return placeMuralTool;

                case Code.LowerH:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return groupObjectPlacementTool;

                case Code.LowerG:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return ceilingEditTool;

                case Code.LowerI:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return ceilingFacesEditTool;

                case Code.UpperF:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    // The as-cast yields null both when there is no current light and when the
                    // light is not a RoomObjectLight; only a room-object light prepares
                    // ConnectorPlacer with its room object and gets the same tool as UpperE, and
                    // any other light gets placeLightTool2.
                    var light = Priteza.Framework.Get.CurLight as Priteza.Datamodel.Architect.Lights.RoomObjectLight;
                    if (light != null)
                    {
                        ConnectorPlacer.Prepare(light.RoomObject);
                        return placeLightTool;
                    }

                    return placeLightTool2;

                case Code.UpperH:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return moveStartingPointTool;

                // Like Code.Empty, SelectRegionTool, MeasureTool, AddWallTool, EditOutlineTool,
                // EditWindowDoorTool, the clipboard/region cases, LowerB, UpperA and LowerK, this
                // code is not gated by AreEditToolsAvailable.
                case Code.UpperI:
                    return focusPointTool;

                case Code.LowerJ:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return roomSizeTool;

                case Code.UpperJ:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return roomShapeTool;

                case Code.LowerK:
                    return copyObjectTool;

                case Code.UpperK:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return regionSelectTool;

                case Code.LowerL:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return regionTrimTool;

                case Code.LowerM:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return wallSizeTool;

                case Code.UpperM:
                    if (!AreEditToolsAvailable)
                        return GetTool(Code.Empty);

                    return zoomWindowTool;

                default:
                    // Callers must handle null; assigning it to ActiveTool leaves no tool active.
                    return null;
            }
        }

        /// <summary>
        /// True for exactly the seven raw values 41, 42, 43, 44, 45, 48 and 50, which are the same
        /// values GetMuralType maps explicitly.
        /// </summary>
        private System.Boolean IsApertureTool(ToolTypes type)
        {
            switch (type)
            {
                case (ToolTypes)41:
                case (ToolTypes)42:
                case (ToolTypes)43:
                case (ToolTypes)44:
                case (ToolTypes)45:
                case (ToolTypes)48:
                case (ToolTypes)50:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each accepted value maps to a fixed CreateMuralType: 41→0, 42→1, 43→2, 44→3, 45→7, 48→8,
        /// 50→9. Any other value, including those IsApertureTool rejects, also yields 1, so it
        /// cannot be told apart from 42 by the result.
        /// </summary>
        private CreateMuralType GetMuralType(ToolTypes type)
        {
            switch (type)
            {
                case (ToolTypes)42:
                    return (CreateMuralType)1;

                case (ToolTypes)44:
                    return (CreateMuralType)3;

                case (ToolTypes)41:
                    return (CreateMuralType)0;

                case (ToolTypes)48:
                    return (CreateMuralType)8;

                case (ToolTypes)43:
                    return (CreateMuralType)2;

                case (ToolTypes)45:
                    return (CreateMuralType)7;

                case (ToolTypes)50:
                    return (CreateMuralType)9;

                default:
                    return (CreateMuralType)1;
            }
        }

        /// <summary>
        /// Door, and both Window and 40, read the current user settings at each call, so a changed
        /// setting affects the next lookup. By contrast 39 and 34 return a fixed Window or Door,
        /// and everything else returns the raw value 6.
        /// </summary>
        private Priteza.Datamodel.Architect.Apertures.ApertureTypes GetApertureType(ToolTypes type)
        {
            switch (type)
            {
                case ToolTypes.Door:
                    return Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DoorType;
                case ToolTypes.Window:
                case (ToolTypes)40:
                    return Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.WindowType;
                case (ToolTypes)39:
                    return Priteza.Datamodel.Architect.Apertures.ApertureTypes.Window;
                case (ToolTypes)34:
                    return Priteza.Datamodel.Architect.Apertures.ApertureTypes.Door;
                default:
                    return (Priteza.Datamodel.Architect.Apertures.ApertureTypes)6;
            }
        }
        #endregion

        public void Close()
        {
        }

        /// <summary>
        /// Event-handler signature; sender and args are ignored and the active tool is accepted.
        /// </summary>
        private void OnToolAccepted(System.Object sender, System.EventArgs args)
        {
            AcceptActiveTool();
        }

        /// <summary>
        /// Requires View to be set; otherwise the assignment throws.
        /// </summary>
        private void ResetCursor()
        {
            View.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }
}
