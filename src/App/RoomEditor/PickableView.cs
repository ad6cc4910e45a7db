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
        public void ShowContextMenu(Point location)
        {
            if(!Visible)
            {
                return;
            }

			for(int i=0; i<m_contextMenu3dProperties.MenuItems.Count; i++)
			{
				m_contextMenu3dProperties.MenuItems[i].Visible = ! Get.UIManager.ConsultationMode;
			}

			if (Get.UIManager.ConsultationMode)
			{
                ShowConsultationItems();
				OnViewMenuPopup(this, EventArgs.Empty);
				m_contextMenu3dProperties.Show(this, location);
				return;
			}

            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.RoomObjectConstructor:
                case WorkModes.RegionConstructor:
                case WorkModes.ConstructionConstructor:
                case WorkModes.ModuleSurfaceConstructor:
                case WorkModes.MirrorRegionConstructor:
                    {
                        separatorSelection.Visible = true;
                        menuItemJoinSurface.Visible = true;
                        menuItemJoinSurface.Enabled = true;
                    }
                    break;
                default:
                    {
                        separatorSelection.Visible = false;
                        menuItemJoinSurface.Visible = false;
                        menuItemJoinSurface.Enabled = false;
                    }
                    break;
            }
            PickInfo pickInfo = currentPick;
            separatorGroup.Visible = false;

            menuItemTiledRegionGroup.Visible = false;
            menuItemTiledRegionGroup.Enabled = false;

			separatorFaces.Visible=false;
			menuItemAdditional.Visible=false;
			menuItemFaces.Visible=false;
			menuItemShowerDrain.Visible=false;
			menuItemCornerConnector.Visible=false;
			menuItemTiledRegionOptions.Visible=false;
            menuItemRegionSettings.Visible = false;
			menuItemSelectGroup.Visible=false;
			menuItemEditGroup.Visible=false;
			separatorObject.Visible = false;
			separatorTile.Visible = false;
			menuItemShowInLibrary.Visible = false;
			menuItemObjectInfo.Visible=false;
			menuItemObjectOptions.Visible=false;
			menuItemTileOptions.Visible=false;
			menuItemTileInfo.Visible=false;
			menuItemObjectSettings.Visible=false;
			menuItemSaveToCustomDatabase.Visible=false;
			menuItemShowInBrowser.Visible=false;
			menuItemItemVariations.Visible=false;
			menuItemObjectLightOn.Visible=false;
			menuItemObjectLightOff.Visible=false;
			menuItemTileExtra.Visible=false;
			menuItemSurfaceExtra.Visible=false;
			menuItemRegionExtra.Visible=false;
			menuItemRegionRule.Visible=false;
            SetToolsVisible(false);

            menuItemDelete.Text = FrameworkStrings.DELETE;
            menuItemDelete.Visible = false;
            menuItemDelete.Shortcut = Shortcut.Del;
            menuItemDeleteRegion.Visible = false;
            menuItemDeleteRegion.Shortcut = Shortcut.Del;

            menuItemDeleteWallRegions.Text = CommandsStrings.DELETE_WALL_REGIONS;
            menuItemDeleteWallRegions.Visible = false;

            menuItemMergeRegions.Text = CommandsStrings.MERGE_REGIONS;
            menuItemMergeRegions.Visible = false;

            menuItemEdgeOverlap.Visible=false;
            menuItemObjectView.Enabled = false;
            menuItemRoomObjects.Enabled = false;
            menuItemPlumePipe.Visible = false;
			menuItemShowerDrainGroup.Visible = false;
            if (ViewerMode)
            {
                menuItemMural.Visible = false;
                menuItemFloorConstructor.Visible = false;
                menuItemViewerExtra.Visible = false;
                menuItemObjectView.Enabled = (pickInfo != null && pickInfo.PickObject is RoomObject);
                pickInfo = null;
            }

            PickActionState itemStorage = new PickActionState(this, pickInfo != null ? pickInfo.PickObject : null);
            menuItem3DObject.Visible = itemStorage.Has3DObject((pickInfo?.PickObject as RoomObject));
            if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is TransformableRoomObjectGeometry)
            {
                menuItemProperties.Enabled = true;
                menuItemProperties.Text = CommandsStrings.PROPERTIES;
                menuItemObjectView.Enabled = true;
                menuItemRoomObjects.Enabled = true;

                menuItemSelectGroup.Visible = true;
                menuItemEditGroup.Visible = true;
                separatorObject.Visible = true;
                RebuildBasketMenus();

                menuItemDelete.Visible = getSelectedElement() != null;

                RoomObject roomObject = getSelectedRoomObject();
                if (roomObject != null)
                {
                    menuItemShowInLibrary.Visible = true;
                    menuItemObjectInfo.Visible = true;
                    menuItemObjectOptions.Visible = true;
                    menuItemObjectSettings.Visible = true;
                    menuItemItemVariations.Visible = true;
                    menuItemItemVariations.Text = FrameworkStrings.CM_ARGE_ITEM_VARIATIONS;
                    if (roomObject.HasObjectLight())
                    {
                        RoomObjectLight objectLitght = RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject);
                        if (objectLitght != null)
                        {
                            menuItemObjectLightOff.Visible = objectLitght.IsEnabled;
                            menuItemObjectLightOn.Visible = !menuItemObjectLightOff.Visible;
                        }
                    }
                }
                if (roomObject == null)
                {
                    roomObject = getSelectedElement();
                }
                separatorGroup.Visible = true;
                menuItemTiledRegionGroup.Visible = true;
                var group = roomObject?.Group != null;
                menuItemTiledRegionGroup.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
                bool isDrainGroup = group && roomObject.Group is ShowerDrainGroup;

                SetToolsVisible(true);

                RebuildCustomDatabaseMenu();
                m_menuItemDivideIntoParts.Enabled = !isDrainGroup;

                var isElementForConnectionFound = roomObject != null && ConnectorPlacer.ElementForConnectionFound(roomObject);
                menuItemConnect.Enabled = isElementForConnectionFound;
                menuItemHole.Visible = roomObject != null && (ConnectorPlacer.FloorHasWalls(roomObject) || ConnectorPlacer.FloorHasCeiling(roomObject));

                menuItemShowerDrainGroup.Visible = isDrainGroup;
                menuItemAddAvatar.Enabled = SurfaceRule.CanAddAvatar(getSelectedPlacedItem());

                menuItemAddAvatar.Enabled = menuItemAddAvatar.Enabled && !(pickInfo.PickObject is Priteza.Datamodel.Architect.Billboard);

                separatorSelection.Visible = true;
            }
            else if (pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is Priteza.Geom3D.Objects3d.TranslatableGeometry)
            {
                menuItemTiledRegionGroup.Visible = menuItemTiledRegionGroup.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
				menuItemProperties.Enabled = true;
                menuItemProperties.Text = ViewerStrings.CM_DOOR_WINDOW_CONSTRUCTOR;
                separatorSelection.Visible = true;
                menuItemDelete.Visible = ((IClickCommand)new WorkModeRule()).CheckWorkMode();

                Mural muralObject = SceneLookup.GetMuralOf(pickInfo?.PickObject);
                menuItemSelectGroup.Visible = menuItemEditGroup.Visible = muralObject != null && muralObject.Group != null;
            }
            else
            {
                menuItemProperties.Enabled = false;
				menuItemProperties.Text = ViewerStrings.CM_PROPERTIES;

                if (pickInfo?.PickObject is TileRegion)
                {
                    bool correctParrent = true;
                    TileRegion region = (TileRegion)pickInfo?.PickObject;
                    if ((Get.UIManager.WorkMode == WorkModes.MuralConstructor && region.Surface.Construction is Mural)
                        || (Get.UIManager.WorkMode == WorkModes.FloorConstructor && region.Surface.Construction is Wall))
                    {
                        correctParrent = false; 
                    }

					if(correctParrent)
					{
                        menuItemProperties.Text = CommandsStrings.TILE_PROPERTIES;
                        menuItemSaveToCustomDatabase.Text = CommandsStrings.SAVE_TO_CUSTOM_DATABASE;
                        menuItemShowInLibrary.Visible = true;
                        menuItemSelectGroup.Visible = true;
                        menuItemSaveToCustomDatabase.Visible = true;
                        menuItemShowInBrowser.Visible = true;
                        menuItemTileOptions.Visible = true;
                        menuItemTileInfo.Visible = true;
                        menuItemEditGroup.Visible = true;
                        separatorTile.Visible = true;
                        RebuildBasketMenus();
                        menuItemTileExtra.Visible = true;
                        if ((pickInfo?.PickObject as TileRegion).Tile is Parquet)
                        {
                            menuItemShowInBrowser.Text = FrameworkStrings.SHOW_PARQUET_IN_BROWSER;
                        }
                        else
                        {
                            menuItemShowInBrowser.Text = FrameworkStrings.SHOW_TILE_IN_BROWSER;
                            menuItemProperties.Enabled = true;
                        }
                    }
					TileRegion tileRegion = (TileRegion)pickInfo?.PickObject;
					if (tileRegion.TiledRegion != null)
					{
						menuItemEquidistantTiles.Visible=TiledRegionHorizontalHandler.CanContainEquidistantTiles(tileRegion.TiledRegion);
						menuItemMirrorTiles.Visible=TiledRegionFlagRule.CanContainMirrorTiles(tileRegion.TiledRegion);
						menuItemTiledRegionOptions.Visible=(menuItemEquidistantTiles.Visible || menuItemMirrorTiles.Visible);

                        menuItemRegionSettings.Visible = true;

                        separatorGroup.Visible = true;
                        if (tileRegion.TiledRegion.ParentRegion is FreeBorderRegion)
                        {
                            menuItemAddAvatar.Visible = true;
                            menuItemAddAvatar.Enabled = true;
                            separatorGroup.Visible = true;
                        }
					}

                    HalfAperture aperture = region.Surface?.Construction as HalfAperture;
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

					var parentGroup = region?.Surface?.Construction?.Group;
					if (parentGroup != null)
					{
						if (parentGroup is ShowerDrainGroup)
						{
							menuItemShowerDrainGroup.Visible = true;
						}
					}
                }

                menuItemRegionExtra.Visible = itemStorage.IsRegionExtraOptionEnable();
                menuItemSurfaceExtra.Visible = itemStorage.IsSurfaceExtraOptionEnable();

				if (pickInfo?.PickObject is TexturedRegion || pickInfo?.PickObject is TileRegion)
				{
					menuItemProperties.Enabled = true;
					var texturedRegion = pickInfo?.PickObject as TexturedRegion;
					if (texturedRegion != null)
					{
						menuItemRegionSettings.Visible = true;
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
								menuItemShowerDrainGroup.Visible = true;
							}
						}

                        menuItemSelectGroup.Visible = true;
						menuItemEditGroup.Visible = true;

						RebuildBasketMenus();
					}

                    menuItemRegionRule.Visible = texturedRegion != null && ((IClickCommand)new RegionRule(texturedRegion)).CheckWorkMode();
                    
                    if (menuItemJoinSurface.Visible)
                    {
                        Surface surface = texturedRegion != null ? texturedRegion.Surface : ((TileRegion)pickInfo?.PickObject).Surface;

						if (surface!=null && surface.MainRegion.IsMaster && surface.MainRegion.Slaves.Count==0)
						{
                            if (!surface.CanJoin)
                            {
                                menuItemJoinSurface.Text = Priteza.Commands.CommandsStrings.CAN_JOIN_OTHER_SURFACE;
                            }
                            else
                            {
                                menuItemJoinSurface.Visible = false;
                            }
						}
						else
						{
                            menuItemJoinSurface.Text = CommandsStrings.UNJOIN_SURFACE;
                        }
					}
				}

                Mural specializedMuralObject = getSelectedMural();
				if (specializedMuralObject != null && !ViewerMode)
                {
                    SetToolsVisible(!(specializedMuralObject.Connector is CornerConnector));
                    RebuildCustomDatabaseMenu();

                    menuItemAddAvatar.Enabled = SurfaceRule.CanAddAvatar(getSelectedPlacedItem());
                    menuItemConnect.Visible = false;
                    menuItemConnect.Enabled = false;

                    separatorGroup.Visible = true;
                    menuItemTiledRegionGroup.Visible = true;
                    var drainGroup = specializedMuralObject.Group != null && specializedMuralObject.Group is ShowerDrainGroup;
                    m_menuItemDivideIntoParts.Enabled = specializedMuralObject.Group != null && !drainGroup;
                    menuItemShowerDrainGroup.Visible = drainGroup;
                    menuItemObjectView.Enabled = true;
                    menuItemDelete.Visible = true;
                    menuItemTiledRegionGroup.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
                    separatorSelection.Visible = true;
                    menuItemCornerConnector.Visible = CornerConnectorRule.CheckWorkMode(specializedMuralObject);
                    menuItemShowerDrain.Visible = ShowerDrainRule.CheckWorkMode(specializedMuralObject);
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
                                menuItemDelete.Visible = false;
                            }
                            break;
                        default:
                            {
                                menuItemProperties.Enabled = (specializedMuralObject.Group == null && ((IClickCommand)new GroupRule()).CheckWorkMode());
                            }
                            break;
                    }
                }
            }

            if (pickInfo?.PickObject is Light)
            {
                separatorLight.Visible = true;
                menuItemSwitchOnLight.Visible = true;
                IClickCommand switchOnLight = new LightEnabledRule();
                menuItemSwitchOnLight.Enabled = switchOnLight.CheckWorkMode();
                menuItemSwitchOnLight.Checked = switchOnLight.Checked();

                menuItemSwitchOffLight.Visible = true;
                IClickCommand switchOfLight = new LightCheckRule();
                menuItemSwitchOffLight.Enabled = switchOfLight.CheckWorkMode();
                menuItemSwitchOffLight.Checked = switchOfLight.Checked();

                menuItemTiledRegionGroup.Visible = separatorGroup.Visible = menuItemTiledRegionGroup.Enabled = itemStorage.IsTiledRegionGroupOptionEnable();
				menuItemDelete.Visible=true;
				menuItemDelete.Enabled=LightCommands.IsActivated(pickInfo?.PickObject as Light, false);
				menuItemProperties.Enabled=true;
			}
			else
			{
				separatorLight.Visible = false;
				menuItemSwitchOnLight.Visible = false;
				menuItemSwitchOffLight.Visible = false;
			}

			menuItemHiddenObjects.Visible = false;
            ClearHiddenItems();
            switch(Get.UIManager.WorkMode)
            {
                case WorkModes.FloorConstructor:
                    {
                        int count = HiddenWallsManager.Instance.HiddenWallsCount();
                        menuItemShowHidden.Text = count == 0 ? ViewerStrings.SHOW_HIDDEN_WALLS : string.Format("{0} ({1})", ViewerStrings.SHOW_HIDDEN_WALLS, count);
                        menuItemShowHidden.Visible = count > 0;
                    }
                    break;
                default:
                    {
                        int count = HiddenElementsManager.Instance.HiddenObjectsCount(false);
                        int countForAll = HiddenElementsManager.Instance.HiddenObjectsCount(true);
                        menuItemShowHidden.Text = count == 0 ? ViewerStrings.SHOW_HIDDEN_OBJECTS : ViewerStrings.SHOW_HIDDEN_OBJECTS + " (" + count + ")";
                        menuItemShowHidden.Visible = count > 0;
                        if (count > 0 || countForAll > 0 )
                        {
                            menuItemHiddenObjects.Visible = true;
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
                                            menuItemHiddenObjects.MenuItems.Add(menuItem);
                                        }
                                    }
                                    foreach(Mural mural in room.Murals)
                                    {
                                        if (mural.Hidden)
                                        {
                                            string name = new MuralShell(mural).GetName();
                                            AdvancedMenuItem menuItemMural = new AdvancedMenuItem(name, new System.EventHandler(OnRestoreElementClick));
                                            menuItemMural.Tag = mural;
                                            menuItemMural.Name = "menuItemShowHiddenMurals";
                                            menuItemMural.AccessibleDescription = "View3D";
                                            menuItemHiddenObjects.MenuItems.Add(menuItemMural);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            Priteza.Datamodel.Regions.Region surfaceMural = SceneLookup.GetRegionOf(pickInfo?.PickObject);
            bool surfaceIsMural = surfaceMural != null
                && surfaceMural.Surface != null
                && surfaceMural.Surface.Construction is Mural;

            TileRegion regionForMural=pickInfo?.PickObject as TileRegion;
            bool regionIsSurfaceMural = regionForMural != null && regionForMural.Surface != null
                && regionForMural.Surface.Construction is Mural;

            bool isWallDeleteEnable = Get.UIManager.WorkMode == (WorkModes.FloorConstructor)
                && ((pickInfo?.PickObject is TexturedRegion && ((TexturedRegion)pickInfo?.PickObject).Surface.Construction is Wall) ||
                    (pickInfo?.PickObject is TiledRegion && ((TiledRegion)pickInfo?.PickObject).Surface.Construction is Wall) ||
                    (pickInfo?.PickObject is TileRegion && ((TileRegion)pickInfo?.PickObject).Surface.Construction is Wall));

            bool weCanDeleteMural = pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is TransformableRoomObjectGeometry ||
                                    pickInfo?.PickObject is GroupObject || surfaceIsMural || regionIsSurfaceMural || isWallDeleteEnable || pickInfo?.PickObject is Priteza.Datamodel.Architect.Murals.CounterTopMural;
            menuItemHide.Visible = weCanDeleteMural;
            menuItemHide.Text = isWallDeleteEnable ? CommandsStrings.HIDE_WALL : FrameworkStrings.HIDE;
            separatorHide.Visible = (menuItemShowHidden.Visible || menuItemHide.Visible || menuItemObjectView.Visible);

            menuItemRotateGeometry.Visible = itemStorage.IsRotateGeometryOptionEnable();
            menuItemShowBoundingBox.Visible = itemStorage.IsShowBoundingBoxOptionEnable();
            separatorGeometry.Visible = (menuItemRotateGeometry.Visible || menuItemShowBoundingBox.Visible);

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
                    if (Get.UIManager.WorkMode == WorkModes.FurnitureViewOnlyMode || Get.UIManager.WorkMode == WorkModes.PlumePipeConstructor)
                    {
                        HalfAperture half = surface.Construction as HalfAperture;
                        if (half != null)
                        {
                            Aperture aperture = half.Aperture;
                            bool addPlumeOption = aperture != null && !aperture.IsHorizontal() && aperture is EmptyAperture;
                            menuItemPlumePipe.Visible = addPlumeOption;
                            if (addPlumeOption) separatorGroupParts.Visible = true;
                            menuItemPlumePipe.Enabled = ApertureRule.CheckWorkMode(aperture);
                        }
                    }
                }
			}
			menuItemDeleteWallRegions.Visible=itemStorage.IsDeleteRegionOptionEnable();
			menuItemMergeRegions.Visible=itemStorage.IsMergeRegionOptionEnable();

			Edge edge = pickInfo?.PickObject as Edge;
			if(edge!=null)
				menuItemEdgeOverlap.Visible=(edge.Overlap!=null);

            if (Get.UIManager.WorkMode == WorkModes.ModuleSurfaceConstructor || Get.UIManager.WorkMode == WorkModes.MirrorRegionConstructor 
                || Get.UIManager.WorkMode == WorkModes.ConstructionConstructor || Get.UIManager.WorkMode == WorkModes.RoomObjectConstructor || Get.UIManager.WorkMode == WorkModes.FloorPlanGroupConstructor)
            {
                if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is TransformableGeometry)
                {
                    menuItemDelete.Visible = true;
                    menuItemDelete.Text=Priteza.Framework.FrameworkStrings.DELETE;
                    menuItemDelete.Shortcut = Shortcut.Del;
                }
                else
                {
                    IClickCommand deleteRegionDescriptor = new DeleteRule();

			        if(deleteRegionDescriptor.CheckWorkMode())
			        {
                        menuItemDelete.Visible=true;
				        menuItemDelete.Text=deleteRegionDescriptor.DisplayName();
				        menuItemDelete.Shortcut=deleteRegionDescriptor.Shortcut();
			        }
                }

                if (Get.UIManager.WorkMode == WorkModes.RoomObjectConstructor || Get.UIManager.WorkMode == WorkModes.ConstructionConstructor)
                {
                    menuItemDeleteRegion.Shortcut = Shortcut.ShiftDel;
                }
            }
            else if (Get.UIManager.WorkMode == WorkModes.RegionConstructor)
            {
                if (pickInfo?.PickObject is RoomObject || pickInfo?.PickObject is Aperture || pickInfo?.PickObject is RotatableGeometry || pickInfo?.PickObject is TransformableGeometry)
                {
                    menuItemDelete.Visible = true;
                    menuItemDelete.Text=Priteza.Framework.FrameworkStrings.DELETE;
                    menuItemDelete.Shortcut = Shortcut.Del;
                }
                else
                {
                    IClickCommand deleteRegionDescriptor = new DeleteRuleAlt();
			        if(deleteRegionDescriptor.CheckWorkMode())
			        {
                        menuItemDelete.Visible = true;
				        menuItemDelete.Text=deleteRegionDescriptor.DisplayName();
				        menuItemDelete.Shortcut=deleteRegionDescriptor.Shortcut();
			        }
                }
            }

			menuItemMural.Enabled = itemStorage.IsTiledRegionMuralOptionEnable(new Func<Mural>(getSelectedMural), out string message);
			menuItemMural.Text = message;

			menuItemDeleteRegion.Visible = itemStorage.IsDeleteSingleRegionOptionEnable();
            
            menuItemFloorConstructor.Enabled = IsFloorConstructorAvailable();

            if (pickInfo?.PickObject is Edge)
            {
                separatorSelection.Visible = true;
			}

            if ( Get.UIManager.WorkMode == WorkModes.FurnitureViewOnlyMode)
			{
                ApertureSelection hitObject = new ApertureSelection(pickInfo?.PickObject, false);
                if (hitObject.ObjectToSelect != null)
                    separatorSelection.Visible = true;
            }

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
            menuItemDisableAutohide.Visible = (res != null);
            if (res != null)
            {
                menuItemDisableAutohide.Checked = res.DisabledAutohide;
            }
            menuItemDisableAutohide.Text = Priteza.Framework.FrameworkStrings.DISABLE_AUTOHIDE;

            menuItemCurrentRoom.Enabled = Get.CurRoom != null ;
            menuItemRoomObjects.Enabled = Get.CurRoom != null && Get.CurRoom.RoomObjects.Count > 0;

			foreach(MenuItem o in menuItemAdditional.MenuItems)
			{
				if(o.Visible)
				{
					menuItemAdditional.Visible = true;
					break;
				}
			}

            UpdateMenuCheckStates();
			OnViewMenuPopup(this, EventArgs.Empty);
			m_contextMenu3dProperties.Show(this,location);
		}

        private void ClearHiddenItems()
        {
            foreach (MenuItem menuItem in new System.Collections.ArrayList(menuItemHiddenObjects.MenuItems))
            {
                if (menuItem != null)
                {
                    menuItem.Click -= new System.EventHandler(OnRestoreElementClick);
                    menuItem.Tag = null;
                    menuItem.Dispose();
                }
            }
            menuItemHiddenObjects.MenuItems.Clear();
        }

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
                menuItemShowInLibrary.Visible = true;
                menuItemTileInfo.Visible = true;
            }
        }

        private void SetToolsVisible(bool vis)
        {
            separatorGroupParts.Visible = vis;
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
