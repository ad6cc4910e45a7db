/*
 * Two 3D tools act on the current room object through a RoomElementObject copy. One rotates the
 * object about a chosen axis; the other places it and its light through connectors, switching to a
 * side-face connector for ceiling-mounted objects. Both follow the same cycle: setup wraps the
 * object, switches its light off if it was on and hides the original; updates write the new
 * placement back and switch the light on again; attach and deactivate pair the current-object
 * subscription, the place-tool notification and the locate panel. Each constructor subscribes to
 * light-modification events, which stay attached until UnsubscribeLightEvents is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using EditorTools;
using DistanceDimensions;

namespace ApertureTools
{
	internal partial class RotateObjectTool : RotateToolBase<RoomElementObject>
	{
		/// <summary>
		/// Set during setup when the object's light was on and got switched off; TurnLightOn
		/// restores it once and clears the flag.
		/// </summary>
		bool m_wasLightOn = false;
		private readonly Lazy<Cursor> m_rotateCursorOne = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Rotate_1.cur"));
		private readonly Lazy<Cursor> m_rotateCursorTwo = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("Hand_Rotate_2.cur"));
		/// <summary>
		/// Holds the edit-axis flags that choose the rotation axis when the current object changes.
		/// </summary>
		protected readonly ToolModeHolder editSettings = new ToolModeHolder();
		private readonly List<Type> m_objectTypes;

        public RotateObjectTool(ToolManager2 view)
			: base(view)
		{
			// This subscription outlives Deactivate; UnsubscribeLightEvents is the only place that
			// removes it.
			Get.UIManager.LightObject3DModified += HandleLightObject3DModified;
		}

		public void UnsubscribeLightEvents()
		{
			Get.UIManager.LightObject3DModified -= HandleLightObject3DModified;
		}

		/// <summary>
		/// Hides the current object and invalidates its GUI so it redraws; the current-change
		/// subscription made here must be matched by the removal in Deactivate.
		/// </summary>
		public override void Attach()
		{
			base.Attach();

			var room = Get.CurRoomObject;
			if (room != null)
			{
				room.Hidden = true;
				ChangeManager.Invalidate(this, Get.CurRoomObject, ChangeAspect.Gui);
            }

            Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(HandleCurrentRoomObjectChanged);
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);

            Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(false, false, false);
		}

		/// <summary>
		/// Undoes Attach after the base deactivation: shows the current object again, stops
		/// listening to current-object changes and hides the locate panel.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();

			var room = Get.CurRoomObject;
			if (room != null)
			{
				room.Hidden = false;
			}

            Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(HandleCurrentRoomObjectChanged);

            Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);

            Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
		}

		/// <summary>
		/// Only an ungrouped current object can be rotated.
		/// </summary>
		public override bool CanStart()
		{
			return Get.CurRoomObject != null && Get.CurRoomObject.Group == null;
		}

        /// <summary>
        /// Clears all edit modes and restores the light before the base reset, so a light switched
        /// off in setup is back on when the tool resets.
        /// </summary>
        protected override void ResetState()
        {
			editSettings.Modes = EditMode.Not;
			TurnLightOn();
            base.ResetState();
        }

        /// <summary>
        /// The original object is made invisible while the copy is edited; PerformUpdate flushes
        /// the queued GUI invalidation before the mounting height is set.
        /// </summary>
        protected override void OnSetupTool()
		{
			var roomObject = Get.CurRoomObject;
			this.LightObject = new RoomElementObject(roomObject);

			m_wasLightOn = false;
			// Only an enabled light is switched off here, and only then does the flag make it come
			// back on later.
			if(roomObject.HasObjectLight())
			{
				var objectLight = RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject);
				if (objectLight != null)
				{
					m_wasLightOn = objectLight.IsEnabled;
					if (m_wasLightOn)
						LightCommands.SwitchOnOffLight(objectLight, false);
				}
			}

			roomObject.Visible = false;
			IsVisibleOriginalObject = true;
			ChangeManager.Invalidate(roomObject, ChangeAspect.Gui);

            ChangeManager.PerformUpdate();
            SetSettings(roomObject);
        }

        /// <summary>
        /// Sets the owner's default mounting height: with no connector, the object's default; with
        /// a FreeObjectConnector, the Z of its matrix applied to the origin; otherwise the object's
        /// mounting height.
        /// </summary>
        private void SetSettings(RoomElement roomObject)
        {
            if (roomObject.Connector == null)
            {
                Owner.DefaultMountingHeight = roomObject.GetDefaultMountingHeight();

            }
            else
            {
                var FreeObjConnector = roomObject.Connector as FreeObjectConnector;
                Owner.DefaultMountingHeight =
                    FreeObjConnector != null
                        ? FreeObjConnector.Matrix.Transform(Point3D.Zero).Z
                        : roomObject.MountingHeight;

            }
        }

        /// <summary>
        /// Nothing is applied without a connector, a transformation matrix or a non-zero rotation
        /// angle.
        /// </summary>
        protected override void OnUpdateTool()
		{
			var roomObject = (RoomObject)this.LightObject.OriginalObject;
			var connector = this.LightObject.Connector;

			if (connector == null || TransformationMatrix == null || RotationAngleZ.Equals(0d))
				return;

			// Degrees; e.g. connector RotationZ 90 and RotationAngleZ 30 give 60, applied below as
			// a rotation of -60·π/180 ≈ -1.047 rad about the edit axis.
			var angle = connector.RotationZ - RotationAngleZ;

			// Bounds are read before the rotation, so the location is rebuilt from where the
			// object stood.
			var oldBounds = roomObject.GetBoundingBox();
			roomObject.SetRotateFlip(new List<RotateFlipStep> { new RotateFlipStep(RotateFlipStepType.Rotate, GetEditAxis(), -angle * Math.PI / 180) });

			ChangeManager.Invalidate(roomObject, ChangeAspect.Geometry);

			var globalConnector = roomObject.GlobalConnector;
			var c = globalConnector.Origin;
			var ortX = globalConnector.OrtX;

			var dX = new Vector2D(ortX.X, ortX.Y);
			var dY = -dX.Normal();
			// The bottom-centre point is the old bounds' centre shifted back by half the width
			// along the object's global X axis and half the thickness along its global Y axis.
			var bottomCenter = oldBounds.CenterPoint
							   - roomObject.Width / 2.0 * roomObject.GlobalMatrix.Transform(Vector3D.OrtX)
							   - roomObject.Thickness / 2.0 * roomObject.GlobalMatrix.Transform(Vector3D.OrtY);

			// Projecting that point onto the connector's X line gives the new X as a signed
			// distance from the connector origin; the dot product with dX picks the sign, so a
			// point 40 behind the origin gives -40.
			var line1 = new Segment2D(c.ToPointXY(), dX);
			var p1 = line1.Project(bottomCenter.ToPointXY());
			var diru1 = new Vector2D(line1.P1, p1);
			double x = (diru1 * dX < 0 ? -1 : 1) * diru1.Length();

			// The same projection onto the perpendicular axis dY gives the new Y; Z is kept.
			var line2 = new Segment2D(c.ToPointXY(), dY);
			var p2 = line2.Project(bottomCenter.ToPointXY());
			var diru2 = new Vector2D(line2.P1, p2);
			double y = (diru2 * dY < 0 ? -1 : 1) * diru2.Length();

			roomObject.Location = new Point3D(x, y, roomObject.Location.Z);
			// The light comes back on only after the geometry and location changes.
			TurnLightOn();

			ChangeManager.Invalidate(this, roomObject, ChangeAspect.Location);
		}

		/// <summary>
		/// The first set flag among X, Y and NormalZ picks the axis, and the angle is the rotation
		/// angle minus the height angle; with no flag set, the existing matrix is redrawn
		/// unchanged.
		/// </summary>
		protected override void HandleCurrentRoomObjectChanged(AbstractConnector newItem)
		{
			if ((editSettings.Modes & EditMode.X) == EditMode.X)
			{
				TempAngleZ = RotationAngleZ - GetHeightAngle();
				TransformationMatrix = base.GetRotationMatrixNotRepeated(Vector3D.OrtX, TempAngleZ);
			}
			else if ((editSettings.Modes & EditMode.Y) == EditMode.Y)
			{
				TempAngleZ = RotationAngleZ - GetHeightAngle();
				TransformationMatrix = base.GetRotationMatrixNotRepeated(Vector3D.OrtY, TempAngleZ);
			}
			else if ((editSettings.Modes & EditMode.NormalZ) == EditMode.NormalZ)
			{
				TempAngleZ = RotationAngleZ - GetHeightAngle();
				TransformationMatrix = base.GetRotationMatrixNotRepeated(Vector3D.OrtZ, TempAngleZ);
			}
			UpdateGui(TransformationMatrix);
		}

		protected override void OnRefresh()
		{
			RefreshGui();
		}

        /// <summary>
        /// Does nothing unless the light was on at setup. If the object has left the document, the
        /// flag stays set so a later call can still switch the light on; otherwise the light is
        /// switched on and the flag is cleared, so this happens once.
        /// </summary>
        private void TurnLightOn()
        {
            if (m_wasLightOn)
            {
                if (LightObject?.OriginalObject != null)
                {
                    RoomObject roomObject = (RoomObject)this.LightObject.OriginalObject;
                    if (roomObject.Document == null)
                    {
                        return;
                    }
                    LightCommands.SwitchOnOffLight(RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject), true);
                    m_wasLightOn = false;
                }
            }
        }
    }


	/// <summary>
	/// Places the current object and its light through connectors; ceiling-mounted objects get a
	/// side-face connector on the room's longest wall face.
	/// </summary>
	internal sealed class PlaceLightTool : RotateToolBase<RoomElementObject>
	{
		/// <summary>
		/// Side-face connector built in setup for ceiling objects; while it is null, GetConnector
		/// and IsPointAllowed fall back to the base.
		/// </summary>
		private AbstractConnector _connector;

		bool wasLightOn = false;
		readonly CustomGuiElement _gui = new CustomGuiElement("TransformSanitaryTool::m_lightBillboardGui");

		public PlaceLightTool(ToolManager2 view)
			: base(view)
		{
			Get.UIManager.LightObject3DModified += HandleLightObject3DModified;
		}

		public void UnsubscribeLightEvents()
		{
			Get.UIManager.LightObject3DModified -= HandleLightObject3DModified;
		}

		/// <summary>
		/// Refuses when there is no current object, or when it is grouped, hidden or marked
		/// non-rotatable by the connector placer.
		/// </summary>
		public override bool CanStart()
		{
			RoomObject obj = Get.CurRoomObject;
			if (obj == null)
				return false;

			if (Get.CurRoomObject.Group != null)
			{
				return false;
			}

			if (Get.CurRoomObject.Hidden)
			{
				return false;
			}

			if (ConnectorPlacer.IsNonRotatableObject(obj))
			{
				return false;
			}

			return true;
		}

		protected override void OnSetupTool()
		{
			var roomObject = Get.CurRoomObject;

			// Unlike the rotate tool, this tool records the original visibility before hiding the
			// object.
			IsVisibleOriginalObject = roomObject.Visible;

			this.LightObject = new RoomElementObject(roomObject);

			// For a ceiling object the copy gets a copy of its global connector, from which
			// FindSideFace derives the side-face connector's location.
			if (roomObject.Connector is CeilingConnector)
			{
				this.LightObject.Connector = roomObject.GlobalConnector.Copy();
				FindSideFace();
			}

			wasLightOn = false;
			if (roomObject.HasObjectLight())
			{
				var objectLight = RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject);
				if (objectLight != null)
				{
					wasLightOn = objectLight.IsEnabled;
					if (wasLightOn)
						LightCommands.SwitchOnOffLight(objectLight, false);
				}
			}

			roomObject.Visible = false;
			ChangeManager.Invalidate(roomObject, ChangeAspect.Gui);

			ChangeManager.PerformUpdate();
            SetSettings(roomObject);
        }

        private void SetSettings(RoomElement roomObject)
        {
            if (roomObject.Connector == null)
            {
                Owner.DefaultMountingHeight = roomObject.GetDefaultMountingHeight();

            }
            else
            {
                var FreeObjConnector = roomObject.Connector as FreeObjectConnector;
                Owner.DefaultMountingHeight =
                    FreeObjConnector != null
                        ? FreeObjConnector.Matrix.Transform(Point3D.Zero).Z
                        : roomObject.MountingHeight;

            }
        }

        protected override void OnUpdateTool()
		{
			var roomObject = (RoomObject)this.LightObject.OriginalObject;
			var connector = this.LightObject.Connector;
			// Ceiling objects always use a fresh CeilingConnector on the same face and always take
			// the placement-matrix branch below.
			bool isCeiling = roomObject.Connector is CeilingConnector;

			if(isCeiling)
				connector = new CeilingConnector(((CeilingConnector)roomObject.Connector).Face);

			if( connector == null)
				return;

			// This branch runs for an actual rotation or for any ceiling object; it places the
			// light at the placement matrix's image of the origin, with the angle equal to the
			// copy's connector rotation minus RotationAngleZ.
			if ((TransformationMatrix != null && !RotationAngleZ.Equals(0d)) || isCeiling)
			{
				var placement = GetPlacementMatrix();
				var location = placement.Transform(new Point3D());
				var angle = LightObject.Connector.RotationZ - RotationAngleZ;
				if (IsWallConnector(LightObject.Connector))
				{
					// the turned object's X axis in level coordinates (a wall's connector axes lie in the wall's own frame)
					var turnedOrt = placement.Transform(Vector3D.OrtX);
					// Direction of the turned X axis in the level plane; e.g. a turned axis of (0,
					// 1) gives π/2.
					var angleRad = Math.Atan2(turnedOrt.Y, turnedOrt.X);
					var newConn = GetNewConnector(location, angleRad);
					// When a new connector is found, its own rotation becomes the angle passed on
					// and is zeroed on the connector, so the rotation reaches AddLightToObject
					// only through the angle argument.
					if (newConn != null)
					{
						connector = newConn;
						angle = connector.RotationZ;
						connector.RotationZ = 0;
					}
				}

				ConnectorPlacer.AddLightToObject(roomObject, connector, angle, location);
			}
			else
			{
				// Without a rotation, the copy's rotate-flip steps are passed; rotationZ stays
				// null unless a wall connector yields a new connector.
				double? rotationZ = null;
				if (IsWallConnector(LightObject.Connector))
				{
					// The connector's global matrix gives its origin and X-axis direction in level
					// coordinates, which are used to find a new connector.
					var globalMatrix = connector.ToGlobal().Matrix;
					var location = globalMatrix.Transform(Point3D.Zero);
					var ort = globalMatrix.Transform(Vector3D.OrtX);
					var angle = Math.Atan2(ort.Y, ort.X);
					var newConn = GetNewConnector(location, angle);
					if (newConn != null)
					{
						connector = newConn;
						rotationZ = connector.RotationZ;
						connector.RotationZ = 0;
					}
				}

				ConnectorPlacer.AddLightToObject(roomObject,
					connector,
					LightObject.RotateFlipSteps,
					rotationZ);
			}

			TurnLightOn();
            ChangeManager.Invalidate(this, roomObject, ChangeAspect.Location);
        }

        private void TurnLightOn()
        {
            if (wasLightOn)
            {
                if (LightObject?.OriginalObject != null)
                {
                    RoomObject roomObject = (RoomObject)this.LightObject.OriginalObject;
                    if (roomObject.Document == null)
                    {
                        return;
                    }
                    LightCommands.SwitchOnOffLight(RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, roomObject), true);
                    wasLightOn = false;
                }
            }
        }

        /// <summary>
        /// Unlike the rotate tool, this does not hide the current object; the current-change
        /// subscription made here must be matched in Deactivate.
        /// </summary>
        public override void Attach()
		{
			base.Attach();

			Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(HandleCurrentRoomObjectChanged);
			Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);

			Get.UIManager.StandardToolBar3D.ShowLocateParamsPanel(false, false, false);
		}

		public override void Deactivate()
		{
			base.Deactivate();

			// Clearing the side-face connector makes the next setup of a non-ceiling object use
			// the base connector.
			_connector = null;

			Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(HandleCurrentRoomObjectChanged);
			Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);

			Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
		}

        /// <summary>
        /// Restores the light before the base reset.
        /// </summary>
        protected override void ResetState()
        {
			TurnLightOn();
            base.ResetState();
        }

        /// <summary>
        /// Picks the longest wall face of the current room, keeping the first one when lengths are
        /// equal, and builds a side-face connector on it. The connector is placed at the copy's
        /// connector location, expressed in the face's local frame through the inverse matrix.
        /// </summary>
        private void FindSideFace()
		{
			ConstructionFace wall = null;

			var lastMaxLength = double.MinValue;
			foreach (ConstructionFace item in Get.CurRoom.WallFaces)
			{
				var curLength = item.Length;
				if (lastMaxLength < curLength)
				{
					lastMaxLength = curLength;
					wall = item; 
				}
			}

			_connector = new SideFaceConnector(wall);
			_connector.Location = _connector.Matrix.Inverse.Transform(LightObject.Connector.Location);
		}

		/// <summary>
		/// With a side-face connector, its location is refreshed from the copy's connector on each
		/// call; both support flags are off during the assignment and both are set to true
		/// afterwards.
		/// </summary>
		protected override AbstractConnector GetConnector()
		{
			if (_connector == null)
				return base.GetConnector();

			_connector.SupportLocation = _connector.SupportRotation = false;
			_connector.Location = _connector.Matrix.Inverse.Transform(LightObject.Connector.Location);
			_connector.SupportLocation = _connector.SupportRotation = true;

			return _connector;
		}

		/// <summary>
		/// Every point is accepted while a side-face connector is in use.
		/// </summary>
		protected override bool IsPointAllowed(Point3D p)
		{
			if (_connector != null)
				return true;

			return base.IsPointAllowed(p);
		}
		
		/// <summary>
		/// In light work mode, a spot light that is on and has an indicator is marked for temporary
		/// display and its indicator area is recomputed, then TorchLight runs; the base leave
		/// always runs last.
		/// </summary>
		protected override void OnLeave()
		{
			if (Get.UIManager.WorkMode == WorkModes.Light)
			{
				var light = (LightObject?.OriginalObject as RoomObject)?.GetRoomObjectLight() as SpotLight;
				if (light != null)
				{
					if (light.IndicatorLight != null && light.IsOn)
					{
						light.ShowTmp = true;
						light.CalcIndicatorArea();
					}
				}

				TorchLight();
			}
			base.OnLeave();
		}
	}
}
