/*
 * Builds the 3D view's right-click menu anew each time it opens. The menu's state comes from the
 * current pick (currentPick), the UI work mode, consultation mode and viewer mode. ShowContextMenu
 * first hides or resets most items. It then branches on the type of the picked object: room
 * object, aperture or geometry, tile or textured region, mural, or light. After that come sections
 * that apply to every pick: hidden objects, hide, geometry, regions, delete per work mode and
 * autohide. Later sections overwrite values set by earlier ones, so moving a block changes the
 * result. The helper methods reset the editing tools, rebuild the hidden-objects list and restore
 * the consultation items.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
using Priteza.View3D;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D.Objects3d;
using System.Drawing;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.HiddenElements;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Commands;
using Priteza.Datamodel.Architect.GroupObjects;
using Rendering;
using Selection;
using EditCommands;

namespace App.RoomEditor
{
	public partial class PickableView : System.Windows.Forms.UserControl, Priteza.Framework.UI.IView, IObservable, Priteza.Framework.UI.IPickableProvider
	{
        /// <summary>
        /// Recomputes visibility, enabled state and text of the context menu items for the current
        /// pick, then shows the menu at location in this control's coordinates. Nothing is shown
        /// while the control is hidden.
        /// </summary>
        public void ShowContextMenu(Point location)
        {
            if(!Visible)
            {
                return;
            }

			// Only top-level items are touched here. In consultation mode all of them start
			// hidden, and only those ShowConsultationItems turns back on remain. Otherwise all
			// start visible, and the sections below hide what does not apply.
			for(int i=0; i<m_contextMenu3dProperties.MenuItems.Count; i++)
			{
				m_contextMenu3dProperties.MenuItems[i].Visible = ! Get.UIManager.ConsultationMode;
			}

			// Consultation mode skips every pick-specific section. OnViewMenuPopup still runs
			// before the menu is shown, as it does at the end of the normal path.
			if (Get.UIManager.ConsultationMode)
			{
                ShowConsultationItems();
				OnViewMenuPopup(this, EventArgs.Empty);
				m_contextMenu3dProperties.Show(this, location);
				return;
			}

            // The copy/paste separator and the unjoin-surfaces item depend only on the work mode
            // here. The region section below reads m_menuItemUnjoinSurfaces.Visible to decide
            // whether to refine the item, so this switch must run before that section.
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.RoomObjectConstructor:
                case WorkModes.RegionConstructor:
                case WorkModes.ConstructionConstructor:
                case WorkModes.ModuleSurfaceConstructor:
                case WorkModes.MirrorRegionConstructor:
                    {
                        m_menuItemSeparatorCopyPaste.Visible = true;
                        m_menuItemUnjoinSurfaces.Visible = true;
                        m_menuItemUnjoinSurfaces.Enabled = true;
                    }
                    break;
                default:
                    {
                        m_menuItemSeparatorCopyPaste.Visible = false;
                        m_menuItemUnjoinSurfaces.Visible = false;
                        m_menuItemUnjoinSurfaces.Enabled = false;
                    }
                    break;
            }
            // Local copy of the pick. Viewer mode sets it to null below, so every later type test
            // on pickInfo fails and only pick-independent items are evaluated.
            PickInfo pickInfo = currentPick;
            m_menuItemSeparatorGroup.Visible = false;

            m_menuItemGrouping.Visible = false;
            m_menuItemGrouping.Enabled = false;

			// Hides every pick-dependent item. The branches below turn on only those that apply to
			// the picked object.
			separatorFaces.Visible=false;
			menuItemAdditional.Visible=false;
			menuItemFaces.Visible=false;
			menuItemShowerDrain.Visible=false;
			menuItemCornerConnector.Visible=false;
			m_menuItemCreateContinuousImage.Visible=false;
            m_menuItemTileRegionProperties.Visible = false;
			menuItemSelectGroup.Visible=false;
			menuItemEditGroup.Visible=false;
			separatorObject.Visible = false;
			separatorTile.Visible = false;
			m_menuItemShowObjectInDatabase.Visible = false;
			menuItemObjectInfo.Visible=false;
			m_menuItemExchangeObjectFromBrowser.Visible=false;
			m_menuItemReplaceTile.Visible=false;
			m_menuItemSelectTile.Visible=false;
			menuItemObjectSettings.Visible=false;
			m_menuSaveTileToDatabase.Visible=false;
			m_menuItemShowTileParquetInBrowser.Visible=false;
			m_menuItemShowVariationsOfObject.Visible=false;
			m_menuItemSwitchOnObjectLight.Visible=false;
			m_menuItemSwitchOffObjectLight.Visible=false;
			m_menuItemShowVariations.Visible=false;
			m_menuItemFitToTileGrid.Visible=false;
			m_menuItemConvertRegionToTechnical.Visible=false;
			m_menuItemTexturedRegionProperties.Visible=false;
            // Hides and disables the editing tools. The room object and mural branches turn them
            // back on.
            SetToolsVisible(false);

            // The delete item's text and Del shortcut are reset on each opening because the
            // work-mode section near the end may replace them with the text and shortcut supplied
            // by a delete rule.
            m_menuItemDelete.Text = FrameworkStrings.DELETE;
            m_menuItemDelete.Visible = false;
            m_menuItemDelete.Shortcut = Shortcut.Del;
            m_menuItemDeleteRegionTiles.Visible = false;
            // Also starts on Del. In the room object and construction constructors it is moved to
            // Shift+Del further down.
            m_menuItemDeleteRegionTiles.Shortcut = Shortcut.Del;

            m_menuItemDeleteWallRegions.Text = CommandsStrings.DELETE_WALL_REGIONS;
            m_menuItemDeleteWallRegions.Visible = false;

            m_menuItemMergeRegions.Text = CommandsStrings.MERGE_REGIONS;
            m_menuItemMergeRegions.Visible = false;

            m_menuItemChangeOverlapType.Visible=false;
            m_menuItemShowIn2D.Enabled = false;
            menuItemRoomObjects.Enabled = false;
            m_menuItemCreateLightInsideAperture.Visible = false;
			m_menuItemShowerDrainSystemProperties.Visible = false;
            // In viewer mode, Show in 2D is enabled only for a picked RoomObject. This is computed
            // before pickInfo is cleared.
            if (ViewerMode)
            {
                m_menuItemConvertIntoMural.Visible = false;
                menuItemFloorConstructor.Visible = false;
                menuItemViewerExtra.Visible = false;
                m_menuItemShowIn2D.Enabled = (pickInfo != null && pickInfo.PickObject is RoomObject);
                pickInfo = null;
            }

            // Receives the picked object, or null when there is no pick or in viewer mode. Its
            // option checks decide many of the items below.
            PickActionState itemStorage = new PickActionState(this, pickInfo != null ? pickInfo.PickObject : null);
            menuItem3DObject.Visible = itemStorage.Has3DObject((pickInfo?.PickObject as RoomObject));
            // Covers a room object or its transformable geometry. Inside this branch pickInfo is
            // non-null, because the type test requires it, which is why it is dereferenced without
            // '?.' further down.
            if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is TransformableRoomObjectGeometry)
            {
                m_menuItemProperties.Enabled = true;
                m_menuItemProperties.Text = CommandsStrings.PROPERTIES;
                m_menuItemShowIn2D.Enabled = true;
                menuItemRoomObjects.Enabled = true;

                menuItemSelectGroup.Visible = true;
                menuItemEditGroup.Visible = true;
                separatorObject.Visible = true;
                RebuildBasketMenus();

                // Delete depends on whether there is a selected element, not on the pick itself.
                m_menuItemDelete.Visible = getSelectedElement() != null;

                // The database, info, exchange, settings and variation items need a selected
                // RoomObject. When there is none, roomObject falls back to getSelectedElement for
                // the group and connector checks that follow.
                RoomObject roomObject = getSelectedRoomObject();
                if (roomObject != null)
                {
                    m_menuItemShowObjectInDatabase.Visible = true;
                    menuItemObjectInfo.Visible = true;
                    m_menuItemExchangeObjectFromBrowser.Visible = true;
                    menuItemObjectSettings.Visible = true;
                    m_menuItemShowVariationsOfObject.Visible = true;
                    m_menuItemShowVariationsOfObject.Text = FrameworkStrings.CM_ARGE_ITEM_VARIATIONS;
                    // The light switch items act as a pair. Switch off shows when the object's
                    // light is enabled, and Switch on when it is disabled. If no light record is
                    // found, both stay hidden from the reset above.
                    if (roomObject.HasObjectLight())
                    {
                        RoomObjectLight objectLitght = RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject);
                        if (objectLitght != null)
                        {
                            m_menuItemSwitchOffObjectLight.Visible = objectLitght.IsEnabled;
                            m_menuItemSwitchOnObjectLight.Visible = !m_menuItemSwitchOffObjectLight.Visible;
                        }
                    }
                }
                if (roomObject == null)
                {
                    roomObject = getSelectedElement();
                }
                m_menuItemSeparatorGroup.Visible = true;
                m_menuItemGrouping.Visible = true;
                var group = roomObject?.Group != null;
                m_menuItemGrouping.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
                // True only when the element has a group and that group is a ShowerDrainGroup. It
                // disables Divide into parts and shows the drain system properties.
                bool isDrainGroup = group && roomObject.Group is ShowerDrainGroup;

                // Must come before the assignments below. SetToolsVisible(true) enables Divide
                // into parts, Connect and Add avatar and hides Hole, and the following lines then
                // narrow those states.
                SetToolsVisible(true);

                RebuildCustomDatabaseMenu();
                m_menuItemDivideIntoParts.Enabled = !isDrainGroup;

                var isElementForConnectionFound = roomObject != null && ConnectorPlacer.ElementForConnectionFound(roomObject);
                menuItemConnect.Enabled = isElementForConnectionFound;
                // Hole shows only for an element that ConnectorPlacer finds has walls or a ceiling
                // above its floor. Without an element it stays hidden.
                menuItemHole.Visible = roomObject != null && (ConnectorPlacer.FloorHasWalls(roomObject) || ConnectorPlacer.FloorHasCeiling(roomObject));

                m_menuItemShowerDrainSystemProperties.Visible = isDrainGroup;
                // Add avatar needs SurfaceRule to accept the selected placed item and the picked
                // object not to be a Billboard. Both conditions must hold.
                menuItemAddAvatar.Enabled = SurfaceRule.CanAddAvatar(getSelectedPlacedItem());

                menuItemAddAvatar.Enabled = menuItemAddAvatar.Enabled && !(pickInfo.PickObject is Priteza.Datamodel.Architect.Billboard);

                m_menuItemSeparatorCopyPaste.Visible = true;
            }
            else if (pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is Priteza.Geom3D.Objects3d.TranslatableGeometry)
            {
                // Covers apertures and rotatable or translatable geometry. Grouping takes its
                // visibility and enabled state from one check, and Properties opens the
                // door/window constructor. Delete follows WorkModeRule.
                m_menuItemGrouping.Visible = m_menuItemGrouping.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
				m_menuItemProperties.Enabled = true;
                m_menuItemProperties.Text = ViewerStrings.CM_DOOR_WINDOW_CONSTRUCTOR;
                m_menuItemSeparatorCopyPaste.Visible = true;
                m_menuItemDelete.Visible = ((IClickCommand)new WorkModeRule()).CheckWorkMode();

                // The group items appear only when the pick belongs to a mural that has a group.
                Mural muralObject = SceneLookup.GetMuralOf(pickInfo?.PickObject);
                menuItemSelectGroup.Visible = menuItemEditGroup.Visible = muralObject != null && muralObject.Group != null;
            }
            else
            {
                // Any other pick starts with Properties disabled. The tile, textured region, mural
                // and light sections below may enable it.
                m_menuItemProperties.Enabled = false;
				m_menuItemProperties.Text = ViewerStrings.CM_PROPERTIES;

                if (pickInfo?.PickObject is TileRegion)
                {
                    // The tile-specific items are suppressed when the current constructor does not
                    // edit the region's construction: a mural region in the mural constructor, or
                    // a wall region in the floor constructor. The continuous image, faces and
                    // drain items below are still evaluated in that case.
                    bool correctParrent = true;
                    TileRegion region = (TileRegion)pickInfo?.PickObject;
                    if ((Get.UIManager.WorkMode == WorkModes.MuralConstructor && region.Surface.Construction is Mural)
                        || (Get.UIManager.WorkMode == WorkModes.FloorConstructor && region.Surface.Construction is Wall))
                    {
                        correctParrent = false; 
                    }

					if(correctParrent)
					{
                        m_menuItemProperties.Text = CommandsStrings.TILE_PROPERTIES;
                        m_menuSaveTileToDatabase.Text = CommandsStrings.SAVE_TO_CUSTOM_DATABASE;
                        m_menuItemShowObjectInDatabase.Visible = true;
                        menuItemSelectGroup.Visible = true;
                        m_menuSaveTileToDatabase.Visible = true;
                        m_menuItemShowTileParquetInBrowser.Visible = true;
                        m_menuItemReplaceTile.Visible = true;
                        m_menuItemSelectTile.Visible = true;
                        menuItemEditGroup.Visible = true;
                        separatorTile.Visible = true;
                        RebuildBasketMenus();
                        m_menuItemShowVariations.Visible = true;
                        // Parquet and tile differ only in the browser item's text here, and only a
                        // non-parquet tile enables Properties at this point. The region section
                        // below enables Properties for every tile region anyway.
                        if ((pickInfo?.PickObject as TileRegion).Tile is Parquet)
                        {
                            m_menuItemShowTileParquetInBrowser.Text = FrameworkStrings.SHOW_PARQUET_IN_BROWSER;
                        }
                        else
                        {
                            m_menuItemShowTileParquetInBrowser.Text = FrameworkStrings.SHOW_TILE_IN_BROWSER;
                            m_menuItemProperties.Enabled = true;
                        }
                    }
					TileRegion tileRegion = (TileRegion)pickInfo?.PickObject;
					if (tileRegion.TiledRegion != null)
					{
						// The parent item shows when at least one direction is possible. For
						// example, horizontal true and vertical false shows the parent with a
						// single child.
						m_menuItemCreateContinuousImageHorizontally.Visible=TiledRegionHorizontalHandler.CanContainEquidistantTiles(tileRegion.TiledRegion);
						m_menuItemCreateContinuousImageVertically.Visible=TiledRegionFlagRule.CanContainMirrorTiles(tileRegion.TiledRegion);
						m_menuItemCreateContinuousImage.Visible=(m_menuItemCreateContinuousImageHorizontally.Visible || m_menuItemCreateContinuousImageVertically.Visible);

                        m_menuItemTileRegionProperties.Visible = true;

                        m_menuItemSeparatorGroup.Visible = true;
                        // Add avatar was hidden by SetToolsVisible(false) during the reset. For a
                        // tiled region whose parent is a FreeBorderRegion it is shown and enabled
                        // here.
                        if (tileRegion.TiledRegion.ParentRegion is FreeBorderRegion)
                        {
                            menuItemAddAvatar.Visible = true;
                            menuItemAddAvatar.Enabled = true;
                            m_menuItemSeparatorGroup.Visible = true;
                        }
					}

                    HalfAperture aperture = region.Surface?.Construction as HalfAperture;
                    // For a region on a one-sided aperture, the faces item shows Nearest faces
                    // together with its separator. For a region on a StandardMural it shows On
                    // mural face without the separator.
                    separatorFaces.Visible = (aperture?.Aperture != null && aperture.Aperture.IsOnesided);
                    if (separatorFaces.Visible)
                    {
                        menuItemFaces.Visible = true;
                        menuItemFaces.Text = CommandsStrings.NEAREST_FACES;
                    }
                    else if (region.Surface?.Construction is StandardMural)
                    {
                        menuItemFaces.Visible = true;
                        menuItemFaces.Text = CommandsStrings.ON_MURAL_FACE;
                    }

					// The drain system properties appear when the region's construction belongs to
					// a ShowerDrainGroup.
					var parentGroup = region?.Surface?.Construction?.Group;
					if (parentGroup != null)
					{
						if (parentGroup is ShowerDrainGroup)
						{
							m_menuItemShowerDrainSystemProperties.Visible = true;
						}
					}
                }

                // Both flags come only from PickActionState and are evaluated for every pick that
                // reaches this branch, including a null pick.
                m_menuItemConvertRegionToTechnical.Visible = itemStorage.IsRegionExtraOptionEnable();
                m_menuItemFitToTileGrid.Visible = itemStorage.IsSurfaceExtraOptionEnable();

				// Tile and textured regions always get an enabled Properties item here. Textured
				// regions also get region properties, faces, drain and group items. Their faces
				// check covers one-sided apertures only and has no StandardMural case.
				if (pickInfo?.PickObject is TexturedRegion || pickInfo?.PickObject is TileRegion)
				{
					m_menuItemProperties.Enabled = true;
					var texturedRegion = pickInfo?.PickObject as TexturedRegion;
					if (texturedRegion != null)
					{
						m_menuItemTileRegionProperties.Visible = true;
                        HalfAperture aperture = texturedRegion.Surface?.Construction as HalfAperture;
                        menuItemFaces.Visible = (aperture?.Aperture != null && aperture.Aperture.IsOnesided);
                        if (menuItemFaces.Visible)
                        {
                            menuItemFaces.Text = CommandsStrings.NEAREST_FACES;
                        }
                        separatorFaces.Visible = menuItemFaces.Visible;

						var parentGroup = texturedRegion.Surface?.Construction?.Group;
						if (parentGroup != null)
						{
							if (parentGroup is ShowerDrainGroup)
							{
								m_menuItemShowerDrainSystemProperties.Visible = true;
							}
						}

                        menuItemSelectGroup.Visible = true;
						menuItemEditGroup.Visible = true;

						RebuildBasketMenus();
					}

                    // Shown only for a textured region that RegionRule accepts in the current work
                    // mode.
                    m_menuItemTexturedRegionProperties.Visible = texturedRegion != null && ((IClickCommand)new RegionRule(texturedRegion)).CheckWorkMode();
                    
                    // Runs only in the constructor modes that showed the item at the top. A master
                    // main region with no slaves offers joining when CanJoin is false, or hides
                    // the item when CanJoin is true. A main region that has slaves or is not
                    // master gets Unjoin surface, and so does a null surface.
                    if (m_menuItemUnjoinSurfaces.Visible)
                    {
                        Surface surface = texturedRegion != null ? texturedRegion.Surface : ((TileRegion)pickInfo?.PickObject).Surface;

						if (surface!=null && surface.MainRegion.IsMaster && surface.MainRegion.Slaves.Count==0)
						{
                            if (!surface.CanJoin)
                            {
                                m_menuItemUnjoinSurfaces.Text = Priteza.Commands.CommandsStrings.CAN_JOIN_OTHER_SURFACE;
                            }
                            else
                            {
                                m_menuItemUnjoinSurfaces.Visible = false;
                            }
						}
						else
						{
                            m_menuItemUnjoinSurfaces.Text = CommandsStrings.UNJOIN_SURFACE;
                        }
					}
				}

                // For a selected mural outside viewer mode, the editing tools come back, except
                // when the mural's connector is a CornerConnector. Connect is always hidden and
                // disabled for murals.
                Mural specializedMuralObject = getSelectedMural();
				if (specializedMuralObject != null && !ViewerMode)
                {
                    SetToolsVisible(!(specializedMuralObject.Connector is CornerConnector));
                    RebuildCustomDatabaseMenu();

                    // Evaluated after SetToolsVisible because that call sets Add avatar's enabled
                    // state to the visibility flag.
                    menuItemAddAvatar.Enabled = SurfaceRule.CanAddAvatar(getSelectedPlacedItem());
                    menuItemConnect.Visible = false;
                    menuItemConnect.Enabled = false;

                    m_menuItemSeparatorGroup.Visible = true;
                    m_menuItemGrouping.Visible = true;
                    var drainGroup = specializedMuralObject.Group != null && specializedMuralObject.Group is ShowerDrainGroup;
                    // Requires an existing group that is not a shower drain group. For example, an
                    // ungrouped mural gets Divide into parts disabled, while the room object
                    // branch enables it for an ungrouped object.
                    m_menuItemDivideIntoParts.Enabled = specializedMuralObject.Group != null && !drainGroup;
                    m_menuItemShowerDrainSystemProperties.Visible = drainGroup;
                    m_menuItemShowIn2D.Enabled = true;
                    m_menuItemDelete.Visible = true;
                    m_menuItemGrouping.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
                    m_menuItemSeparatorCopyPaste.Visible = true;
                    menuItemCornerConnector.Visible = CornerConnectorRule.CheckWorkMode(specializedMuralObject);
                    menuItemShowerDrain.Visible = ShowerDrainRule.CheckWorkMode(specializedMuralObject);
                    // In constructor modes, delete is hidden at this point, though the work-mode
                    // delete section below may show it again. In other modes, Properties is
                    // enabled only for an ungrouped mural that GroupRule accepts.
                    switch (Get.UIManager.WorkMode)
                    {
                        case WorkModes.RoomObjectConstructor:
                        case WorkModes.RegionConstructor:
                        case WorkModes.ConstructionConstructor:
                        case WorkModes.ModuleSurfaceConstructor:
                        case WorkModes.MirrorRegionConstructor:
                        case WorkModes.FreeBorderRegionConstructor:
                        case WorkModes.FloorPlanGroupConstructor:
                            {
                                m_menuItemDelete.Visible = false;
                            }
                            break;
                        default:
                            {
                                m_menuItemProperties.Enabled = (specializedMuralObject.Group == null && ((IClickCommand)new GroupRule()).CheckWorkMode());
                            }
                            break;
                    }
                }
            }

            // Light picks get the on/off and drop-shadow toggles, whose enabled and checked states
            // come from LightEnabledRule and LightCheckRule. Delete is always visible for a light,
            // but enabled only when LightCommands.IsActivated returns true.
            if (pickInfo?.PickObject is Light)
            {
                m_menuItemSeparatorOnOff.Visible = true;
                m_menuItemOnOffLight.Visible = true;
                IClickCommand switchOnLight = new LightEnabledRule();
                m_menuItemOnOffLight.Enabled = switchOnLight.CheckWorkMode();
                m_menuItemOnOffLight.Checked = switchOnLight.Checked();

                m_menuItemLightDropShadow.Visible = true;
                IClickCommand switchOfLight = new LightCheckRule();
                m_menuItemLightDropShadow.Enabled = switchOfLight.CheckWorkMode();
                m_menuItemLightDropShadow.Checked = switchOfLight.Checked();

                // Chained assignment: grouping visibility, the group separator and grouping's
                // enabled state all take the result of one check.
                m_menuItemGrouping.Visible = m_menuItemSeparatorGroup.Visible = m_menuItemGrouping.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
				m_menuItemDelete.Visible=true;
				m_menuItemDelete.Enabled=LightCommands.IsActivated(pickInfo?.PickObject as Light, false);
				m_menuItemProperties.Enabled=true;
			}
			else
			{
				m_menuItemSeparatorOnOff.Visible = false;
				m_menuItemOnOffLight.Visible = false;
				m_menuItemLightDropShadow.Visible = false;
			}

			// The hidden-objects list is rebuilt on each opening. Old entries are disposed first,
			// then one entry is added per hidden element.
			m_menuItemShowHiddenObjectsList.Visible = false;
            ClearHiddenItems();
            switch(Get.UIManager.WorkMode)
            {
                case WorkModes.FloorConstructor:
                    {
                        int count = HiddenWallsManager.Instance.HiddenWallsCount();
                        // For example, a count of 0 keeps the plain text and hides the item, while
                        // a count of 3 shows it as the text followed by " (3)".
                        m_menuItemShowHiddenObjects.Text = count == 0 ? ViewerStrings.SHOW_HIDDEN_WALLS : string.Format("{0} ({1})", ViewerStrings.SHOW_HIDDEN_WALLS, count);
                        m_menuItemShowHiddenObjects.Visible = count > 0;
                    }
                    break;
                default:
                    {
                        // The two counts differ only in the flag passed. The list submenu appears
                        // when either count is positive, but Show hidden objects appears only for
                        // a positive count.
                        int count = HiddenElementsManager.Instance.HiddenObjectsCount(false);
                        int countForAll = HiddenElementsManager.Instance.HiddenObjectsCount(true);
                        m_menuItemShowHiddenObjects.Text = count == 0 ? ViewerStrings.SHOW_HIDDEN_OBJECTS : ViewerStrings.SHOW_HIDDEN_OBJECTS + " (" + count + ")";
                        m_menuItemShowHiddenObjects.Visible = count > 0;
                        if (count > 0 || countForAll > 0 )
                        {
                            m_menuItemShowHiddenObjectsList.Visible = true;
                            // Walks every level, room, room object and mural of the current
                            // building. Each hidden element becomes an entry whose Tag holds that
                            // element, and ClearHiddenItems releases the Tag again on the next
                            // opening.
                            foreach(Level level in Get.CurBuilding.Levels)
                            {
                                foreach(Room room in level.Rooms)
                                {
                                    foreach(RoomObject roomObject in room.RoomObjects)
                                    {
                                        if (roomObject.Hidden)
                                        {
                                            AdvancedMenuItem menuItem = new AdvancedMenuItem(roomObject.Name, new System.EventHandler(OnRestoreElementClick));
                                            menuItem.Tag = roomObject;
                                            menuItem.Name = "menuItemShowHiddenObject";
                                            menuItem.AccessibleDescription = "View3D";
                                            m_menuItemShowHiddenObjectsList.MenuItems.Add(menuItem);
                                        }
                                    }
                                    foreach(Mural mural in room.Murals)
                                    {
                                        if (mural.Hidden)
                                        {
                                            // Mural entries take their display name from a
                                            // MuralShell wrapper rather than a Name property.
                                            string name = new MuralShell(mural).GetName();
                                            AdvancedMenuItem menuItemMural = new AdvancedMenuItem(name, new System.EventHandler(OnRestoreElementClick));
                                            menuItemMural.Tag = mural;
                                            menuItemMural.Name = "menuItemShowHiddenMurals";
                                            menuItemMural.AccessibleDescription = "View3D";
                                            m_menuItemShowHiddenObjectsList.MenuItems.Add(menuItemMural);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // Hide applies to room objects and their geometry, group objects, countertop murals,
            // and regions on a mural surface. It also applies to regions on a wall in the floor
            // constructor, where the text becomes Hide wall.
            Priteza.Datamodel.Regions.Region surfaceMural = SceneLookup.GetRegionOf(pickInfo?.PickObject);
            bool surfaceIsMural = surfaceMural != null
                && surfaceMural.Surface != null
                && surfaceMural.Surface.Construction is Mural;

            TileRegion regionForMural=pickInfo?.PickObject as TileRegion;
            bool regionIsSurfaceMural = regionForMural != null && regionForMural.Surface != null
                && regionForMural.Surface.Construction is Mural;

            // Counts as a wall region only in the floor constructor, and only when the textured,
            // tiled or tile region's construction is a Wall.
            bool isWallDeleteEnable = Get.UIManager.WorkMode == (WorkModes.FloorConstructor)
                && ((pickInfo?.PickObject is TexturedRegion && ((TexturedRegion)pickInfo?.PickObject).Surface.Construction is Wall) ||
                    (pickInfo?.PickObject is TiledRegion && ((TiledRegion)pickInfo?.PickObject).Surface.Construction is Wall) ||
                    (pickInfo?.PickObject is TileRegion && ((TileRegion)pickInfo?.PickObject).Surface.Construction is Wall));

            bool weCanDeleteMural = pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is TransformableRoomObjectGeometry ||
                                    pickInfo?.PickObject is GroupObject || surfaceIsMural || regionIsSurfaceMural || isWallDeleteEnable || pickInfo?.PickObject is Priteza.Datamodel.Architect.Murals.CounterTopMural;
            m_menuItemHideObject.Visible = weCanDeleteMural;
            m_menuItemHideObject.Text = isWallDeleteEnable ? CommandsStrings.HIDE_WALL : FrameworkStrings.HIDE;
            // The separator shows when any of its three neighbouring items is visible.
            m_menuItemSeparatorHideObject.Visible = (m_menuItemShowHiddenObjects.Visible || m_menuItemHideObject.Visible || m_menuItemShowIn2D.Visible);

            menuItemRotateGeometry.Visible = itemStorage.IsRotateGeometryOptionEnable();
            menuItemShowBoundingBox.Visible = itemStorage.IsShowBoundingBoxOptionEnable();
            // The geometry separator follows the rotate and bounding-box items and shows when
            // either one does.
            separatorGeometry.Visible = (menuItemRotateGeometry.Visible || menuItemShowBoundingBox.Visible);

			// For regions on counter, ceiling or floor surfaces of a grouped mural, the group
			// items are shown even when earlier branches hid them.
			if ( pickInfo?.PickObject is TexturedRegion ||  pickInfo?.PickObject is TileRegion )
			{
				Surface surface = null;
				TexturedRegion texturedRegion = pickInfo?.PickObject as TexturedRegion;
				TileRegion tileRegion = pickInfo?.PickObject as TileRegion;
                if (texturedRegion != null) surface = texturedRegion.Surface; else surface = tileRegion.Surface;
                if (surface != null)
					if ( surface.Type==SurfaceType.Counter || surface.Type==SurfaceType.Ceiling || surface.Type==SurfaceType.Floor)
					{
						Mural mural=surface.Construction as Mural;
						if(mural!=null)
						{
							if ( mural.Group!=null)
							{
								menuItemSelectGroup.Visible = true;
								menuItemEditGroup.Visible = true;
							}
						}
					}
                if (surface != null)
                {
                    // In furniture view-only and plume pipe modes, a region on a non-horizontal
                    // EmptyAperture offers creating a light inside the aperture. ApertureRule
                    // gives its enabled state, and the editing separator is turned on when the
                    // option shows.
                    if (Get.UIManager.WorkMode == WorkModes.FurnitureViewOnlyMode || Get.UIManager.WorkMode == WorkModes.PlumePipeConstructor)
                    {
                        HalfAperture half = surface.Construction as HalfAperture;
                        if (half != null)
                        {
                            Aperture aperture = half.Aperture;
                            bool addPlumeOption = aperture != null && !aperture.IsHorizontal() && aperture is EmptyAperture;
                            m_menuItemCreateLightInsideAperture.Visible = addPlumeOption;
                            if (addPlumeOption) m_separatorEditing.Visible = true;
                            m_menuItemCreateLightInsideAperture.Enabled = ApertureRule.CheckWorkMode(aperture);
                        }
                    }
                }
			}
			// Both flags come from PickActionState and are set for every pick, replacing the text
			// set during the reset only in visibility.
			m_menuItemDeleteWallRegions.Visible=itemStorage.IsDeleteRegionOptionEnable();
			m_menuItemMergeRegions.Visible=itemStorage.IsMergeRegionOptionEnable();

			Edge edge = pickInfo?.PickObject as Edge;
			// For edges, the overlap type item is visible only when the edge has an overlap. For
			// any other pick it stays hidden from the reset.
			if(edge!=null)
				m_menuItemChangeOverlapType.Visible=(edge.Overlap!=null);

            // In these constructor modes, objects, apertures and geometry get plain Delete with
            // Del. For anything else, DeleteRule, if it accepts the current mode, supplies the
            // text and shortcut. This overrides earlier branches: a mural whose delete was hidden
            // above can reappear here.
            if (Get.UIManager.WorkMode == WorkModes.ModuleSurfaceConstructor || Get.UIManager.WorkMode == WorkModes.MirrorRegionConstructor 
                || Get.UIManager.WorkMode == WorkModes.ConstructionConstructor || Get.UIManager.WorkMode == WorkModes.RoomObjectConstructor || Get.UIManager.WorkMode == WorkModes.FloorPlanGroupConstructor)
            {
                if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is TransformableGeometry)
                {
                    m_menuItemDelete.Visible = true;
                    m_menuItemDelete.Text=Priteza.Framework.FrameworkStrings.DELETE;
                    m_menuItemDelete.Shortcut = Shortcut.Del;
                }
                else
                {
                    IClickCommand deleteRegionDescriptor = new DeleteRule();

			        if(deleteRegionDescriptor.CheckWorkMode())
			        {
                        m_menuItemDelete.Visible=true;
				        m_menuItemDelete.Text=deleteRegionDescriptor.DisplayName();
				        m_menuItemDelete.Shortcut=deleteRegionDescriptor.Shortcut();
			        }
                }

                // Moving the region-tiles item to Shift+Del keeps it from sharing Del with the
                // delete item in these two modes.
                if (Get.UIManager.WorkMode == WorkModes.RoomObjectConstructor || Get.UIManager.WorkMode == WorkModes.ConstructionConstructor)
                {
                    m_menuItemDeleteRegionTiles.Shortcut = Shortcut.ShiftDel;
                }
            }
            else if (Get.UIManager.WorkMode == WorkModes.RegionConstructor)
            {
                // The region constructor follows the same pattern with DeleteRuleAlt. Modes
                // outside both lists keep the delete state set by the branches above.
                if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is TransformableGeometry)
                {
                    m_menuItemDelete.Visible = true;
                    m_menuItemDelete.Text=Priteza.Framework.FrameworkStrings.DELETE;
                    m_menuItemDelete.Shortcut = Shortcut.Del;
                }
                else
                {
                    IClickCommand deleteRegionDescriptor = new DeleteRuleAlt();
			        if(deleteRegionDescriptor.CheckWorkMode())
			        {
                        m_menuItemDelete.Visible = true;
				        m_menuItemDelete.Text=deleteRegionDescriptor.DisplayName();
				        m_menuItemDelete.Shortcut=deleteRegionDescriptor.Shortcut();
			        }
                }
            }

			// Returns the enabled flag and, through message, the item's text in one call.
			// getSelectedMural is passed as a delegate rather than as a value.
			m_menuItemConvertIntoMural.Enabled = itemStorage.IsTiledRegionMuralOptionEnable(new Func<Mural>(getSelectedMural), out string message);
			m_menuItemConvertIntoMural.Text = message;

			m_menuItemDeleteRegionTiles.Visible = itemStorage.IsDeleteSingleRegionOptionEnable();
            
            menuItemFloorConstructor.Enabled = IsFloorConstructorAvailable();

            if (pickInfo?.PickObject is Edge)
            {
                m_menuItemSeparatorCopyPaste.Visible = true;
			}

            if ( Get.UIManager.WorkMode == WorkModes.FurnitureViewOnlyMode)
			{
                // In furniture view-only mode, the copy/paste separator shows when
                // ApertureSelection finds an object to select from the pick.
                ApertureSelection hitObject = new ApertureSelection(pickInfo?.PickObject, false);
                if (hitObject.ObjectToSelect != null)
                    m_menuItemSeparatorCopyPaste.Visible = true;
            }

            // The autohide toggle targets the picked RoomObject, or the RoomObject that owns a
            // picked TransformableGeometry, and otherwise the selected mural. With no target the
            // item is hidden and its checked state is left unchanged.
            RoomObject roomObjToCheck = pickInfo?.PickObject as RoomObject;
            if (pickInfo != null && roomObjToCheck == null)
            {
                TransformableGeometry transformableGeometry = pickInfo?.PickObject as TransformableGeometry;
                if (transformableGeometry != null)
                {
                    roomObjToCheck = transformableGeometry.Parent as RoomObject;
                }
            }

            RoomElement res = roomObjToCheck;
            if (res == null)
            {
                res = getSelectedMural();
            }
            m_menuItemDisableAutohideObject.Visible = (res != null);
            if (res != null)
            {
                m_menuItemDisableAutohideObject.Checked = res.DisabledAutohide;
            }
            m_menuItemDisableAutohideObject.Text = Priteza.Framework.FrameworkStrings.DISABLE_AUTOHIDE;

            menuItemCurrentRoom.Enabled = Get.CurRoom != null ;
            // Room objects needs a current room that holds at least one object. With an empty room
            // it is disabled even when the room object branch enabled it.
            menuItemRoomObjects.Enabled = Get.CurRoom != null && Get.CurRoom.RoomObjects.Count > 0;

			// The Additional submenu, hidden during the reset, shows as soon as any child is
			// visible. If every child is hidden, it stays hidden.
			foreach(MenuItem o in menuItemAdditional.MenuItems)
			{
				if(o.Visible)
				{
					menuItemAdditional.Visible = true;
					break;
				}
			}

            // Check states are refreshed and OnViewMenuPopup runs before the menu is shown, the
            // same final order as the consultation path.
            UpdateMenuCheckStates();
			OnViewMenuPopup(this, EventArgs.Empty);
			m_contextMenu3dProperties.Show(this,location);
		}

        /// <summary>
        /// Iterates a snapshot of the list so the live collection can change while items are
        /// disposed. Each entry's click handler is removed and its Tag cleared, so the entry no
        /// longer references the model element.
        /// </summary>
        private void ClearHiddenItems()
        {
            foreach (MenuItem menuItem in new System.Collections.ArrayList(m_menuItemShowHiddenObjectsList.MenuItems))
            {
                if (menuItem != null)
                {
                    menuItem.Click -= new System.EventHandler(OnRestoreElementClick);
                    menuItem.Tag = null;
                    menuItem.Dispose();
                }
            }
            m_menuItemShowHiddenObjectsList.MenuItems.Clear();
        }

        /// <summary>
        /// Turns the viewpoint, animation and full-screen items back on after ShowContextMenu hid
        /// all top-level items. A picked TileRegion also gets the database and select-tile items.
        /// </summary>
        private void ShowConsultationItems()
        {
            m_menuItemTopViewpoint.Visible = true;
            m_menuItemCenterViewpoint.Visible = true;
            m_menuItemOtherViewpoints.Visible = true;
            m_menuItemFlyAroundRoom.Visible = true;
            m_menuItemAnimate.Visible = true;
            m_menuItemAnimateOpenCloseAllObjects.Visible = true;

            m_menuItemFullScreen.Visible = true;
            if (currentPick?.PickObject is TileRegion)
            {
                m_menuItemShowObjectInDatabase.Visible = true;
                m_menuItemSelectTile.Visible = true;
            }
        }

        /// <summary>
        /// Sets both Visible and Enabled of the editing tools to vis, so a caller that needs a
        /// visible but disabled tool must change Enabled afterwards. Hole is hidden for either
        /// value and must be set by the caller after this call.
        /// </summary>
        private void SetToolsVisible(bool vis)
        {
            m_separatorEditing.Visible = vis;
            m_menuItemEditObject.Visible = vis;
            m_menuItemEditObject.Enabled = vis;
            m_menuItemMirrorObject.Visible = vis;
            m_menuItemMirrorObject.Enabled = vis;
            m_menuItemDivideIntoParts.Visible = vis;
            m_menuItemDivideIntoParts.Enabled = vis;
            m_menuItemReleaseWater.Visible = vis;
            m_menuItemReleaseWater.Enabled = vis;
            m_menuItemSaveToLibrary.Visible = vis;
            m_menuItemSaveToLibrary.Enabled = vis;
            menuItemConnect.Visible = vis;
            menuItemConnect.Enabled = vis;
            menuItemAddAvatar.Visible = vis;
            menuItemAddAvatar.Enabled = vis;
            menuItemHole.Visible = false;
        }
    }
}
