/*
 * Places group objects into the current room. CanActivate decides from the tool type (paste,
 * shower panel or ordinary placement) whether a source group exists. On each update, OnUpdateTool
 * turns the preview's original group into a room element at the preview connector. Activate and
 * Deactivate toggle the mergeable-hole surfaces of the current group object, the subscription of
 * AlignShowerDrain to group changes in the current room, and the 3D locate-parameters panel; both
 * use CurRoom, which CanActivate requires. AlignShowerDrain moves a shower drain group onto the
 * shower's top connector when it is placed low on a non-top face.
 */
using System;
using EditorTools;
using Priteza.Commands;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D;

namespace PlaceTools
{
	// Place Group
	internal sealed partial class PlaceGroupTool : PlaceObjectToolBase<GroupPreviewTool>
	{
		public override string InternalDescription
		{
			get { return "Place Group Tool"; }
		}

		public PlaceGroupTool(ToolManager2 _manager)
			: base(_manager)
		{
		}

		public override bool CanActivate()
		{
			if (Priteza.Framework.Get.CurRoom == null)
				return false;

			if (Priteza.Framework.Get.UIManager.CurrentToolType == ToolTypes.PasteGroup)
				return (!Clipboard.IsEmpty && (Clipboard.GetObjectType() == typeof(GroupObject) || Clipboard.GetObjectType() == typeof(TemporaryGroupObject)));
			else if (Priteza.Framework.Get.UIManager.CurrentToolType == ToolTypes.PlaceShowerPanel)
				return Priteza.Framework.Get.GroupObjectSelector.ShowerGroup != null;
			else
				return Priteza.Framework.Get.GroupObjectSelector.Current != null;
		}

		public override System.Windows.Forms.Cursor PlacementCursor
		{
			get { return Priteza.Framework.Get.SkinManager.GetCursorById("PlaceRoomObject.cur"); }
		}

		public override void Activate()
		{
			base.Activate();

			// Passes false on activation; Deactivate passes true.
			UpdateMergeableHoles(false);

			Priteza.Framework.Get.CurRoom.GroupObjects.SubscribeOnCurrentChange(AlignShowerDrain);
			Priteza.Framework.Get.UIManager.NotifyPlaceTool3DStateChanged(true, false);
			Priteza.Framework.Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(true, false, false);
		}

		public override void Deactivate()
		{
			base.Deactivate();

			UpdateMergeableHoles(true);

			Priteza.Framework.Get.CurRoom.GroupObjects.IgnoreOnCurrentChange(AlignShowerDrain);
			Priteza.Framework.Get.UIManager.NotifyPlaceTool3DStateChanged(false, false);
			Priteza.Framework.Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
		}

		protected override void AlignShowerDrain(AbstractConnector _newCon)
		{
			base.AlignShowerDrain(_newCon);

			if (_newCon != null)
			{
				// Applies only when the connector's Y is below 1.0, the preview's original object
				// is a ShowerDrainGroup, and the connector is not a TopFaceConnector.
				if (_newCon.Location.Y < 1.0 && LightObject.OriginalObject is ShowerDrainGroup && !(_newCon is TopFaceConnector))
				{
					var newGO = (ShowerDrainGroup)LightObject.OriginalObject;
					var defaultConnector = new DefaultConnector();
					var b = _newCon.Matrix;
					// The new connector's origin is mapped into room space and its Z is then
					// flattened to 0.
					defaultConnector.Location = b.Transform(Point3D.Zero);
					defaultConnector.Location = new Point3D(defaultConnector.Location.X, defaultConnector.Location.Y, 0.0);

					// The connector's rotation is converted from degrees to radians. The
					// transformed X axis is rotated back by that angle, and its angle from the
					// world X axis, in degrees, becomes the new RotationZ.
					var roomKoef = defaultConnector.RotationZ * Math.PI / 180.0;
					var tX = b.Transform(defaultConnector.OrtX);
					var tXRot = Matrix4D.BuildRotationZ(-roomKoef).Transform(tX);
					defaultConnector.RotationZ = Vector3D.OrtX.GetAngle(tXRot) * 180.0 / Math.PI;

					// When the room has a shower top connector for this group, the default
					// connector's position and heading are re-expressed in that connector's local
					// frame, with Z flattened, and the result replaces the preview connector.
					var topConnector = ConnectorUtil.GetShowerTopConnector(Priteza.Framework.Get.CurRoom, newGO, defaultConnector);
					if (topConnector != null)
					{
						roomKoef = defaultConnector.RotationZ * Math.PI / 180.0;
						tXRot = Matrix4D.BuildRotation(Vector3D.OrtZ, -roomKoef).Transform(defaultConnector.OrtX);
						tX = topConnector.Matrix.Transform(Vector3D.OrtX);
						double rotation = tX.GetAngle(tXRot) * 180.0 / Math.PI;
						// InversedMatrix maps the room-space location into the top connector's
						// local frame.
						topConnector.Location = topConnector.InversedMatrix.Transform(defaultConnector.Location);
						topConnector.Location = new Point3D(topConnector.Location.X, topConnector.Location.Y, 0.0);
						topConnector.RotationZ = rotation;
						LightObject.Connector = topConnector;
					}
				}
			}
		}

		protected override void OnUpdateTool()
		{
			GroupObject go = (GroupObject)LightObject.OriginalObject;
			AbstractConnector connector = LightObject.Connector;
			if (connector != null)
			{
				// Temporary groups go through a PasteCommand. Shower drain groups are rebuilt from
				// their properties. Any other group is deep-cloned, so the preview's original
				// object is kept for the next placement.
				if (go is TemporaryGroupObject)
				{
					var pasteCommand = new PasteCommand(CommandsStrings.PASTE, go, connector, true);
					pasteCommand.Invoke();
				}
				else if (go is ShowerDrainGroup)
				{
					var sdg = go as ShowerDrainGroup;
					var newGo = new ShowerDrainGroup(sdg.GetProperties(), true);
					// Offsets the preview connector itself by the group's shift and sets Z to the
					// default mounting height. For example, a connector at X 100, Y 50 with Shift
					// (10, 5) ends at X 90, Y 45.
					connector.Location = new Point3D(connector.Location.X - newGo.Shift.X,
								 connector.Location.Y - newGo.Shift.Y, newGo.GetDefaultMountingHeight());
					ConnectorPlacer.PlaceGroupObject(newGo, connector);
					ConnectorPlacer.AddRoomElement(newGo);
				}
				else
				{
					var _obj = (GroupObject)go.DeepClone();
					ConnectorPlacer.PlaceGroupObject(_obj, connector);
					ConnectorPlacer.AddRoomElement(_obj);
				}
			}
		}

		private void UpdateMergeableHoles(bool value)
		{
			// The current group object is chosen by work mode; nothing happens when there is none.
			GroupObject _obj = Priteza.Framework.Get.GetCurrentGroupObject(Priteza.Framework.Get.UIManager.WorkMode);
			if (_obj != null)
			{
				EdgeSelector.AssignMergeableHolesSurface(_obj, value);
			}
		}
	}
}
