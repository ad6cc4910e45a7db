/*
 * Runs the 3D view's right-click menu and the actions behind it. InitializeMenus adds extra items
 * around the designer-built ones, hooks the menu's Popup and Collapse events, and registers the
 * view with the change manager and the view registry; the Disposed handler undoes each of those
 * registrations. Every handler works from currentPick, which HighlightPick stores, and the private
 * lookup helpers turn its PickObject into a room object, mural, group, light, aperture, region or
 * surface. OnContextMenuPopup highlights the pick again and sets which items are enabled or shown
 * before the user chooses one, and many handlers finish through Update, which invalidates and
 * redraws at once. The nested HitTester exists only while AutoHideWalls is true and hides walls
 * between the camera and the current room each time the camera view changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using EditCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Rendering;
using Clipboard = Priteza.Framework.Clipboard.Clipboard;
using Region = Priteza.Datamodel.Regions.Region;

namespace App.RoomEditor
{
    public partial class PickableView
    {
        #region Menu items built by InitializeComponent (PickableView.Designer.cs)
        /// <summary>
        /// The menu that every added item is inserted into; InitializeMenus places its additions by
        /// finding designer items already in this menu, and it hooks this menu's Popup and Collapse
        /// events.
        /// </summary>
        private ContextMenu m_contextMenu3dProperties;
        private AdvancedMenuItem m_menuItemVisualizationEffects, m_menuItemSeparatorCopyPaste, m_menuItemCopy, m_menuItemPaste,
            m_menuItemDeleteRegionTiles, m_menuItemDelete, m_menuItemDeleteWallRegions, m_menuItemMergeRegions, m_separatorEditing,
            m_menuItemEditObject, m_menuItemMirrorObject, m_menuItemMirrorX, m_menuItemMirrorY, m_menuItemUnjoinSurfaces, m_menuItemFitToTileGrid,
            m_menuItemFitToTileGridNearestSides, m_menuItemFitObjectToTileGrid, m_menuItemFitToFloorTileGrid, m_menuItemFitToWallTileGrid,
            m_menuItemCreateContinuousImage, m_menuItemCreateContinuousImageHorizontally, m_menuItemCreateContinuousImageVertically,
            m_menuItemConvertRegionToTechnical, m_menuItemConvertRegionToElectrical, m_menuItemConvertRegionToPlumbing, m_separatorRegionFrontBack,
            m_menuItemBringRegionToFront, m_menuItemSendRegionToBack, m_menuItemSeparatorOnOff, m_menuItemOnOffLight, m_menuItemLightDropShadow,
            m_menuItemSeparatorGroup, m_menuItemGrouping, m_menuItemGroup, m_menuItemUngroup, m_menuItemSaveToLibrary, m_menuItemSaveToDB,
            m_menuItemDivideIntoParts, m_menuItemReleaseWater, m_menuItemConvertIntoMural, m_menuItemCreateLightInsideAperture,
            m_menuItemCreateFocusLightInsideAperture, m_menuItemCreateLedBackLightInsideAperture, m_menuItemCreateLedCenterLightInsideAperture,
            m_menuItemCreateLedFrontLightInsideAperture, m_menuItemSeparatorViewpoints, m_menuItemTopViewpoint, m_menuItemCenterViewpoint,
            m_menuItemLeftViewpoint, m_menuItemRightViewpoint, m_menuItemBackViewpoint, m_menuItemFrontViewpoint,
            m_menuItemSideViewWashbasinViewpoint, m_menuItemSideViewBathViewpoint, m_menuItemSideViewShowerViewpoint,
            m_menuItemSideViewToiletViewpoint, m_menuItemSideViewBidetViewpoint, m_menuItemOtherViewpoints, m_menuItemSeparator3DSettings,
            m_menuItem3DSettings, m_menuItemReflection, m_menuItemShadows, m_menuItemGI, m_menuItem3DSettingsSeparator1, m_menuItem3DTiles,
            m_menuItemBumpedBorders, m_menuItem3DSettingsSeparator2, m_menuItemHighlightSelection, m_menuItemIsCurtainsEnabled, m_menuItemFullScreen,
            m_menuItemSeparatorHideObject, m_menuItemShowIn2D, m_menuItemChangeOverlapType, m_menuItemFlyAroundRoom, m_menuItemAnimate,
            m_menuItemAnimateOpenCloseAllObjects, m_menuItemHideObject, m_menuItemDisableAutohideObject, m_menuItemShowHiddenObjectsList,
            m_menuItemShowHiddenObjects, m_menuItemSwitchOffObjectLight, m_menuItemSwitchOnObjectLight, m_menuItemSeparatorShowInBrowser,
            m_menuItemExchangeObjectFromBrowser, m_menuItemShowObjectInDatabase, m_menuItemShowVariationsOfObject, m_menuItemShowVariations,
            m_menuSaveTileToDatabase, m_menuItemShowTileParquetInBrowser, m_menuItemSelectTile, m_menuItemReplaceTile, m_menuItemSelectModule,
            m_menuItemSelectWallboard, m_menuItemSeparatorBasket, m_menuItemAddToBasket, m_menuItemAddAllToBasket, m_menuItemAddAllTilesToBasket,
            m_menuItemSeparatorProperties, m_menuItemShowerDrainSystemProperties, m_menuItemTileRegionProperties, m_menuItemTexturedRegionProperties,
            m_menuItemProperties;
        #endregion

        #region Items only PickableView.cs names (added by InitializeMenus)
        /// <summary>
        /// Built by NewItem in InitializeMenus and null until it runs; OnSelectGroupClick tells its
        /// two senders apart by comparing against menuItemEditGroup, so that comparison depends on
        /// InitializeMenus having run.
        /// </summary>
        private AdvancedMenuItem separatorFaces, menuItemFaces, separatorObject, menuItemObjectInfo, menuItemObjectSettings, separatorTile,
            menuItemSelectGroup, menuItemEditGroup, menuItem3DObject, menuItemAddAvatar, menuItemConnect, menuItemHole, menuItemCornerConnector,
            menuItemShowerDrain, separatorGeometry, menuItemRotateGeometry, menuItemShowBoundingBox, menuItemAdditional, menuItemCurrentRoom,
            menuItemRoomObjects, menuItemFloorConstructor, menuItemViewerExtra;
        #endregion

        private readonly List<MenuItem> mainViewpointMenuItems = new List<MenuItem>();
        private List<Viewpoint> pendingCheckedViewpoints = new List<Viewpoint>();
        /// <summary>
        /// Left null here and created on first use through the pickHighlighter property, because
        /// its constructor takes this view.
        /// </summary>
        private PickHighlighter m_pickHighlighter;
        /// <summary>
        /// Non-null exactly while AutoHideWalls is true; the property's getter reads its value from
        /// whether this field is set.
        /// </summary>
        private HitTester m_hitTester;
        /// <summary>
        /// Added to ChangeManager in InitializeMenus and removed again in the Disposed handler, so
        /// the view stops getting document updates once it is disposed.
        /// </summary>
        private DocumentViewUpdator m_documentViewUpdator;
        /// <summary>
        /// Non-null while the bounding box overlay is on; OnContextMenuPopup sets the Show bounding
        /// box check mark from it, and OnShowBoundingBoxClick toggles on it.
        /// </summary>
        private CustomGuiElement m_boundingBoxElement;
        /// <summary>
        /// The element whose box RefreshBoundingBox draws, kept apart from currentPick so that
        /// later picks do not move a box that is already shown.
        /// </summary>
        private RoomElement m_boundingBoxOwner;

        /// <summary>
        /// Set by HighlightPick and cleared after a delete; every handler finds its target from
        /// this pick, so the pick must be stored before the menu pops up.
        /// </summary>
        private PickInfo currentPick;

        public bool ViewerMode { get; set; }

        private PickHighlighter pickHighlighter
        {
            // Creates the highlighter on the first read and returns that same instance afterwards.
            get { return m_pickHighlighter ?? (m_pickHighlighter = new PickHighlighter(this)); }
        }

        public bool AutoHideWalls
        {
            get { return m_hitTester != null; }
            set
            {
                // Returning when the value is unchanged keeps a working HitTester from being
                // replaced and its hidden walls from being shown and hidden again for nothing.
                if (value == AutoHideWalls)
                    return;
                // The old tester detaches first, and that reshows the walls it had hidden, before
                // a new tester attaches and works out its own set; switching off leaves the field
                // null, so the getter returns false.
                m_hitTester?.Detach();
                m_hitTester = value ? new HitTester(this) : null;
                m_hitTester?.Attach();
            }
        }

        public void HighlightPick(PickInfo pick)
        {
            // The pick is kept even when selection highlighting is off in the user settings,
            // because the menu handlers still read it.
            currentPick = pick;
            // Clearing first means that a null pick, or highlighting switched off, only removes
            // the old highlight.
            pickHighlighter.ClearHighlight();
            if (pick != null && Get.PritezaSettings.CurrentUserSettings.HighlightSelection)
                pickHighlighter.HighlightPicked();
        }

        /// <summary>
        /// Must run after InitializeComponent, because InsertBefore finds the designer items by
        /// reference inside m_contextMenu3dProperties and places the new items relative to them.
        /// </summary>
        private void InitializeMenus()
        {
            separatorFaces = NewItem("separatorFaces", "-");
            menuItemFaces = NewItem("menuItemFaces", "Nearest faces", FitNearestJointsClick);
            separatorTile = NewItem("separatorTile", "-");
            menuItemSelectGroup = NewItem("menuItemSelectGroup", "Select group", OnSelectGroupClick);
            menuItemEditGroup = NewItem("menuItemEditGroup", "Edit group", OnSelectGroupClick);
            separatorObject = NewItem("separatorObject", "-");
            menuItemObjectInfo = NewItem("menuItemObjectInfo", "Object info", OnObjectInfoClick);
            menuItemObjectSettings = NewItem("menuItemObjectSettings", "Object settings", OnObjectSettingsClick);
            menuItem3DObject = NewItem("menuItem3DObject", "Export 3D object to DXF...", OnExport3DObjectClick);
            menuItemAddAvatar = NewItem("menuItemAddAvatar", "Add avatar", OnAddAvatarClick);
            menuItemConnect = NewItem("menuItemConnect", "Connect", OnConnectClick);
            menuItemHole = NewItem("menuItemHole", "Cut out of walls and ceiling", OnHoleClick);
            menuItemCornerConnector = NewItem("menuItemCornerConnector", "Place corner window", OnCornerConnectorClick);
            menuItemShowerDrain = NewItem("menuItemShowerDrain", "Move shower drain", OnShowerDrainClick);
            separatorGeometry = NewItem("separatorGeometry", "-");
            menuItemRotateGeometry = NewItem("menuItemRotateGeometry", "Open / close", OnRotateGeometryClick);
            menuItemShowBoundingBox = NewItem("menuItemShowBoundingBox", "Show bounding box", OnShowBoundingBoxClick);
            menuItemCurrentRoom = NewItem("menuItemCurrentRoom", "Center on current room", OnCurrentRoomClick);
            menuItemRoomObjects = NewItem("menuItemRoomObjects", "Select all room objects", OnRoomObjectsClick);
            menuItemFloorConstructor = NewItem("menuItemFloorConstructor", "Floor constructor", OnFloorConstructorClick);
            // This entry has no handler method of its own; it runs the export operation by its
            // signature string through the operation manager.
            menuItemViewerExtra = NewItem("menuItemViewerExtra", "Export viewer file...", (sender, e) => Get.OperationManager.Execute("void ExportViewerFile()"));
            menuItemAdditional = NewItem("menuItemAdditional", "Additional");
            // The four room-level entries go into a submenu, so only menuItemAdditional itself is
            // inserted into the context menu.
            menuItemAdditional.MenuItems.AddRange(new MenuItem[] { menuItemCurrentRoom, menuItemRoomObjects, menuItemFloorConstructor, menuItemViewerExtra });
            InsertBefore(m_menuItemFitToTileGrid, separatorFaces, menuItemFaces);
            InsertBefore(m_menuItemSaveToLibrary, menuItemSelectGroup, menuItemEditGroup);
            InsertBefore(m_menuItemSeparatorViewpoints, menuItem3DObject, menuItemAddAvatar, menuItemConnect, menuItemHole, menuItemCornerConnector, menuItemShowerDrain,
                separatorGeometry, menuItemRotateGeometry, menuItemShowBoundingBox);
            InsertBefore(m_menuItemSeparatorShowInBrowser, separatorObject, menuItemObjectInfo, menuItemObjectSettings);
            InsertBefore(m_menuItemSelectTile, separatorTile);
            InsertBefore(m_menuItemSeparatorProperties, menuItemAdditional);
            // Popup refreshes the item states for the current pick; Collapse drops the highlight
            // whether or not an item was chosen.
            m_contextMenu3dProperties.Popup += OnContextMenuPopup;
            m_contextMenu3dProperties.Collapse += (sender, e) => pickHighlighter.ClearHighlight();

            // The registrations here are undone one by one in the Disposed handler below; a new
            // registration added here needs its counterpart there, or a disposed view keeps
            // getting callbacks.
            m_documentViewUpdator = new DocumentViewUpdator(this);
            ChangeManager.AddViewUpdator(m_documentViewUpdator);
            PickableViewRegistry.Add(this);
            Get.UIManager.FullscreenViewChanged += OnFullscreenViewChanged;
            Disposed += (sender, e) =>
            {
                // Turning auto-hide off detaches the HitTester, and Detach shows again every wall
                // it had hidden.
                AutoHideWalls = false;
                ChangeManager.RemoveViewUpdator(m_documentViewUpdator);
                PickableViewRegistry.Remove(this);
                Get.UIManager.FullscreenViewChanged -= OnFullscreenViewChanged;
            };
        }

        /// <summary>
        /// Items made without a click handler act as separators (text "-") or as submenu parents
        /// such as Additional; each item gets "View3D" as its AccessibleDescription.
        /// </summary>
        private static AdvancedMenuItem NewItem(string name, string text, EventHandler click = null)
        {
            var item = click == null ? new AdvancedMenuItem(text) : new AdvancedMenuItem(text, click);
            item.Name = name;
            item.AccessibleDescription = "View3D";
            return item;
        }

        private void InsertBefore(MenuItem anchor, params MenuItem[] items)
        {
            // Each item is added at the anchor's old index and the index then moves up, so the
            // items keep their order and the anchor ends up after them: with the anchor at 5 and
            // items A and B, A goes to 5, B to 6 and the anchor moves to 7.
            int index = m_contextMenu3dProperties.MenuItems.IndexOf(anchor);
            foreach (MenuItem item in items)
                m_contextMenu3dProperties.MenuItems.Add(index++, item);
        }

        #region The picked element
        private object PickObject
        {
            // Null when there is no current pick, and every lookup below then falls through to
            // null.
            get { return currentPick?.PickObject; }
        }

        private RoomObject getSelectedElement()
        {
            // Falls back to the parent of a TransformableGeometry part when SceneLookup finds no
            // room object for the pick; returns null when neither gives a RoomObject.
            return SceneLookup.GetRoomObjectOf(PickObject) ?? ((PickObject as TransformableGeometry)?.Parent as RoomObject);
        }

        private RoomObject getSelectedRoomObject()
        {
            RoomObject roomObject = getSelectedElement();
            // Only room objects that carry a SanitaryObject count; the basket handler relies on
            // this null to fall back to a picked tile.
            return roomObject?.SanitaryObject != null ? roomObject : null;
        }

        private Mural getSelectedMural()
        {
            object pick = PickObject;
            // Tried in this order, and the first non-null result wins: the pick itself, a mural
            // found at the pick point, the construction of the picked region's or tile region's
            // surface when that is a mural, and a lookup by the pick. The point lookup is skipped
            // when there is no current pick.
            return pick as Mural
                ?? (currentPick != null ? SceneLookup.FindMuralAt(pick, currentPick.Point) : null)
                ?? ((pick as Region)?.Surface ?? (pick as TileRegion)?.Surface)?.Construction as Mural
                ?? SceneLookup.GetMuralOf(pick);
        }

        private RoomElement getSelectedPlacedItem()
        {
            // A room object takes precedence over a mural.
            return (RoomElement)getSelectedElement() ?? getSelectedMural();
        }

        private Mural GetPickedMural()
        {
            return getSelectedMural();
        }

        private RoomElement GetPickedElement()
        {
            // The order decides what a pick on a nested item means: a room object comes first,
            // then a group, a light, an aperture and last a mural. Handlers that use this instead
            // of getSelectedElement can therefore also act on lights and apertures.
            return (RoomElement)getSelectedElement() ?? PickObject as GroupObject ?? PickObject as Light
                ?? (RoomElement)SceneLookup.GetApertureOf(PickObject) ?? getSelectedMural();
        }

        private Region GetPickedRegion()
        {
            // Null when the pick lies on no region.
            return SceneLookup.GetRegionOf(PickObject);
        }

        private Surface GetPickedSurface()
        {
            // A picked TileRegion's own surface is preferred; otherwise the surface of the region
            // found for the pick, or null.
            return (PickObject as TileRegion)?.Surface ?? GetPickedRegion()?.Surface;
        }

        private bool IsFloorConstructorAvailable()
        {
            // Needs a current room, a work mode that is not already the floor constructor, and
            // editing being allowed.
            return Get.CurRoom != null && Get.UIManager.WorkMode != WorkModes.FloorConstructor && ClickCommand.IsEditingAllowed();
        }
        #endregion

        #region Helpers of the handlers
        /// <summary>
        /// A null changed object widens the invalidation to the whole document. PerformUpdate runs
        /// at once, so views show the change before the handler returns, and handlers that touch
        /// several objects call this once for each.
        /// </summary>
        private static void Update(object changed, ChangeAspect aspect)
        {
            ChangeManager.Invalidate(changed ?? Get.Document, aspect);
            ChangeManager.PerformUpdate();
        }


        private static void SelectElement(RoomElement element)
        {
            // The group branch needs a room, taken from the element or else the current room. Each
            // kind is selected through its own command or collection, an aperture is made current
            // only when there is a current level, and a null element does nothing.
            Room room = element?.Room ?? Get.CurRoom;
            if (element is RoomObject roomObject)
                new RoomObjectSelectCommand(roomObject, false).Invoke();
            else if (element is Mural mural)
                new MuralSelectCommand(mural, false).Invoke();
            else if (element is Light light)
                LightCommands.SelectLight(light, false);
            else if (element is Aperture aperture && Get.CurLevel != null)
                Get.CurLevel.Apertures.Current = aperture;
            else if (element is GroupObject group && room != null)
            {
                // Clearing before adding leaves this group as the only selected group; the Gui
                // update then redraws the selection.
                room.GroupObjects.Selected.Clear();
                room.GroupObjects.Selected.Add(group);
                room.GroupObjects.Current = group;
                Update(group, ChangeAspect.Gui);
            }
        }

        private static void SetUserSetting(Action change)
        {
            // The wait cursor stays up through both the setting change and the graphical redraw of
            // the whole document that follows it.
            using (new WaitCursor())
            {
                change();
                Update(Get.Document, ChangeAspect.Graphical);
            }
        }

        private static string AskFileName(string filter, string folder, string name)
        {
            // Creating the folder first lets the dialog open in it even the first time;
            // CreateDirectory does nothing when the folder already exists. A null result means the
            // user cancelled, and callers stop on it.
            Directory.CreateDirectory(folder);
            using (var dialog = new SaveFileDialog { Filter = filter, InitialDirectory = folder, FileName = name })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }
        #endregion

        #region View menu and 3D settings
        /// <summary>
        /// Check marks copy the state held by the user settings, the UI manager and the 3D toolbar
        /// buttons; items that need a room are disabled when there is no current room.
        /// </summary>
        private void UpdateViewMenuItems()
        {
            bool hasRoom = Get.CurRoom != null;
            m_menuItemOtherViewpoints.Enabled = hasRoom;
            m_menuItemIsCurtainsEnabled.Checked = Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains;
            m_menuItemFullScreen.Checked = Get.UIManager.FullscreenView;
            m_menuItemFlyAroundRoom.Checked = Get.UIManager.StandardToolBar3D.IsFlyAroundRoomButtonChecked;
            m_menuItemAnimate.Checked = Get.UIManager.StandardToolBar3D.IsAnimateButtonChecked;
            m_menuItemFlyAroundRoom.Enabled = m_menuItemAnimate.Enabled = m_menuItemAnimateOpenCloseAllObjects.Enabled = hasRoom;
        }

        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            // Highlights the stored pick again, since Collapse of an earlier menu cleared it; in
            // consultation mode the item states are left as they are.
            HighlightPick(currentPick);
            if (Get.UIManager.ConsultationMode)
                return;
            bool editing = ClickCommand.IsEditingAllowed();
            RoomElement element = GetPickedElement();
            Region region = GetPickedRegion();
            // An element can be copied unless it is a light; with no element, a pick on a tiled
            // region or a textured region can be copied. For example, a picked Light disables
            // Copy, while a picked tile surface enables it when editing is allowed.
            m_menuItemCopy.Enabled = editing && (element != null && !(element is Light) || element == null && (SceneLookup.GetTiledRegionOf(PickObject) != null || region is TexturedRegion));
            m_menuItemPaste.Enabled = editing && !Clipboard.IsEmpty;
            // Front and back ordering only applies to sub-regions, so these three items show only
            // for a picked region that has a parent region.
            m_separatorRegionFrontBack.Visible = m_menuItemBringRegionToFront.Visible = m_menuItemSendRegionToBack.Visible = editing && region?.ParentRegion != null;
            m_menuItemUngroup.Enabled = GetPickedGroup() != null;
            // Counts the selected elements that belong to no group, plus one for the picked
            // element when it is also in no group; grouping needs at least two. For example, one
            // free selected object plus a different, free picked object gives 1 + 1 = 2, which
            // enables Group.
            m_menuItemGroup.Enabled = editing && Get.CurRoom != null && Get.CurRoom.GetSelectedElements().Count(el => el.Group == null) + (element?.Group == null && element != null ? 1 : 0) >= 2;
            m_menuItemExchangeObjectFromBrowser.Visible = m_menuItemShowVariationsOfObject.Visible;
            // Show variations stays visible only when it already was and the pick is a tile region
            // whose tile belongs to a series.
            m_menuItemShowVariations.Visible = m_menuItemShowVariations.Visible && ((PickObject as TileRegion)?.Tile?.Series != null);
            // Select wallboard and Select module show according to whether the picked surface's
            // construction is a wall or a mural.
            m_menuItemSelectWallboard.Visible = GetPickedSurface()?.Construction is Wall;
            m_menuItemSelectModule.Visible = GetPickedSurface()?.Construction is Mural;
            menuItemShowBoundingBox.Checked = m_boundingBoxElement != null;
            m_menuItemSaveToDB.Visible = m_menuItemSaveToDB.Visible && getSelectedPlacedItem() != null;
        }

        private void OnStandardViewpointClick(object sender, EventArgs e)
        {
            // Maps the clicked item to a new viewpoint of the matching kind; any other sender
            // gives null, and the click is then ignored.
            Viewpoint viewpoint = sender == m_menuItemTopViewpoint ? new TopViewpoint() : sender == m_menuItemCenterViewpoint ? new CenterViewpoint()
                : sender == m_menuItemLeftViewpoint ? new LeftViewpoint() : sender == m_menuItemRightViewpoint ? new RightViewpoint()
                : sender == m_menuItemBackViewpoint ? new BackViewpoint() : sender == m_menuItemFrontViewpoint ? new FrontViewpoint()
                : sender == m_menuItemSideViewWashbasinViewpoint ? new SideViewOfWashBasin()
                : sender == m_menuItemSideViewBathViewpoint ? new SideViewOfBathViewpoint()
                : sender == m_menuItemSideViewShowerViewpoint ? new SideViewOfShowerViewpoint()
                : sender == m_menuItemSideViewToiletViewpoint ? new SideViewOfToiletViewpoint()
                : sender == m_menuItemSideViewBidetViewpoint ? (Viewpoint)new SideViewOfBidetViewpoint() : null;
            if (viewpoint == null)
                return;
            // A viewpoint of the same type already in the document is preferred over the new
            // instance, so the document's own viewpoint is the one activated.
            Viewpoint own = Get.Document?.Viewpoints.FirstOrDefault(v => v.GetType() == viewpoint.GetType());
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(own ?? viewpoint, Get.CurRoom);
            // Invalidating the camera with the Graphical aspect redraws the view from the newly
            // activated viewpoint.
            Update(Get.Camera, ChangeAspect.Graphical);
        }

        private void OnViewpointClick(object sender, EventArgs e)
        {
            // Used for viewpoints listed one by one; each item carries its Viewpoint in Tag, and
            // an item without one passes null to ActivateViewpoint.
            Viewpoint viewpoint = (sender as MenuItem)?.Tag as Viewpoint;
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, Get.CurRoom);
            Update(Get.Camera, ChangeAspect.Graphical);
        }

        private void OnVisualizationEffectsClick(object sender, EventArgs e)
        {
            // Each of these toggles writes the opposite of the item's check mark at click time,
            // then redraws the document through SetUserSetting.
            SetUserSetting(() => Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects = !m_menuItemVisualizationEffects.Checked);
        }

        private void OnReflectionClick(object sender, EventArgs e)
        {
            SetUserSetting(() => Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled = !m_menuItemReflection.Checked);
        }

        private void OnShadowsClick(object sender, EventArgs e)
        {
            SetUserSetting(() => Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled = !m_menuItemShadows.Checked);
        }

        private void OnGlobalIlluminationClick(object sender, EventArgs e)
        {
            SetUserSetting(() => Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled = !m_menuItemGI.Checked);
        }

        private void OnCurtainsClick(object sender, EventArgs e)
        {
            // Unlike the rendering toggles above, this setting is written without a wait cursor or
            // a redraw from here.
            Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains = !m_menuItemIsCurtainsEnabled.Checked;
        }

        private void OnFullScreenClick(object sender, EventArgs e)
        {
            // Only the flag in the UI manager changes here; the window itself is reshaped in
            // OnFullscreenViewChanged, which each registered view receives.
            Get.UIManager.FullscreenView = !Get.UIManager.FullscreenView;
        }

        private void OnFullscreenViewChanged(object sender, EventArgs e)
        {
            Form form = ParentForm;
            // Every view subscribes to this event, but only the registry's main view inside the
            // main form reshapes the window, so the form is not changed once for each view.
            if (form == null || form.Name != "MainPritezaForm" || PickableViewRegistry.Main != this)
                return;
            bool full = Get.UIManager.FullscreenView;
            // Fullscreen means borderless and maximized; leaving it restores a sizable, normal
            // window.
            form.FormBorderStyle = full ? FormBorderStyle.None : FormBorderStyle.Sizable;
            form.WindowState = full ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        private void OnFlyAroundRoomClick(object sender, EventArgs e)
        {
            // Fly-around and the all-objects animation are started through the operation manager,
            // while Animate toggles the viewpoint tour on the advanced panel.
            Get.OperationManager.Execute(StandardToolBar3D.FlyAroundRoomOperation);
        }

        private void OnAnimateClick(object sender, EventArgs e)
        {
            View3DResources.AdvancedPanel.ToggleViewpointTour();
        }

        private void OnAnimateAllObjectsClick(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void AnimateAllElements()");
        }

        private void OnShowIn2DClick(object sender, EventArgs e)
        {
            // Nothing happens without a picked element or a thumbnail maker; the element is
            // selected before the floor thumbnail is made.
            RoomElement element = GetPickedElement();
            var maker = Get.DocumentManager.ParallelProjectionThumbnailMaker3D;
            if (element == null || maker == null)
                return;
            SelectElement(element);
            // The matrix scales both axes by 0.15, so a plan extent of 4000 comes out as 600; the
            // matrix is disposed once the thumbnail is made.
            using (var scale = new System.Drawing.Drawing2D.Matrix(0.15f, 0, 0, 0.15f, 0, 0))
            {
                var plan = maker.GetFloorThumbnail(scale, null, true);
                if (plan?.Item1 == null)
                    return;
                // A modeless window sized to the image and owned by the parent form; nothing is
                // shown when the maker returns no image.
                var form = new Form { Text = "2D: " + element.Name, ClientSize = plan.Item1.Size, StartPosition = FormStartPosition.CenterParent };
                form.Controls.Add(new PictureBox { Image = plan.Item1, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
                form.Show(ParentForm);
            }
        }
        #endregion

        #region Element actions
        /// <summary>
        /// Grouped elements are copied as their outermost group, except apertures, which are copied
        /// alone; with no element, a tiled region is copied as its tiling schema and a textured
        /// region as its material. The order of these tests follows the Copy rule in
        /// OnContextMenuPopup.
        /// </summary>
        private void OnCopyClick(object sender, EventArgs e)
        {
            RoomElement element = GetPickedElement();
            TiledRegion tiled = SceneLookup.GetTiledRegionOf(PickObject);
            var textured = GetPickedRegion() as TexturedRegion;
            if (element != null)
                Clipboard.SetData(element.Group != null && !(element is Aperture) ? element.GetRootParentGroup() : element);
            else if (tiled != null)
                Clipboard.SetData(new PlaceTools.ClipboardPayload(tiled.TilingSchema));
            else if (textured?.Material != null)
                Clipboard.SetData(new Priteza.Framework.Clipboard.ClipboardTexture(new RegionMaterial(textured.Material), null));
        }

        private void OnPasteClick(object sender, EventArgs e)
        {
            // The type of the clipboard's object chooses the paste tool, and the paste itself
            // happens when that tool is used. For example, a copied Aperture selects PasteWindow,
            // and any type none of the tests match falls through to PasteSanitary.
            Type type = Clipboard.GetObjectType();
            if (type == null)
                return;
            Get.UIManager.SetCurrentToolType(typeof(Aperture).IsAssignableFrom(type) ? ToolTypes.PasteWindow
                : typeof(GroupObject).IsAssignableFrom(type) ? ToolTypes.PasteGroup : type == typeof(PlaceTools.ClipboardPayload) ? ToolTypes.PasteTilingSchema
                : type == typeof(Priteza.Framework.Clipboard.ClipboardTexture) ? ToolTypes.PasteTexture : ToolTypes.PasteSanitary);
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            RoomElement element = GetPickedElement();
            Room room = element?.Room ?? Get.CurRoom;
            // A light is removed only when LightCommands reports it as activated; otherwise it
            // stays, but the highlight is still cleared below.
            if (element is Light light)
            {
                if (LightCommands.IsActivated(light, false))
                    Get.Document.Lights.Remove(light);
            }
            else if (element is Aperture aperture)
            {
                // Apertures are deleted through WorkModeRule once made current; this branch
                // returns early, so the highlight reset and update below are skipped.
                Get.CurLevel.Apertures.Current = aperture;
                new WorkModeRule().Execute(sender, e);
                return;
            }
            else if (element != null && room != null)
            {
                // The element first leaves its root group. For a group, every child in all its
                // subgroups and the group itself are then removed from the room's objects and
                // murals, together with their object lights; each removal call gets null for
                // members of the other kinds.
                element.GetRootParentGroup()?.Remove(element);
                foreach (RoomElement member in ((element as GroupObject)?.GetAllSubgroupsChildren() ?? new List<RoomElement>()).Append(element))
                {
                    Get.Document.Lights.Remove(RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, member as RoomObject));
                    room.RoomObjects.Remove(member as RoomObject);
                    room.Murals.Remove(member as Mural);
                }
                room.GroupObjects.Remove(element as GroupObject);
            }
            else if (GetPickedRegion() != null && Get.CurRoom != null)
            {
                // Regions are deleted through the delete rules with the region made current; in
                // RegionConstructor mode DeleteRuleAlt is used instead of DeleteRule.
                Get.CurRoom.CurrentRegion = GetPickedRegion();
                IClickCommand rule = Get.UIManager.WorkMode == WorkModes.RegionConstructor ? new DeleteRuleAlt() : new DeleteRule();
                rule.Execute(sender, e);
                return;
            }
            else
            {
                return;
            }
            // The pick is dropped because it points at an element no longer in the model;
            // otherwise the next menu would still act on it.
            pickHighlighter.ClearHighlight();
            currentPick = null;
            // Falls back to the current level when room is null, which can only happen in the
            // light branch, since the element branch needs a room.
            Update(room ?? (object)Get.CurLevel, ChangeAspect.Structure);
        }

        private void OnEditObjectClick(object sender, EventArgs e)
        {
            RoomElement element = GetPickedElement();
            if (element == null)
                return;
            // A grouped element other than an aperture is selected as its outermost group and
            // moved with MoveGroup; an aperture is always selected and moved alone, grouped or
            // not.
            SelectElement(element.Group != null && !(element is Aperture) ? element.GetRootParentGroup() : element);
            Get.UIManager.SetCurrentToolType(element is Aperture ? ToolTypes.MoveAperture : element.Group != null ? ToolTypes.MoveGroup
                : element is Mural ? ToolTypes.MoveMural : element is Light ? ToolTypes.MoveLight : ToolTypes.MoveRoomObject);
        }

        /// <summary>
        /// Applies a single Flip step about the given axis; Mirror X passes (1, 0, 0) and Mirror Y
        /// (0, 1, 0). Nothing happens without a picked room object or when editing is not allowed.
        /// </summary>
        private void Mirror(Vector3D axis)
        {
            RoomObject roomObject = getSelectedElement();
            if (roomObject == null || !ClickCommand.IsEditingAllowed())
                return;
            roomObject.SetRotateFlip(new List<RotateFlipStep> { new RotateFlipStep(RotateFlipStepType.Flip, axis, 0) });
            Update(roomObject, ChangeAspect.Geometry);
        }

        private void OnMirrorXClick(object sender, EventArgs e)
        {
            Mirror(new Vector3D(1, 0, 0));
        }

        private void OnMirrorYClick(object sender, EventArgs e)
        {
            Mirror(new Vector3D(0, 1, 0));
        }

        /// <summary>
        /// A picked element that is not yet selected is added to the mural selection or to the
        /// room-object selection first, so it is part of the selection when GroupRule runs.
        /// </summary>
        private void OnGroupClick(object sender, EventArgs e)
        {
            RoomElement element = GetPickedElement();
            Room room = Get.CurRoom;
            if (element != null && room != null && !room.GetSelectedElements().Contains(element))
            {
                (element is Mural ? (System.Collections.IList)room.Murals.Selected : room.RoomObjects.Selected).Add(element);
            }
            new GroupRule().Execute(sender, e);
        }

        private GroupObject GetPickedGroup()
        {
            // Prefers the group SceneLookup finds for the pick, then the direct group of the
            // placed item.
            return SceneLookup.FindGroupOfObject(PickObject) ?? getSelectedPlacedItem()?.Group;
        }

        private void Ungroup(bool allLevels)
        {
            GroupObject group = GetPickedGroup();
            Room room = group?.Room ?? Get.CurRoom;
            // Shower drain groups are never dissolved here, and nothing happens without a room or
            // while editing is not allowed.
            if (group == null || group is ShowerDrainGroup || room == null || !ClickCommand.IsEditingAllowed())
                return;
            // With allLevels the walk climbs to the outermost group, so Divide into parts
            // dissolves a whole top-level group, and group.Group is null after the loop.
            while (group.Group != null && allLevels)
                group = group.Group;
            // each member stands where it stood, on a connector of its own (on the outer group's when it joins it)
            Matrix4D toHolder = group.Group?.GlobalMatrix.Inverse ?? new Matrix4D();
            // With allLevels the loop covers all nested children and removes each subgroup from
            // the room's group list; without it only the direct children are handled, and they
            // join the outer group when there is one. The connector's parent is the outer group,
            // or null at top level.
            foreach (RoomElement child in allLevels ? group.GetAllSubgroupsChildren() : group.Children.ToList())
            {
                child.Connector = ConnectorPlacer.CreateFreeConnector(child.GlobalMatrix * toHolder);
                child.Connector.Parent = group.Group;
                child.Group?.Remove(child);
                if (child is GroupObject subgroup && allLevels)
                    room.GroupObjects.Remove(subgroup);
                else if (!allLevels && group.Group != null)
                    group.Group.Add(child);
            }
            // Last, the dissolved group leaves its outer group and the room's group list, and the
            // room is updated once for the whole change.
            group.Group?.Remove(group);
            room.GroupObjects.Remove(group);
            Update(room, ChangeAspect.Structure);
        }

        private void OnUngroupClick(object sender, EventArgs e)
        {
            Ungroup(false);
        }

        /// <summary>
        /// Ungroup removes one level of grouping, while Divide into parts removes every level down
        /// to single elements.
        /// </summary>
        private void OnDivideIntoPartsClick(object sender, EventArgs e)
        {
            Ungroup(true);
        }

        private void OnSaveToLibraryClick(object sender, EventArgs e)
        {
            // A grouped item is saved as its outermost group; the file name defaults to the
            // element's name inside the Library folder under the data path, which AskFileName
            // creates when needed.
            RoomElement element = getSelectedPlacedItem();
            element = element?.GetRootParentGroup() ?? element;
            string file = element == null ? null : AskFileName("Library element (*.element)|*.element", Path.Combine(Get.PritezaSettings.PritezaDataPath, "Library"), element.Name);
            if (file == null)
                return;
            // A deep clone is serialized, so the element placed in the room is not the object
            // being written.
            using (FileStream stream = File.Create(file))
                new BinaryFormatter().Serialize(stream, element.DeepClone());
        }

        private void OnReleaseWaterClick(object sender, EventArgs e)
        {
            // Runs the element animation operation for the picked room object; nothing happens
            // when there is none.
            RoomObject roomObject = getSelectedElement();
            if (roomObject != null)
                Get.OperationManager.Execute("void AnimateElement(RoomElement roomElement)", roomObject);
        }

        private void OnConvertIntoMuralClick(object sender, EventArgs e)
        {
            // A tiled region is preferred over the general region lookup; only a sub-region of a
            // wall face qualifies, since the region is removed from its parent at the end.
            Region region = (Region)SceneLookup.GetTiledRegionOf(PickObject) ?? GetPickedRegion();
            WallFace face = region?.Surface?.Face as WallFace;
            Room room = face?.Room ?? Get.CurRoom;
            if (face == null || region.ParentRegion == null || room == null)
                return;
            // The mural takes the region's 2D bounds, with the middle constructor value fixed at
            // 20 and the 2D X and Y placed on the 3D X and Z axes. For example, a 600 by 1200
            // region at (100, 300) becomes a 600 x 20 x 1200 mural at (100, 0, 300), attached to
            // the face.
            Rectangle2D bounds = region.Area.GetBounds();
            var mural = new StandardMural(bounds.Width, 20, bounds.Height) { Connector = new SideFaceConnector(face) };
            mural.Location = new Point3D(bounds.X, 0, bounds.Y);
            room.AddElement(mural);
            // The region's look carries over: a cloned tiling schema for a tiled region, otherwise
            // the material of a visible region that has one.
            if (region is TiledRegion tiled)
                mural.SetUsedMaterial(tiled.TilingSchema.Clone());
            else if (region is VisibleRegion visible && visible.Material != null)
                mural.SetUsedMaterial(new RegionMaterial(visible.Material));
            // The region is removed only after its area and material were read; two updates
            // follow, one for the room's new element and one for the wall construction that lost
            // the region.
            region.ParentRegion.RemoveRegion(region);
            Update(room, ChangeAspect.Structure);
            Update(face.Construction, ChangeAspect.Construction);
        }

        private void AddNicheLight(bool focus, double depthFraction)
        {
            // The aperture comes from a HalfAperture surface when the pick is on one, otherwise
            // from the lookup; an empty box or no document stops here.
            Aperture aperture = (GetPickedSurface()?.Construction as HalfAperture)?.Aperture ?? SceneLookup.GetApertureOf(PickObject);
            BoundingBox box = aperture?.GetBoundingBox();
            if (box == null || box.IsEmpty || Get.Document == null)
                return;
            // The aperture's local Y axis, turned into world space by its matrix, gives the depth
            // direction.
            Vector3D depth = aperture.GlobalMatrix.Transform(new Vector3D(0, 1, 0));
            // Centered in X and Y of the aperture's box, 20 below its top.
            Point3D center = new Point3D((box.MinX + box.MaxX) / 2, (box.MinY + box.MaxY) / 2, box.MaxZ - 20);
            // The fraction is measured from the middle of the depth: with a depth of 200, 0.9
            // moves the light (0.9 - 0.5) x 200 = 80 along the depth direction, 0.1 moves it 80
            // the other way, and 0.5 leaves it at the center.
            Point3D position = center + depth * ((depthFraction - 0.5) * aperture.Depth);
            // A focus light is a white spot aimed straight down along (0, 0, -1) with the value
            // 400; an LED is a white light with 300 whose source length equals the aperture's
            // width.
            Light light = focus ? new SpotLight(position, new Vector3D(0, 0, -1), System.Drawing.Color.White, 400)
                : new Light(position, System.Drawing.Color.White, 300) { SourceLength = aperture.Width };
            light.Name = focus ? "Focus light" : "LED";
            // Both kinds are marked standalone and enabled, then added to the document's lights
            // and selected.
            light.IsStandalone = light.IsEnabled = true;
            Get.Document.Lights.Add(light);
            LightCommands.SelectLight(light, false);
        }

        private void OnFocusLightClick(object sender, EventArgs e)
        {
            AddNicheLight(true, 0.5);
        }

        /// <summary>
        /// Back, center and front LEDs use depth fractions 0.9, 0.5 and 0.1, and the focus light
        /// sits at the center with 0.5.
        /// </summary>
        private void OnLedBackLightClick(object sender, EventArgs e)
        {
            AddNicheLight(false, 0.9);
        }

        private void OnLedCenterLightClick(object sender, EventArgs e)
        {
            AddNicheLight(false, 0.5);
        }

        private void OnLedFrontLightClick(object sender, EventArgs e)
        {
            AddNicheLight(false, 0.1);
        }

        private void OnLightOnOffClick(object sender, EventArgs e)
        {
            // The picked light is selected before the rule runs; a pick that is not a light passes
            // null to SelectLight.
            LightCommands.SelectLight(PickObject as Light, false);
            new LightEnabledRule().Execute(sender, e);
        }

        private void OnLightDropShadowClick(object sender, EventArgs e)
        {
            LightCommands.SelectLight(PickObject as Light, false);
            new LightCheckRule().Execute(sender, e);
        }

        private void OnObjectLightClick(object sender, EventArgs e)
        {
            RoomObject roomObject = getSelectedElement();
            if (roomObject != null && Get.Document != null)
                LightCommands.SwitchOnOffLight(RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject), sender == m_menuItemSwitchOnObjectLight);
        }

        private void OnExchangeObjectClick(object sender, EventArgs e)
        {
            RoomObject old = getSelectedElement();
            Room room = old?.Room;
            // The selector is asked for an object of the old one's database type, or the enum's
            // default when the old object has no sanitary object.
            RoomObject chosen = old == null ? null : Get.SaniSelector.GetRoomObject(old.SanitaryObject?.DatabaseType ?? default(Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes));
            // A missing room, nothing chosen, or the selector returning the same object are all
            // reported as no choice made.
            if (room == null || chosen == null || chosen == old)
            {
                PritezaMessageBox.Show(this, "Choose the new object in the browser first.", PritezaMessageBoxTypes.Information);
                return;
            }
            // A deep clone is placed, so the room gets its own copy rather than the selector's
            // instance.
            var replacement = (RoomObject)chosen.DeepClone();
            // Position carries over: a copy of the old connector when there is one, otherwise the
            // old location.
            if (old.Connector != null)
                replacement.Connector = old.Connector.Copy();
            else
                replacement.Location = old.Location;
            // The replacement takes the old object's slot in RoomObjects, its parent and its
            // group, so list order and grouping stay as they were.
            GroupObject group = old.Group;
            group?.Remove(old);
            room.RoomObjects[room.RoomObjects.IndexOf(old)] = replacement;
            replacement.Parent = room;
            group?.Add(replacement);
            new RoomObjectSelectCommand(replacement, false).Invoke();
            Update(room, ChangeAspect.Structure);
        }

        /// <summary>
        /// With wholeSeries false the filter also lists the item itself as selected; with true that
        /// list is null. No sanitary object gives a null filter, and the callers then do nothing.
        /// </summary>
        private static SanitaryDatabaseFilters SeriesFilter(RoomObject roomObject, bool wholeSeries)
        {
            var sanitary = roomObject?.SanitaryObject;
            if (sanitary == null)
                return null;
            // the variations of an item are the catalogue's products of its series (the browser matches the series'
            // name)
            var objects = wholeSeries ? null : new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> { sanitary };
            return new SanitaryDatabaseFilters { Name = FrameworkStrings.CUSTOM_FILTERS, Database = sanitary.Series?.Database, Series = sanitary.Series, SelectedSanitaryObjects = objects };
        }

        private void OnShowObjectInBrowserClick(object sender, EventArgs e)
        {
            // Both browser handlers run the same operation; only the wholeSeries flag of the
            // filter differs.
            var filter = SeriesFilter(getSelectedElement(), false);
            if (filter != null)
                Get.OperationManager.Execute("void ShowBaksetBrowser(object)", filter);
        }

        private void OnShowObjectVariationsClick(object sender, EventArgs e)
        {
            var filter = SeriesFilter(getSelectedElement(), true);
            if (filter != null)
                Get.OperationManager.Execute("void ShowBaksetBrowser(object)", filter);
        }

        private void OnShowTileInBrowserClick(object sender, EventArgs e)
        {
            // The filter names the tile's brand and series and marks that one tile as selected.
            Tile tile = (PickObject as TileRegion)?.Tile;
            if (tile != null)
                Get.OperationManager.Execute("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)",
                    new TileDatabaseFilters { Name = FrameworkStrings.CUSTOM_FILTERS, Brand = tile.Brand, Series = tile.Series, SelectedTiles = new TileCollection { tile } });
        }

        private void OnShowMaterialVariationsClick(object sender, EventArgs e)
        {
            // Gathers tiles from every tiled region on every surface of every room on every level
            // of the current building whose series and brand match the picked tile.
            Tile tile = (PickObject as TileRegion)?.Tile;
            if (tile == null || Get.CurBuilding == null)
                return;
            var tiles = new TileCollection();
            foreach (Tile other in Get.CurBuilding.Levels.SelectMany(l => l.Rooms).SelectMany(r => r.AllSurfaces).SelectMany(f => f.MainRegion.RegionsInHiererhy)
                .OfType<TiledRegion>().SelectMany(r => r.TilingSchema.Tiles).Where(t => t.Series == tile.Series && t.Brand == tile.Brand))
            {
                // Names are compared so each distinct tile name appears once; for example, three
                // regions using one tile plus one region using another of the series give two
                // entries.
                if (!tiles.Any(t => t.Name == other.Name))
                    tiles.Add(other);
            }
            Get.OperationManager.Execute("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)",
                new TileDatabaseFilters { Name = FrameworkStrings.CUSTOM_FILTERS, Brand = tile.Brand, Series = tile.Series, SelectedTiles = tiles });
        }

        /// <summary>
        /// The first series of the custom database, or null when it has none, in which case saving
        /// a tile is skipped.
        /// </summary>
        private static ISanitarySeries CustomSeries()
        {
            var info = SaniDBManager.Instance.GetManufacturerDBManager(SaniDBInfo.CUSTOM_DATABASE_ID).DBInfo;
            return new SaniDatabase(info).GetSeries(true).FirstOrDefault();
        }

        private void OnSaveTileToDatabaseClick(object sender, EventArgs e)
        {
            Tile tile = (PickObject as TileRegion)?.Tile;
            if (tile != null)
                CustomSeries()?.SaveElement(tile);
        }

        private void OnSaveToDatabaseClick(object sender, EventArgs e)
        {
            // The target series comes from the clicked item's Tag; nothing is saved when the Tag
            // holds no series.
            RoomElement element = getSelectedPlacedItem();
            if (element != null)
                ((sender as MenuItem)?.Tag as ISanitarySeries)?.SaveElement(element);
        }

        private void OnSelectTileClick(object sender, EventArgs e)
        {
            TiledRegion tiled = SceneLookup.GetTiledRegionOf(PickObject);
            Tile tile = (PickObject as TileRegion)?.Tile ?? tiled?.TilingSchema?.MainTile;
            // The selector gets a simple schema holding a clone of the tile and the picked
            // region's joint width, or 2 when there is no tiled region.
            if (tile != null)
                Get.TileSelector.CurrentTilingSchema = new Priteza.Datamodel.Tiling.SimpleSchema(tile.Clone()) { JointWidth = tiled?.TilingSchema.JointWidth ?? 2 };
        }

        private void OnReplaceTileClick(object sender, EventArgs e)
        {
            TiledRegion tiled = SceneLookup.GetTiledRegionOf(PickObject);
            Tile picked = (PickObject as TileRegion)?.Tile ?? tiled?.TilingSchema?.MainTile;
            Tile chosen = Get.TileSelector.CurrentTilingSchema?.MainTile;
            // Needs a tiled region, a picked tile and a tile already chosen in the tile selector.
            if (tiled == null || picked == null || chosen == null)
                return;
            // The change is made on a clone and assigned back whole, so the region gets a new
            // schema through its setter rather than an edit in place.
            var schema = tiled.TilingSchema.Clone();
            for (int index = 0; index < schema.Tiles.Count; index++)
            {
                // Matches by reference or by name, and each match gets its own clone. For example,
                // tiles [A, B, A2], where A2 has A's name and A is picked, become [C, B, C2], with
                // C and C2 separate clones of the chosen tile.
                if (tiled.TilingSchema.Tiles[index] == picked || tiled.TilingSchema.Tiles[index].Name == picked.Name)
                    schema.Tiles[index] = chosen.Clone();
            }
            tiled.TilingSchema = schema;
            Update(tiled.Surface?.Construction, ChangeAspect.Construction);
        }

        private void OnSelectModuleClick(object sender, EventArgs e)
        {
            // Falls back to getSelectedMural when the picked surface does not belong to a mural.
            SelectElement(GetPickedSurface()?.Construction as Mural ?? getSelectedMural());
        }

        private void OnSelectWallboardClick(object sender, EventArgs e)
        {
            Wall wall = GetPickedSurface()?.Construction as Wall;
            if (wall?.Level == null)
                return;
            // Makes the wall the only selected wall and the current wall of its level, then
            // redraws the selection.
            wall.Level.Walls.Selected.Clear();
            wall.Level.Walls.Selected.Add(wall);
            wall.Level.Walls.Current = wall;
            Update(wall, ChangeAspect.Gui);
        }
        #endregion

        #region Regions and surfaces
        private void OnDeleteRegionTilesClick(object sender, EventArgs e)
        {
            TiledRegion tiled = SceneLookup.GetTiledRegionOf(PickObject);
            Region parent = tiled?.ParentRegion;
            if (parent == null)
                return;
            // The replacement keeps a clone of the area, the FillsParent flag and the main tile's
            // material, or the default material when there is no main tile.
            var plain = new TexturedRegion(tiled.TilingSchema?.MainTile?.Material ?? TexturedRegion.GetDefaultMaterial()) { Area = tiled.Area.Clone(), FillsParent = tiled.FillsParent };
            // AddRegion attaches the new region to the parent; the remove and insert that follow
            // put it at the tiled region's old index so the stacking order stays: [X, T, Y] with T
            // at 1 becomes [X, P, Y].
            int index = parent.Regions.IndexOf(tiled);
            parent.RemoveRegion(tiled);
            parent.AddRegion(plain);
            parent.Regions.Remove(plain);
            parent.Regions.Insert(index, plain);
            Update(plain.Surface?.Construction, ChangeAspect.Construction);
        }

        private void OnDeleteWallRegionsClick(object sender, EventArgs e)
        {
            Surface surface = GetPickedSurface();
            if (!(surface?.Construction is Wall))
                return;
            // Applies only to wall surfaces; the loop runs over a copy, so removals from the live
            // list cannot disturb it.
            foreach (Region region in surface.MainRegion.Regions.ToList())
                surface.MainRegion.RemoveRegion(region);
            Update(surface.Construction, ChangeAspect.Construction);
        }

        private void OnMergeRegionsClick(object sender, EventArgs e)
        {
            Surface surface = GetPickedSurface();
            // Only selected sub-regions count, and at least two are needed.
            List<Region> selected = surface?.MainRegion.GetSelectedRegions().Where(r => r.ParentRegion != null).ToList();
            if (selected == null || selected.Count < 2)
                return;
            // The first region becomes the target: its area becomes the union of all, the other
            // regions' sub-regions move into it, and the others leave their parents. For example,
            // R1, R2 and R3 leave R1 covering all three and holding R2's and R3's children.
            Region target = selected[0];
            Area area = target.Area.Clone();
            foreach (Region other in selected.Skip(1))
            {
                area.Add(other.Area);
                foreach (Region inner in other.Regions.ToList())
                {
                    other.RemoveRegion(inner);
                    target.AddRegion(inner);
                }
                other.ParentRegion.RemoveRegion(other);
            }
            // The merged area is assigned only after the loop, and UpdateArea is then called on
            // the target.
            target.Area = area;
            target.UpdateArea();
            Update(surface.Construction, ChangeAspect.Construction);
        }

        private void OnUnjoinSurfacesClick(object sender, EventArgs e)
        {
            Surface surface = GetPickedSurface();
            if (surface == null)
                return;
            MainRegion main = surface.MainRegion;
            // A master without slaves has nothing to unjoin; it is only marked as joinable again.
            if (main.IsMaster && main.Slaves.Count == 0)
            {
                surface.CanJoin = true;
                return;
            }
            // Picking a master frees all its slaves, while picking a slave frees only that one;
            // each freed region becomes its own master and its construction is updated.
            MainRegion master = main.IsMaster ? main : main.Master;
            foreach (MainRegion slave in main.IsMaster ? main.Slaves.ToList() : new List<MainRegion> { main })
            {
                master?.Slaves.Remove(slave);
                slave.Master = null;
                slave.IsMaster = true;
                Update(slave.Surface?.Construction, ChangeAspect.Construction);
            }
            Update(surface.Construction, ChangeAspect.Construction);
        }

        /// <summary>
        /// Regions [A, B, C] with A moved to the front become [B, C, A], since A is reinserted at
        /// the new Count of 2; moved to the back, A goes to index 0. Nothing happens for a region
        /// without a parent.
        /// </summary>
        private void MoveRegion(bool toFront)
        {
            Region region = GetPickedRegion();
            Region parent = region?.ParentRegion;
            if (parent == null)
                return;
            parent.Regions.Remove(region);
            parent.Regions.Insert(toFront ? parent.Regions.Count : 0, region);
            Update(region.Surface?.Construction, ChangeAspect.Construction);
        }

        private void OnBringRegionToFrontClick(object sender, EventArgs e)
        {
            MoveRegion(true);
        }

        private void OnSendRegionToBackClick(object sender, EventArgs e)
        {
            MoveRegion(false);
        }

        private void OnTileRegionPropertiesClick(object sender, EventArgs e)
        {
            // Without a tiled region this falls back to the textured region properties; after OK
            // the tiles are rebuilt before the construction is updated.
            TiledRegion tiled = SceneLookup.GetTiledRegionOf(PickObject);
            if (tiled == null)
                OnTexturedRegionPropertiesClick(sender, e);
            else if (PropertiesDialog.Edit("Tile region properties", tiled.TilingSchema, tiled.Surface?.Construction))
            {
                tiled.UpdateTiles();
                Update(tiled.Surface?.Construction, ChangeAspect.Construction);
            }
        }

        private void OnTexturedRegionPropertiesClick(object sender, EventArgs e)
        {
            new RegionRule(PickObject as TexturedRegion).Execute(sender, e);
        }

        private void OnPropertiesClick(object sender, EventArgs e)
        {
            // The dialog target is chosen in this order: room object, aperture, tile, light,
            // region material, mural.
            Aperture aperture = SceneLookup.GetApertureOf(PickObject);
            object target = (object)getSelectedElement() ?? aperture ?? (PickObject as TileRegion)?.Tile ?? PickObject as Light
                ?? (PickObject as VisibleRegion)?.Material ?? (object)getSelectedMural();
            // The title is the menu text without its & accelerator marks; the dialog's context is
            // the aperture's owner, else the picked surface's construction, else the target
            // itself.
            if (target != null && PropertiesDialog.Edit(m_menuItemProperties.Text.Replace("&", ""), target, (object)aperture?.Owner ?? GetPickedSurface()?.Construction ?? target) && aperture != null)
            {
                // The dialog redrew the wall before the opening was rebuilt: cut the hole where the door now stands.
                aperture.ConstructGeometry();
                (aperture.Owner as Wall)?.UpdateFaces();
                // The wall is invalidated once more after the opening's geometry and the wall's
                // faces are rebuilt.
                Update(aperture.Owner, ChangeAspect.Construction);
            }
        }
        #endregion

        #region Baskets
        private void AddToBasket(object sender, IEnumerable<object> items)
        {
            // The target basket comes from the clicked item's Tag; without one nothing is added.
            var basket = (sender as MenuItem)?.Tag as SelectionBasketItems;
            if (basket == null)
                return;
            // Null entries and items already in the basket are skipped.
            foreach (object item in items.Where(item => item != null && !basket.Items.Contains(item)))
                basket.Add(item);
        }

        private void OnAddToBasketClick(object sender, EventArgs e)
        {
            // A sanitary room object is preferred; otherwise the picked tile, or null, which
            // AddToBasket skips.
            AddToBasket(sender, new object[] { (object)getSelectedRoomObject()?.SanitaryObject ?? (PickObject as TileRegion)?.Tile });
        }

        private void OnAddAllToBasketClick(object sender, EventArgs e)
        {
            // Room objects without a sanitary object yield null here, and AddToBasket drops those
            // entries.
            AddToBasket(sender, Get.CurRoom?.RoomObjects.Select(o => (object)o.SanitaryObject) ?? Enumerable.Empty<object>());
        }

        private void OnAddAllTilesToBasketClick(object sender, EventArgs e)
        {
            // Every tile of every tiled region on the room's surfaces; with no current room the
            // sequence is empty.
            AddToBasket(sender, Get.CurRoom?.AllSurfaces.SelectMany(f => f.MainRegion.RegionsInHiererhy).OfType<TiledRegion>()
                .SelectMany(r => r.TilingSchema.Tiles).Cast<object>() ?? Enumerable.Empty<object>());
        }
        #endregion

        #region Items only PickableView.cs names
        private void OnSelectGroupClick(object sender, EventArgs e)
        {
            // Select group and Edit group share this handler; Edit group also starts the MoveGroup
            // tool, and a null group does nothing in either case.
            GroupObject group = SceneLookup.FindGroupOfObject(PickObject) ?? getSelectedPlacedItem()?.GetRootParentGroup();
            if (sender == menuItemEditGroup)
                StartToolFor(group, ToolTypes.MoveGroup);
            else
                SelectElement(group);
        }

        private void OnObjectInfoClick(object sender, EventArgs e)
        {
            // Shows the name, the series or else the type name, width x thickness x height and the
            // mounting height, each rounded to whole millimetres by the {n:0} format: 600.4 x 450
            // x 850.6 prints as 600 x 450 x 851.
            RoomElement element = getSelectedPlacedItem();
            if (element != null)
                PritezaMessageBox.Show(this, string.Format("{0}\n{1}\n{2:0} x {3:0} x {4:0} mm, {5:0} mm above the floor", element.Name,
                    (element as RoomObject)?.SanitaryObject?.Series?.ToString() ?? element.GetType().Name, element.Width, element.Thickness, element.Height,
                    element.GlobalMountingHeight), PritezaMessageBoxTypes.Information);
        }

        // The texture box mapping of the picked room object (the module's form resource 12).
        private void OnObjectSettingsClick(object sender, EventArgs e)
        {
            RoomObject roomObject = getSelectedElement();
            if (roomObject == null)
                return;
            // The dialog gets the object's 3D model and is shown modally over the view's form.
            View3DResources.TextureBoxMappingDialog.SetObject(roomObject.Object3D, true);
            View3DResources.TextureBoxMappingDialog.ShowDialog(FindForm());
        }

        private void OnExport3DObjectClick(object sender, EventArgs e)
        {
            RoomObject roomObject = getSelectedElement();
            // No picked object or a cancelled dialog exports nothing; the file name defaults to
            // the object's name in the pictures folder.
            string file = roomObject == null ? null : AskFileName("DXF (*.dxf)|*.dxf", Get.PritezaSettings.PicturesPath, roomObject.Name);
            if (file != null)
                Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", file, roomObject);
        }

        private void OnAddAvatarClick(object sender, EventArgs e)
        {
            RoomElement element = getSelectedPlacedItem();
            BoundingBox box = element?.GetBoundingBox();
            Room room = element?.Room ?? Get.CurRoom;
            if (box == null || box.IsEmpty || room == null)
                return;
            // A billboard of 500 by 1750 is set 300 past the element's box in X, centered on the
            // box in Y and placed at the floor's mounting height: for a box spanning X 0 to 800
            // and Y 100 to 500, the avatar stands at (1100, 300, floor height).
            var avatar = new Billboard(Path.Combine(Get.PritezaSettings.PritezaDataPath, "Avatars", "Avatar.png"), 500, 1750) { Name = "Avatar" };
            avatar.Location = new Point3D(box.MaxX + 300, (box.MinY + box.MaxY) / 2, room.Floor.MountingHeight);
            room.AddElement(avatar);
            Update(room, ChangeAspect.Structure);
        }

        private void OnConnectClick(object sender, EventArgs e)
        {
            StartToolFor(getSelectedElement(), ToolTypes.MoveRoomObject);
        }

        private void OnHoleClick(object sender, EventArgs e)
        {
            StartToolFor(getSelectedElement(), ToolTypes.CutOut);
        }

        private void OnCornerConnectorClick(object sender, EventArgs e)
        {
            StartToolFor(getSelectedMural(), ToolTypes.PlaceCornerAperture);
        }

        /// <summary>
        /// Moves the group that holds the picked mural; a mural without a group gives null, and
        /// StartToolFor then does nothing.
        /// </summary>
        private void OnShowerDrainClick(object sender, EventArgs e)
        {
            StartToolFor(getSelectedMural()?.Group, ToolTypes.MoveGroup);
        }

        private void OnRotateGeometryClick(object sender, EventArgs e)
        {
            // Only a RotatableGeometry pick starts the RotateSash tool; any other pick is ignored.
            if (PickObject is RotatableGeometry)
                Get.UIManager.SetCurrentToolType(ToolTypes.RotateSash);
        }

        /// <summary>
        /// The element is selected before the tool starts, so the tool begins with it selected; a
        /// null element does nothing.
        /// </summary>
        private static void StartToolFor(RoomElement element, ToolTypes tool)
        {
            if (element == null)
                return;
            SelectElement(element);
            Get.UIManager.SetCurrentToolType(tool);
        }

        private void OnShowBoundingBoxClick(object sender, EventArgs e)
        {
            // The click toggles: an overlay that is shown is cleared, refreshed off screen and
            // dropped, and otherwise a new one is built for the picked room object or group.
            if (m_boundingBoxElement != null)
            {
                m_boundingBoxElement.RemoveAllPrimitives();
                RefreshGuiElement(m_boundingBoxElement);
                m_boundingBoxElement = null;
            }
            else
            {
                // The owner is stored here so later refreshes keep drawing around this element and
                // not around newer picks.
                m_boundingBoxOwner = (RoomElement)getSelectedElement() ?? PickObject as GroupObject;
                m_boundingBoxElement = new CustomGuiElement("PickableView::BoundingBox");
                RefreshBoundingBox();
            }
            DrawScene();
            Invalidate();
        }

        /// <summary>
        /// Called with no overlay active it does nothing; otherwise it rebuilds the primitives from
        /// the owner's current box.
        /// </summary>
        private void RefreshBoundingBox()
        {
            if (m_boundingBoxElement == null)
                return;
            RoomElement element = m_boundingBoxOwner;
            BoundingBox box = element?.GetBoundingBox();
            m_boundingBoxElement.RemoveAllPrimitives();
            // Draws only while the owner has a non-empty box, is visible, is not hidden and is
            // still in the current level's tree.
            if (box != null && !box.IsEmpty && element.Visible && !element.Hidden && Get.CurLevel?.GetAllItemsInTree().Contains(element) == true)
            {
                foreach (GuiPrimitive primitive in App.Materials.RoomHighlighter.BuildBoundingBoxHighlight(box, ColorSchema.SnappingColor, ColorSchema.SnappingColor, ColorSchema.SnappingColor, element))
                    m_boundingBoxElement.AddPrimitive(primitive);
                AddGuiElement(m_boundingBoxElement);
            }
            else
            {
                // When the owner can no longer be drawn the overlay is removed and dropped, so the
                // next toggle builds a new one.
                RefreshGuiElement(m_boundingBoxElement);
                m_boundingBoxElement = null;
            }
        }

        private void OnCurrentRoomClick(object sender, EventArgs e)
        {
            // Always a fresh CenterViewpoint on the current room, unlike OnStandardViewpointClick,
            // which prefers the document's own instance.
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(new CenterViewpoint(), Get.CurRoom);
            Update(Get.Camera, ChangeAspect.Graphical);
        }

        private void OnRoomObjectsClick(object sender, EventArgs e)
        {
            Room room = Get.CurRoom;
            if (room == null)
                return;
            // Replaces the selection with every room object of the current room, then redraws the
            // selection.
            room.RoomObjects.Selected.Clear();
            room.RoomObjects.Selected.AddRange(room.RoomObjects);
            Update(room, ChangeAspect.Gui);
        }

        private void OnFloorConstructorClick(object sender, EventArgs e)
        {
            Get.UIManager.SwitchWorkMode(WorkModes.FloorConstructor);
        }
        #endregion

        public sealed partial class HitTester
        {
            /// <summary>
            /// The walls this tester currently hides; SetHidden shows again those that are missing
            /// from a new set.
            /// </summary>
            private readonly List<Wall> m_autoHidden = new List<Wall>();
            /// <summary>
            /// The camera whose view changes trigger a recalculation; it is swapped for the new one
            /// whenever a main document opens.
            /// </summary>
            private Camera m_camera;

            /// <summary>
            /// Subscribes to document opening and then runs the handler once straight away, so the
            /// document already open is handled too.
            /// </summary>
            public void Attach()
            {
                Get.DocumentManager.OnOpenMainDocument += OnDocumentOpened;
                OnDocumentOpened();
            }

            /// <summary>
            /// Unsubscribes from both events and hides nothing, which shows every wall this tester
            /// had hidden.
            /// </summary>
            public void Detach()
            {
                Get.DocumentManager.OnOpenMainDocument -= OnDocumentOpened;
                if (m_camera != null)
                    m_camera.CameraViewChanged -= OnCameraViewChanged;
                m_camera = null;
                SetHidden(new List<Wall>());
            }

            private void OnDocumentOpened()
            {
                // Leaves the old camera before taking the new one, so a camera from the previous
                // document no longer triggers updates.
                if (m_camera != null)
                    m_camera.CameraViewChanged -= OnCameraViewChanged;
                // Cleared rather than reshown, so walls of the previous document are not touched.
                m_autoHidden.Clear();
                m_camera = Get.Camera;
                if (m_camera != null)
                    m_camera.CameraViewChanged += OnCameraViewChanged;
                UpdateWallVisibility();
            }

            private void OnCameraViewChanged(object sender, EventArgs e)
            {
                UpdateWallVisibility();
            }

            public void UpdateWallVisibility()
            {
                Level level = Get.CurLevel;
                Room room = Get.CurRoom;
                // Returns while SetHidden is changing visibility, so visibility changes that lead
                // back here do nothing; it also returns without a level or a camera, when
                // RoomElements is set, or once the view is disposed.
                if (wallVisibilityFlag || RoomElements != null || level == null || m_camera == null || parentView.IsDisposed)
                    return;
                var hide = new List<Wall>();
                // With the auto-hide setting off no nodes are built, the loop is skipped, and
                // SetHidden then shows every wall hidden before.
                WallNode[] nodes = Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil ? Rendering.WallVisibility.BuildWallNodes(level, m_camera) : null;
                for (int index = 0; nodes != null && index < nodes.Length; index++)
                {
                    Wall wall = nodes[index].Wall;
                    WallFace face = room?.WallFaces.FirstOrDefault(f => f.Construction == wall);
                    // Skips walls that have no face in the current room, have auto-hide disabled,
                    // are already hidden, lie behind the camera, or for which HasHighWeight holds.
                    if (face == null || wall.DisabledAutohide || wall.Hidden || nodes[index].IsBehindCamera || HasHighWeight(nodes, index))
                        continue;
                    Rectangle2D bounds = face.Surface.MainRegion.FullArea.GetBounds();
                    // A wall is hidden only when the camera is neither on the front side of its
                    // face nor facing the wall.
                    if (!IsPointOnFrontSide(face.Surface, bounds, m_camera.Location) && !IsPointFacingWall(wall, face.Surface, bounds, m_camera.Location))
                        hide.Add(wall);
                }
                SetHidden(hide);
            }

            private void SetHidden(List<Wall> hide)
            {
                var changed = new List<Wall>();
                // The flag stays set while visibility changes, so UpdateWallVisibility returns at
                // once if those changes reach it; finally clears it even when a change throws.
                wallVisibilityFlag = true;
                try
                {
                    // Walls dropped from the set are shown first, then every wall in the new set
                    // is hidden; SetVisibility collects the walls it actually changed in changed.
                    foreach (Wall wall in m_autoHidden.Except(hide).ToList())
                        Priteza.Datamodel.Viewpoints.WallVisibility.SetVisibility(wall, true, this, false, changed);
                    foreach (Wall wall in hide)
                        Priteza.Datamodel.Viewpoints.WallVisibility.SetVisibility(wall, false, this, false, changed);
                }
                finally
                {
                    wallVisibilityFlag = false;
                }
                // The new set replaces the old one even when nothing changed, so the next call
                // compares against it.
                m_autoHidden.Clear();
                m_autoHidden.AddRange(hide);
                // The update and the event run only when some wall actually changed, which saves a
                // redraw on camera moves that leave the set the same.
                if (changed.Count > 0)
                {
                    ChangeManager.PerformUpdate();
                    WallChangeVisibility?.Invoke(changed.Cast<AbstractChild>());
                }
            }
        }
    }
}
