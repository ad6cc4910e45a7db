/*
 * Places a group object through a rotatable preview tool. Attach hides the current group together
 * with its murals and room objects, hides its edge selection and subscribes to current-group
 * changes; Deactivate undoes each of these. Setup hides the selected group and wraps it in a
 * GroupPreviewTool. The tool's update then moves the real group to the preview's connector,
 * correcting the angle when the preview has been rotated about Z.
 */
using System;
using EditorTools;
using ToolHelpers;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureTools
{
    internal sealed partial class GroupObjectPlacementTool : RotateToolBase<GroupPreviewTool>
    {
		private GroupObject m_coGroup;

		public GroupObjectPlacementTool(ToolManager2 manager) : base(manager) { }

        public override bool CanPlace()
        {
			// OnSetupTool relies on this selection being present.
			return Priteza.Framework.Get.GroupObjectSelector.Current != null;
        }

		public override void Attach()
		{
			base.Attach();

			// Kept so Deactivate unhides this same group even if the current group changes while
			// the tool is active.
			m_coGroup = Get.GetCurrentGroupObject();
			if (m_coGroup != null)
			{
				SetGroupHidden(m_coGroup, true);
			}
			SetCurrentGroupVisibility(false);

			Get.CurRoom.GroupObjects.SubscribeOnCurrentChange(GroupObjects_CurrentChanged);

			Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);
			Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(false, false, false);
		}

		public override void Deactivate()
		{
			base.Deactivate();

			SetCurrentGroupVisibility(true);

			if (m_coGroup != null)
			{
				SetGroupHidden(m_coGroup, false);
			}

			m_coGroup = null;
			Get.CurRoom.GroupObjects.IgnoreOnCurrentChange(GroupObjects_CurrentChanged);

			Priteza.Framework.Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);
			Priteza.Framework.Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
		}

		/// <summary>
		/// The flag is set on the group, on every attached mural and on every attached room object,
		/// and a single update runs after all the invalidations.
		/// </summary>
		private void SetGroupHidden(GroupObject co, bool hidePeers)
		{
			co.Hidden = hidePeers;

			// hide all murals connected to selected group
			foreach (Mural mural in co.Murals)
			{
				mural.Hidden = hidePeers;
				ChangeManager.Invalidate(mural, ChangeAspect.Graphical);
			}

			// hide all RoomObjects connected to selected group
			foreach (RoomObject roomObject in co.RoomObjects)
			{
				roomObject.Hidden = hidePeers;
                ChangeManager.Invalidate(roomObject, ChangeAspect.Graphical);
			}
			ChangeManager.PerformUpdate();
		}

        protected override void OnSetupTool()
        {
			GroupObject selectedGroupObject = Priteza.Framework.Get.GroupObjectSelector.Current;
            selectedGroupObject.Visible = false;
            IsVisibleOriginalObject = true;
            ChangeManager.Invalidate(selectedGroupObject, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();

            LightObject = new GroupPreviewTool(selectedGroupObject, false);

		    RefreshPreview();
        }

		protected override void OnUpdateTool()
		{
			GroupObject groupObject = (GroupObject)LightObject.OriginalObject;
			AbstractConnector connector = LightObject.Connector;

			// if rad isn't zero, need custom movement
			if (connector != null && TransformationMatrix != null && !RotationAngleZ.Equals(0))
			{
				// The transformed origin gives the preview's current position. The Z rotation is
				// subtracted from the group's global angle on the connector to get the final
				// angle; for example, 1.0 rad minus 0.3 gives 0.7.
				var point = TransformationMatrix.Transform(Point3D.Zero);

				double rad = groupObject.CalculateGlobalAngle(connector) - RotationAngleZ;

				ConnectorPlacer.FinalizeAngleForGroupObject(groupObject, connector, rad, point);
			}
			else if (connector != null)
				ConnectorPlacer.PlaceOnConnector(groupObject, connector);

		}

#region Private methods
		/// <summary>
		/// Toggles edge-selection visibility of the group that is current for the active work mode;
		/// does nothing when no group is current.
		/// </summary>
		private void SetCurrentGroupVisibility(bool show)
		{
			GroupObject selectedGroupObject = Get.GetCurrentGroupObject(Get.UIManager.WorkMode);
			if (selectedGroupObject != null)
			{
				EdgeSelector.SetVisible(selectedGroupObject, show);
			}
		}
#endregion


    }
}
