/*
 * Builds and refreshes the 3D view's context menu and handles its commands. On popup, rendering
 * check marks are read back from the user settings, and the viewpoint entries are rebuilt along
 * with the basket and custom-database submenus. The click handlers write settings back, hide or
 * restore picked elements, or toggle autohide on them. The viewpoint code has a required order,
 * which OnViewMenuPopup follows: RebuildMainViewpointMenu runs first and fills
 * pendingCheckedViewpoints, then RebuildViewpointMenu consumes that list and clears it.
 * mainViewpointMenuItems tracks the entries inserted directly into m_contextMenu3dProperties, so
 * that they can be removed again on the next popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EditCommands;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Document;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Geom3D.Objects3d;
using Priteza.View3D;

namespace App.RoomEditor
{
	public partial class PickableView : UserControl, IObservable, IPickableProvider, IView
	{
		/// <summary>
		/// Copies the current user settings into the check marks. Global illumination shows as
		/// checked only when three things hold: the rendering mode is above Realtime, the feature
		/// is enabled, and it is reported as available.
		/// </summary>
		private void UpdateMenuCheckStates()
		{
			m_menuItemReflection.Checked = Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled;
			m_menuItemShadows.Checked = Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled;
			m_menuItemGI.Checked = Get.PritezaSettings.CurrentUserSettings.RenderingMode > PritezaSettings.RealtimeRenderingMethod.Realtime &&
			             Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled &&
			             Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationAvailable == true;
			m_menuItemIsCurtainsEnabled.Checked = Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains;
			m_menuItem3DTiles.Checked = Get.PritezaSettings.Use3DTiles;
			m_menuItemBumpedBorders.Checked = Get.PritezaSettings.UseBumpedBorders;
			m_menuItemHighlightSelection.Checked = Get.PritezaSettings.CurrentUserSettings.HighlightSelection;
		}

		/// <summary>
		/// Shows or hides the fixed directional viewpoint entries. Without a current room they are
		/// always hidden, whatever is passed in. Each side-view entry also needs its viewpoint's
		/// IsEnabled to accept the room, so a side view of a fixture is only listed when that
		/// viewpoint allows it.
		/// </summary>
		private void SetViewpointItemsVisible(bool visible)
		{
			Room curRoom = Get.CurRoom;
			if (curRoom == null)
			{
				visible = false;
			}
			m_menuItemLeftViewpoint.Visible = visible;
			m_menuItemRightViewpoint.Visible = visible;
			m_menuItemBackViewpoint.Visible = visible;
			m_menuItemFrontViewpoint.Visible = visible;
			m_menuItemSideViewWashbasinViewpoint.Visible = (visible && new SideViewOfWashBasin().IsEnabled(curRoom));
			m_menuItemSideViewBathViewpoint.Visible = (visible && new SideViewOfBathViewpoint().IsEnabled(curRoom));
			m_menuItemSideViewShowerViewpoint.Visible = (visible && new SideViewOfShowerViewpoint().IsEnabled(curRoom));
			m_menuItemSideViewToiletViewpoint.Visible = (visible && new SideViewOfToiletViewpoint().IsEnabled(curRoom));
			m_menuItemSideViewBidetViewpoint.Visible = (visible && new SideViewOfBidetViewpoint().IsEnabled(curRoom));
		}

		/// <summary>
		/// Runs each time the view menu opens, so every entry reflects the current settings, room
		/// and document rather than the state when the menu was built.
		/// </summary>
		private void OnViewMenuPopup(object sender, EventArgs e)
		{
			UpdateViewMenuItems();
			bool hasRoom = true;
			Room curRoom = Get.CurRoom;
			if (curRoom == null)
			{
				hasRoom = false;
			}
			// In consultation mode the visualization-effect and full-screen items are left as they
			// were; only the viewpoint and database entries below are refreshed.
			if (!Get.UIManager.ConsultationMode)
			{
				bool enableVisualizationEffects = Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects;
				bool advancedRendering = Get.PritezaSettings.CurrentUserSettings.RenderingMode > PritezaSettings.RealtimeRenderingMethod.Realtime;
				m_menuItemVisualizationEffects.Checked = enableVisualizationEffects;
				m_menuItemReflection.Checked = Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled;
				m_menuItemReflection.Enabled = enableVisualizationEffects;
				m_menuItemShadows.Checked = Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled;
				m_menuItemShadows.Enabled = enableVisualizationEffects;
				m_menuItemGI.Checked = (advancedRendering && Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled);
				// The effect items are greyed out while visualization effects are off. Global
				// illumination also needs a rendering mode above Realtime.
				m_menuItemGI.Enabled = (advancedRendering && enableVisualizationEffects);
				// Full screen is offered only when the view sits in the form with this exact name.
				m_menuItemFullScreen.Visible = (ParentForm != null && ParentForm.Name == "MainPritezaForm");
				m_menuItemFullScreen.Text = (Get.UIManager.FullscreenView ? ViewerStrings.EXIT_FULL_SCREEN : ViewerStrings.FULL_SCREEN);
			}
			m_menuItemTopViewpoint.Enabled = hasRoom;
			m_menuItemCenterViewpoint.Enabled = hasRoom;
			// Makes the directional entries visible first. RebuildMainViewpointMenu may hide them
			// again when the document has checked viewpoints, so these two calls must stay in this
			// order.
			SetViewpointItemsVisible(true);
			if (hasRoom)
			{
				RebuildMainViewpointMenu(curRoom);
			}
			// RebuildViewpointMenu relies on pendingCheckedViewpoints, which
			// RebuildMainViewpointMenu has just refilled.
			if (m_menuItemOtherViewpoints.Enabled)
			{
				RebuildViewpointMenu(curRoom);
			}
			if (Get.UIManager.IsLiteMode)
			{
				m_menuItemSaveToDB.Visible = false;
				m_menuSaveTileToDatabase.Visible = false;
			}
		}

		/// <summary>
		/// Replaces the save-to-database submenu with one entry per series in the custom database,
		/// each tagged with its series.
		/// </summary>
		private void RebuildCustomDatabaseMenu()
		{
			// Iterates over a copy, so the items can be unhooked and disposed without walking the
			// live collection while it changes.
			foreach (MenuItem menuItem in new System.Collections.ArrayList(m_menuItemSaveToDB.MenuItems))
			{
				if (menuItem != null)
				{
					menuItem.Click -= OnSaveToDatabaseClick;
					menuItem.Tag = null;
					menuItem.Dispose();
				}
			}
			m_menuItemSaveToDB.MenuItems.Clear();
			foreach (ISanitarySeries sanitarySeries in ((ISanitaryDatabase)new SaniDatabase(SaniDBManager.Instance.GetManufacturerDBManager(SaniDBInfo.CUSTOM_DATABASE_ID.ToUpper()).DBInfo)).GetSeries(true))
			{
				new MenuSeriesEntry(sanitarySeries.Name, sanitarySeries);
				AdvancedMenuItem advancedMenuItem = new AdvancedMenuItem(sanitarySeries.Name, OnSaveToDatabaseClick);
				advancedMenuItem.Tag = sanitarySeries;
				advancedMenuItem.Name = "menuItemSaveToDB";
				advancedMenuItem.AccessibleDescription = "View3D";
				m_menuItemSaveToDB.MenuItems.Add(advancedMenuItem);
			}
		}

		/// <summary>
		/// Rebuilds three parallel submenus (add, add all, add all tiles) with one entry per
		/// basket. Each entry is tagged with its basket, and the project basket is always listed
		/// last.
		/// </summary>
		private void RebuildBasketMenus()
		{
			m_menuItemAddToBasket.MenuItems.Clear();
			m_menuItemAddAllToBasket.MenuItems.Clear();
			m_menuItemAddAllTilesToBasket.MenuItems.Clear();
			// With no active basket, all three submenus stay empty and hidden.
			if (SelectionBasketManager.Instance.ActiveBasket == null)
			{
				m_menuItemAddToBasket.Visible = false;
				m_menuItemAddAllToBasket.Visible = false;
				m_menuItemAddAllTilesToBasket.Visible = false;
				return;
			}
			List<SelectionBasketItems> list = new List<SelectionBasketItems>();
			list.AddRange(SelectionBasketManager.Instance.AllBaskets);
			list.Add(Get.Document.ProjectSelectionBasketItems);
			foreach (SelectionBasketItems selectionBasketItems in list)
			{
				AdvancedMenuItem advancedMenuItem = new AdvancedMenuItem(selectionBasketItems.Name, OnAddToBasketClick);
				advancedMenuItem.Tag = selectionBasketItems;
				advancedMenuItem.Name = "menuItemBasket";
				advancedMenuItem.AccessibleDescription = "View3D";
				ContextMenuFunctionality.AddIcon(advancedMenuItem, Get.SkinManager.GetIconById("Menu\\AddToBasket.ico", 32));
				m_menuItemAddToBasket.MenuItems.Add(advancedMenuItem);
				AdvancedMenuItem advancedMenuItem2 = new AdvancedMenuItem(selectionBasketItems.Name, OnAddAllToBasketClick)
				{
					Tag = selectionBasketItems
				};
				advancedMenuItem2.Tag = selectionBasketItems;
				advancedMenuItem2.Name = "menuItemAddAllToBasket";
				advancedMenuItem2.AccessibleDescription = "View3D";
				ContextMenuFunctionality.AddIcon(advancedMenuItem2, Get.SkinManager.GetIconById("Menu\\AddAllToBasket.ico", 32));
				m_menuItemAddAllToBasket.MenuItems.Add(advancedMenuItem2);
				AdvancedMenuItem advancedMenuItem3 = new AdvancedMenuItem(selectionBasketItems.Name, OnAddAllTilesToBasketClick);
				advancedMenuItem3.Tag = selectionBasketItems;
				advancedMenuItem3.Name = "menuItemAddAllTilesToBasket";
				advancedMenuItem3.AccessibleDescription = "View3D";
				ContextMenuFunctionality.AddIcon(advancedMenuItem3, Get.SkinManager.GetIconById("Menu\\AddAllToBasket.ico", 32));
				m_menuItemAddAllTilesToBasket.MenuItems.Add(advancedMenuItem3);
			}
		}

		/// <summary>
		/// Empties the other-viewpoints submenu. Unhooking Click and clearing Tag drops the
		/// references each entry holds before it is disposed.
		/// </summary>
		private void ClearViewpointMenu()
		{
			foreach (MenuItem menuItem in new System.Collections.ArrayList(m_menuItemOtherViewpoints.MenuItems))
			{
				if (menuItem != null)
				{
					menuItem.Click -= OnViewpointClick;
					menuItem.Tag = null;
					menuItem.Dispose();
				}
			}
			m_menuItemOtherViewpoints.MenuItems.Clear();
		}

		/// <summary>
		/// Main viewpoint entries live directly in the context menu rather than in a submenu. Each
		/// one is located by index in m_contextMenu3dProperties and removed from there before it is
		/// unhooked and disposed.
		/// </summary>
		private void ClearMainViewpointMenu()
		{
			foreach (MenuItem menuItem in mainViewpointMenuItems)
			{
				if (menuItem != null)
				{
					int index = m_contextMenu3dProperties.MenuItems.IndexOf(menuItem);
					if (index >= 0)
					{
						m_contextMenu3dProperties.MenuItems.RemoveAt(index);
					}
					index = m_contextMenu3dProperties.MenuItems.IndexOf(menuItem);
					if (index > 0)
					{
						m_contextMenu3dProperties.MenuItems.RemoveAt(index);
					}
					menuItem.Click -= OnViewpointClick;
					menuItem.Tag = null;
					menuItem.Dispose();
				}
			}
			// Emptying the tracking list makes RebuildViewpointMenu fall back to custom and
			// automatic viewpoints if no new main entries are added.
			mainViewpointMenuItems.Clear();
		}

		/// <summary>
		/// Fills the other-viewpoints submenu. It uses one of two sources, depending on whether the
		/// document has checked viewpoints that were promoted to the main menu.
		/// </summary>
		private void RebuildViewpointMenu(Room room)
		{
			ClearViewpointMenu();
			if (room == null)
			{
				m_menuItemOtherViewpoints.Visible = false;
				return;
			}
			// No main entries, or no document: the list shows custom viewpoints, then a separator
			// if there were any, then the automatic viewpoints the room enables.
			if (mainViewpointMenuItems.Count == 0 || room.Document == null)
			{
				ViewpointCollection customViewpoints = ViewpointsUtil.GetCustomViewpoints();
				foreach (Viewpoint viewpoint in customViewpoints)
				{
					AdvancedMenuItem advancedMenuItem = new AdvancedMenuItem(viewpoint.Description, OnViewpointClick);
					advancedMenuItem.Tag = viewpoint;
					advancedMenuItem.Name = "menuItemCustomViewpoint";
					advancedMenuItem.AccessibleDescription = "View3D";
					m_menuItemOtherViewpoints.MenuItems.Add(advancedMenuItem);
				}
				if (customViewpoints.Count > 0)
				{
					m_menuItemOtherViewpoints.MenuItems.Add(new AdvancedMenuItem("-"));
				}
				foreach (AutoViewpointEx autoViewpointEx in AutoViewpointEx.GetOtherViewpoints())
				{
					if (autoViewpointEx.IsEnabled(room))
					{
						string text = autoViewpointEx.Description;
						if (string.IsNullOrEmpty(text))
						{
							// Without a description, the inner name is shown with every "1"
							// removed, or null if there is no inner name.
							text = autoViewpointEx.InnerName?.Replace("1", "");
						}
						AdvancedMenuItem advancedMenuItem2 = new AdvancedMenuItem(text, OnViewpointClick);
						advancedMenuItem2.Tag = autoViewpointEx;
						advancedMenuItem2.Name = "menuItemOtherViewpoint";
						advancedMenuItem2.AccessibleDescription = "View3D";
						m_menuItemOtherViewpoints.MenuItems.Add(advancedMenuItem2);
					}
				}
			}
			else
			{
				Document document = room.Document;
				int checkedIndex = -1;
				foreach (Viewpoint viewpoint2 in document.Viewpoints)
				{
					// Top and center are excluded because they have fixed entries of their own,
					// and empty viewpoints are never listed.
					if (!(viewpoint2 is EmptyViewpoint) && !(viewpoint2 is TopViewpoint) && !(viewpoint2 is CenterViewpoint) && ViewpointsUtil.IsViewpointEnabled(viewpoint2))
					{
						bool isChecked = false;
						// A checked viewpoint that is no longer pending already has a main-menu
						// entry and is skipped. One still pending is an overflow past the first
						// eight and goes to the top of this submenu.
						if (viewpoint2.IsChecked || document.CheckedViewpoints.Contains(viewpoint2.InnerName))
						{
							if (!pendingCheckedViewpoints.Contains(viewpoint2))
							{
								continue;
							}
							isChecked = true;
							checkedIndex++;
						}
						string description = viewpoint2.Description;
						if (string.IsNullOrEmpty(description))
						{
							description = viewpoint2.InnerName?.Replace("1", "");
						}
						AdvancedMenuItem advancedMenuItem3 = new AdvancedMenuItem(description, OnViewpointClick);
						advancedMenuItem3.Tag = viewpoint2;
						advancedMenuItem3.Name = "menuItemViewpoint";
						advancedMenuItem3.AccessibleDescription = "View3D";
						if (isChecked)
						{
							// checkedIndex counts 0, 1, 2 and so on, so overflow entries keep
							// their document order ahead of the unchecked ones. For example, with
							// 10 checked viewpoints, 8 are main entries and the other 2 land at
							// positions 0 and 1 here.
							m_menuItemOtherViewpoints.MenuItems.Add(checkedIndex, advancedMenuItem3);
						}
						else
						{
							m_menuItemOtherViewpoints.MenuItems.Add(advancedMenuItem3);
						}
					}
				}
				// Consumes the overflow so the next popup starts from a list refilled by
				// RebuildMainViewpointMenu.
				pendingCheckedViewpoints.Clear();
			}
			// Hidden when nothing was added, so no empty submenu appears.
			m_menuItemOtherViewpoints.Visible = (m_menuItemOtherViewpoints.MenuItems.Count > 0);
		}

		/// <summary>
		/// Promotes up to eight checked viewpoints of the document to top-level context-menu
		/// entries, placed right after the top and center viewpoint items.
		/// </summary>
		private void RebuildMainViewpointMenu(Room room)
		{
			ClearMainViewpointMenu();
			if (room == null)
			{
				return;
			}
			m_menuItemTopViewpoint.Enabled = true;
			m_menuItemCenterViewpoint.Enabled = true;
			// Inserts after whichever of the top and center items comes later. For example, with
			// top at 3 and center at 4, entries go to 5, 6 and onward.
			int insertIndex = m_contextMenu3dProperties.MenuItems.IndexOf(m_menuItemTopViewpoint);
			int centerIndex = m_contextMenu3dProperties.MenuItems.IndexOf(m_menuItemCenterViewpoint);
			if (centerIndex > insertIndex)
			{
				insertIndex = centerIndex;
			}
			Document document = room.Document;
			if (document == null)
			{
				return;
			}
			// A fresh list on each rebuild. It holds every checked, enabled viewpoint that is not
			// empty, top or center.
			pendingCheckedViewpoints = new List<Viewpoint>();
			foreach (Viewpoint viewpoint in document.Viewpoints)
			{
				if (!(viewpoint is EmptyViewpoint) && !(viewpoint is TopViewpoint) && !(viewpoint is CenterViewpoint) && ViewpointsUtil.IsViewpointEnabled(viewpoint) && (viewpoint.IsChecked || document.CheckedViewpoints.Contains(viewpoint.InnerName)))
				{
					pendingCheckedViewpoints.Add(viewpoint);
				}
			}
			if (pendingCheckedViewpoints.Count > 0)
			{
				for (int i = 0; i < pendingCheckedViewpoints.Count; i++)
				{
					// Stops after eight entries; any further checked viewpoints stay pending for
					// the submenu.
					if (i >= 8)
					{
						break;
					}
					Viewpoint viewpoint2 = pendingCheckedViewpoints[i];
					string text = viewpoint2.Description;
					if (string.IsNullOrEmpty(text))
					{
						text = viewpoint2.InnerName?.Replace("1", "");
					}
					AdvancedMenuItem advancedMenuItem = new AdvancedMenuItem(text, OnViewpointClick);
					advancedMenuItem.Tag = viewpoint2;
					advancedMenuItem.Name = "menuItemMainViewpoint";
					advancedMenuItem.AccessibleDescription = "View3D";
					m_contextMenu3dProperties.MenuItems.Add(insertIndex + i + 1, advancedMenuItem);
					mainViewpointMenuItems.Add(advancedMenuItem);
				}
				int count = Math.Min(pendingCheckedViewpoints.Count, 8);
				// Removes the promoted ones, leaving only the overflow in
				// pendingCheckedViewpoints.
				pendingCheckedViewpoints.RemoveRange(0, count);
				// Once checked viewpoints take the main slots, the fixed directional entries are
				// hidden.
				SetViewpointItemsVisible(false);
			}
		}

		/// <summary>
		/// Flips the check mark, then stores it as the setting. The whole document is invalidated
		/// for construction because the option changes built geometry; the wait cursor covers that
		/// work.
		/// </summary>
		private void ToggleBumpedBorders(object sender, EventArgs e)
		{
			m_menuItemBumpedBorders.Checked = !m_menuItemBumpedBorders.Checked;
			using (new WaitCursor())
			{
				Get.PritezaSettings.UseBumpedBorders = m_menuItemBumpedBorders.Checked;
				ChangeManager.Invalidate(Get.Document, ChangeAspect.Construction);
			}
		}

		private void Toggle3DTiles(object sender, EventArgs e)
		{
			m_menuItem3DTiles.Checked = !m_menuItem3DTiles.Checked;
			using (new WaitCursor())
			{
				Get.PritezaSettings.Use3DTiles = m_menuItem3DTiles.Checked;
				ChangeManager.Invalidate(Get.Document, ChangeAspect.Construction);
			}
		}

		/// <summary>
		/// Unlike the tile options, this only stores the setting and invalidates nothing.
		/// </summary>
		private void ToggleHighlightSelection(object sender, EventArgs e)
		{
			m_menuItemHighlightSelection.Checked = !m_menuItemHighlightSelection.Checked;
			Get.PritezaSettings.CurrentUserSettings.HighlightSelection = m_menuItemHighlightSelection.Checked;
		}

		/// <summary>
		/// Acts only when the pick is an edge that has an overlap, and passes it to the command as
		/// a one-element list.
		/// </summary>
		private void OnEdgeOverlapClick(object sender, EventArgs e)
		{
			Edge edge = currentPick?.PickObject as Edge;
			if (edge != null && edge.Overlap != null)
			{
				((IClickCommand)new EdgeClickCommand(new List<Edge> { edge })).Execute(sender, e);
			}
		}

		/// <summary>
		/// DisabledAutohide is set to the inverse of the check mark as it reads when the click
		/// arrives. A picked member of a group applies the change to the whole group instead of to
		/// itself.
		/// </summary>
		private void OnAutohideToggleClick(object sender, EventArgs e)
		{
			bool hideShadows = m_menuItemDisableAutohideObject.Checked;
			if (currentPick?.PickObject is RoomObject || currentPick?.PickObject is TransformableGeometry)
			{
				RoomObject candidate = currentPick?.PickObject as RoomObject;
				if (candidate == null)
				{
					// Picked geometry is resolved to its parent, which is cast to RoomObject.
					candidate = (RoomObject)((TransformableGeometry)currentPick?.PickObject).Parent;
				}
				RoomObject pickedObject = candidate;
				if (pickedObject.Group != null)
				{
					SetGroupDisabledAutohide(pickedObject.Group, hideShadows);
					return;
				}
				pickedObject.DisabledAutohide = !hideShadows;
				return;
			}
			else
			{
				if (currentPick?.PickObject is GroupObject)
				{
					SetGroupDisabledAutohide((GroupObject)currentPick.PickObject, hideShadows);
					return;
				}
				// With no object or group picked, a mural is looked up; if there is none, nothing
				// changes.
				Mural mural = GetPickedMural();
				if (mural != null)
				{
					if (mural.Group != null)
					{
						SetGroupDisabledAutohide(mural.Group, hideShadows);
						return;
					}
					mural.DisabledAutohide = !hideShadows;
					return;
				}
				else
				{
					return;
				}
			}
		}

		/// <summary>
		/// Walks nested groups recursively. Only room objects and murals get the flag; any other
		/// child is left unchanged.
		/// </summary>
		private void SetGroupDisabledAutohide(GroupObject group, bool hideShadows)
		{
			foreach (AbstractChild abstractChild in group.Children)
			{
				if (abstractChild is GroupObject)
				{
					SetGroupDisabledAutohide((GroupObject)abstractChild, hideShadows);
				}
				else if (abstractChild is RoomObject || abstractChild is Mural)
				{
					((RoomElement)abstractChild).DisabledAutohide = !hideShadows;
				}
			}
		}

		/// <summary>
		/// A non-empty selection takes priority, and every selected element is handled. Otherwise
		/// the branch follows the picked object's type, and the first matching branch wins.
		/// </summary>
		private void OnShowElementClick(object sender, EventArgs e)
		{
			if (Get.CurRoom.GetSelectedElements().Any())
			{
				foreach (RoomElement roomElement in Get.CurRoom.GetSelectedElements())
				{
					ShowRoomElement(roomElement);
				}
			}
			else if (currentPick?.PickObject is RoomObject || currentPick?.PickObject is TransformableGeometry)
			{
				RoomObject candidate = currentPick?.PickObject as RoomObject;
				if (candidate == null)
				{
					candidate = (RoomObject)((TransformableGeometry)currentPick?.PickObject).Parent;
				}
				RoomObject pickedObject = candidate;
				if (pickedObject.Group != null)
				{
					foreach (RoomObject groupMember in pickedObject.Group.RoomObjects)
					{
						// Looks for another group member with a height of 0 or less whose mounting
						// height lies within the picked object's vertical span. For example, a
						// member at 1.0 falls in the span of an object mounted at 0.8 with height
						// 0.6 (0.8 to 1.4). Both are then handled together and the method returns
						// early.
						if (groupMember != pickedObject && groupMember.Height <= 0.0 && groupMember.GlobalMountingHeight >= pickedObject.GlobalMountingHeight && groupMember.GlobalMountingHeight <= pickedObject.GlobalMountingHeight + pickedObject.Height)
						{
							ShowRoomElement(pickedObject);
							ShowRoomElement(groupMember);
							Get.UIManager.StandardToolBar3D.UpdateToolBar();
							Invalidate();
							return;
						}
					}
				}
				ShowRoomElement(pickedObject);
			}
			else if (currentPick?.PickObject is GroupObject)
			{
				foreach (RoomObject groupMember in ((GroupObject)currentPick.PickObject).RoomObjects)
				{
					ShowRoomElement(groupMember);
				}
			}
			else if (currentPick?.PickObject is Priteza.Datamodel.Regions.Region && ((Priteza.Datamodel.Regions.Region)currentPick?.PickObject).Surface.Construction is Mural)
			{
				Mural mural = (Mural)((Priteza.Datamodel.Regions.Region)currentPick?.PickObject).Surface.Construction;
				ShowRoomElement(mural);
				InvalidateMuralConstructions(mural);
			}
			else if (currentPick?.PickObject is Priteza.Datamodel.Regions.TileRegion && ((Priteza.Datamodel.Regions.Region)((Priteza.Datamodel.Regions.TileRegion)currentPick?.PickObject).TiledRegion).Surface.Construction is Mural)
			{
				Mural mural2 = (Mural)((Priteza.Datamodel.Regions.Region)((Priteza.Datamodel.Regions.TileRegion)currentPick?.PickObject).TiledRegion).Surface.Construction;
				ShowRoomElement(mural2);
				InvalidateMuralConstructions(mural2);
			}
			else if (currentPick?.PickObject is Priteza.Datamodel.Regions.TexturedRegion && ((Priteza.Datamodel.Regions.Region)(Priteza.Datamodel.Regions.TexturedRegion)currentPick?.PickObject).Surface.Construction is Wall)
			{
				HideWall(((Priteza.Datamodel.Regions.Region) (Priteza.Datamodel.Regions.TexturedRegion)currentPick?.PickObject).Surface.Construction as Wall);
			}
			else if (currentPick?.PickObject is Priteza.Datamodel.Regions.TiledRegion && ((Priteza.Datamodel.Regions.Region)(Priteza.Datamodel.Regions.TiledRegion)currentPick?.PickObject).Surface.Construction is Wall)
			{
				HideWall(((Priteza.Datamodel.Regions.Region) (Priteza.Datamodel.Regions.TiledRegion)currentPick?.PickObject).Surface.Construction as Wall);
			}
			else if (currentPick?.PickObject is Priteza.Datamodel.Regions.TileRegion && ((Priteza.Datamodel.Regions.TileRegion)currentPick?.PickObject).Surface.Construction is Wall)
			{
				HideWall(((Priteza.Datamodel.Regions.TileRegion)currentPick?.PickObject).Surface.Construction as Wall);
			}
			else if (currentPick?.PickObject is CounterTopMural)
			{
				CounterTopMural counterTopMural = (CounterTopMural)currentPick.PickObject;
				ShowRoomElement(counterTopMural);
				InvalidateMuralConstructions(counterTopMural);
			}
			// The toolbar and view are refreshed on every path except the early return above.
			Get.UIManager.StandardToolBar3D.UpdateToolBar();
			Invalidate();
		}

		/// <summary>
		/// Registers the wall with the hidden-walls manager before hiding it, and then updates the
		/// toolbar.
		/// </summary>
		private void HideWall(Wall wall)
		{
			HiddenWallsManager.Instance.AddHiddenWall(wall);
			WallVisibility.HideElement(wall, true, null);
			Get.UIManager.StandardToolBar3D.UpdateToolBar();
		}

		/// <summary>
		/// Hands a single element to ConnectorPlacer.SelectItemForHiding; every show path in this
		/// file goes through it.
		/// </summary>
		private void ShowRoomElement(RoomElement element)
		{
			ConnectorPlacer.SelectItemForHiding(element);
		}

		public void ApplyRegionChange(Priteza.Datamodel.Regions.Region region)
		{
			pickHighlighter.ShowRegionHighlight(region);
		}

		public void ReloadDocumentView()
		{
			pickHighlighter.ClearHighlight();
		}

		/// <summary>
		/// Invalidates each slave construction of the mural with the construction aspect.
		/// </summary>
		private void InvalidateMuralConstructions(Mural mural)
		{
			foreach (Construction construction in mural.GetSlaveConstructions())
			{
				ChangeManager.Invalidate(construction, ChangeAspect.Construction);
			}
		}

		/// <summary>
		/// Does nothing unless the sender is a menu item whose Tag is a RoomElement.
		/// </summary>
		private void OnRestoreElementClick(object sender, EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			if (menuItem?.Tag == null)
			{
				return;
			}
			RoomElement roomElement = menuItem.Tag as RoomElement;
			if (roomElement == null)
			{
				return;
			}
			ConnectorPlacer.SelectItemForHiding(new List<RoomElement>
			{
				roomElement
			});
		}

		/// <summary>
		/// In 3D placement mode only walls are affected: every hidden wall on every level is
		/// unhidden and the method returns.
		/// </summary>
		private void OnShowAllHiddenClick(object sender, EventArgs e)
		{
			if (Get.UIManager.WorkMode == WorkModes.THREE_D_PLACEMENT)
			{
				foreach (Level level in Get.CurBuilding.Levels)
				{
					foreach (Wall wall in level.Walls)
					{
						if (wall.Hidden)
						{
							WallVisibility.HideElement(wall, false, null);
						}
					}
				}
				Get.UIManager.StandardToolBar3D.UpdateToolBar();
				return;
			}
			// In other modes, every hidden room object (except those the hidden-elements manager
			// skips) and every hidden mural on all levels is collected. A hidden group is added
			// after each of its hidden members, so the same group can appear more than once. All
			// of them go to SelectItemForHiding in one call.
			List<RoomElement> list = new List<RoomElement>();
			foreach (Level level2 in Get.CurBuilding.Levels)
			{
				foreach (Room room in level2.Rooms)
				{
					foreach (RoomObject roomObject in room.RoomObjects)
					{
						if (roomObject.Hidden && !HiddenElementsManager.IsSkipedHiddenObject(roomObject))
						{
							list.Add(roomObject);
							if (roomObject.Group != null && roomObject.Group.Hidden)
							{
								list.Add(roomObject.Group);
							}
						}
					}
					foreach (Mural mural in room.Murals)
					{
						if (mural.Hidden)
						{
							list.Add(mural);
							if (mural.Group != null && mural.Group.Hidden)
							{
								list.Add(mural.Group);
							}
						}
					}
				}
			}
			ConnectorPlacer.SelectItemForHiding(list);
			Invalidate();
			Get.UIManager.StandardToolBar3D.UpdateToolBar();
		}

		/// <summary>
		/// Clears Hidden on the group and then on each enclosing group in turn. The recursion ends
		/// at a group that has no parent group.
		/// </summary>
		private void UnhideGroup(GroupObject group)
		{
			group.Hidden = false;
			if (group.Group != null)
			{
				UnhideGroup(group.Group);
			}
		}
	}
}
