/*
 * Places a light object interactively. On attach, the tool subscribes to the 3D toolbar's locate
 * parameters, makes sure the object has a connector, and shows the preview, box dimension, face
 * overlay and three distance lines. Each mouse move builds a connector under the cursor: a
 * side-face connector on walls (except for light fixtures), or a free connector otherwise. The
 * tool sets that connector and refreshes; a left release after such a move commits. RefreshPreview
 * rebuilds the preview and writes rounded connector values into the toolbar, while toolbar edits
 * flow back into the connector.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using PlaceTools;
using Region = Priteza.Datamodel.Regions.Region;

namespace EditorTools
{
    internal abstract partial class LightObjectTool<T>
    {
        /// <summary>
        /// Holds the semitransparent preview primitives and the vertical line; RefreshPreview
        /// empties and refills it each time.
        /// </summary>
        private readonly CustomGuiElement previewGui = new CustomGuiElement("ChangeObjectLocatorTool::m_previewGui");

        protected LightObjectTool(ToolManager2 manager) : base(manager)
        {
            Owner = PlacementSettings.Shared;
            // RefreshPreview and UpdateDistanceLines test flags of this Mode to decide which
            // helper lines to draw.
            GuiParams = new ToolSettings { Mode = ToolModeKind.All };
            faceOverlay = new Snapping.ConstructionFaceOverlay();
            distanceLine1 = new DistanceDimensions.DistanceLineDimension();
            distanceLine2 = new DistanceDimensions.DistanceLineDimension();
            distanceLine3 = new DistanceDimensions.DistanceLineDimension();
            distanceLine4 = new DistanceDimensions.DistanceLineDimension();
            distanceLine5 = new DistanceDimensions.DistanceLineDimension();
        }

        public override Cursor ToolCursor
        {
            get { return CursorLazy.Value; }
        }

        /// <summary>
        /// When false, OnMouseMove builds no connector, so the object stays where it is while the
        /// mouse moves.
        /// </summary>
        protected virtual bool FollowsMouse
        {
            get { return true; }
        }

        public override void Attach()
        {
            base.Attach();
            Get.UIManager.StandardToolBar3D.LocateParamsChangeEvent += OnLocateParamsChanged;
            Get.UIManager.StandardToolBar3D.LocateParamsWithViewUpdateChanged += OnLocateParamsWithViewUpdateChanged;
            // Movement state is reset on every attach, so a commit needs a fresh
            // connector-producing mouse move in this session.
            ResetMovement();
            hasMoved = false;
            isLocating = true;
            OnSetupTool();
            // Without a light object the tool stays attached and subscribed but shows no preview.
            if (LightObject == null)
                return;
            // A connector is created only when missing, which keeps any placement the object
            // already has.
            if (LightObject.Connector == null)
                LightObject.Connector = CreateConnector();
            OnObjectChanged(boxDimension);
            ShowGui(previewGui);
            ShowGui(boxDimension.VisualElement);
            ShowGui(faceOverlay.GuiElement);
            // Only the first three distance lines are shown and later rebuilt.
            foreach (DistanceDimensions.DistanceLineDimension line in new[] { distanceLine1, distanceLine2, distanceLine3 })
                ShowGui(line.GuiRoot);
            OnStart();
            RefreshPreview();
        }

        protected virtual AbstractConnector CreateConnector()
        {
            return new DefaultConnector();
        }

        public override void Release()
        {
            base.Release();
            OnFinishTool();
            // Invalidates the visibility aspect of the object the light was taken from, when there
            // is one.
            RestoreLightVisibility();
        }

        public virtual void RestoreLightVisibility()
        {
            if (LightObject?.OriginalObject != null)
                ChangeManager.Invalidate(LightObject.OriginalObject, ChangeAspect.VisibilityOfObject);
        }

        protected override void ApplyTool()
        {
            // Updates only when the object's placement centre passes IsPlacementAllowed. By
            // default that means the centre lies over the floor area unless outside placement is
            // allowed.
            if (LightObject?.Connector != null && IsPlacementAllowed(GetPlacementCenter()))
                OnUpdateTool();
        }

        #region Mouse

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            startPoint = InputState.MousePosition;
        }

        protected override void OnMouseMove()
        {
            base.OnMouseMove();
            if (LightObject == null || !FollowsMouse)
                return;
            AbstractConnector connector = GetConnectorUnderMouse();
            if (connector == null)
                return;
            hasMoved = true;
            HandleCurrentRoomObjectChanged(connector);
        }

        protected override void OnMouseUp()
        {
            base.OnMouseUp();
            // A release commits only with the left button, a connector, and at least one move
            // since attach that produced a connector; a click without such a move does nothing.
            if (LightObject?.Connector == null || InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0 || !hasMoved)
                return;
            Commit();
        }

        #endregion

        #region The connector under the mouse

        protected virtual AbstractConnector GetConnectorUnderMouse()
        {
            Point3D hit = PickPoint();
            // A miss returns null, and OnMouseMove then keeps the object's last connector.
            if (hit.IsNaN())
                return null;
            Surface surface = (PickedObject as Region)?.Surface;
            ConstructionFace face = surface?.Face;
            // isSnapped is cleared on every pick and set again only by wall snapping.
            isSnapped = false;
            // Picks on wall surfaces get a side-face connector, except for light fixtures, which
            // always get a free connector.
            if (face != null && surface.Construction is Wall && !(LightObject is LightFixture))
                return GetWallConnector(face, hit);
            var connector = new DefaultConnector();
            Point2D user = LightObject.GetInsertionPoint();
            if (LightObject is LightFixture)
            {
                // A fixture goes under the hit point, shifted by its insertion point, with the
                // height from ComputeHeight at the current position and no rotation.
                connector.Location = new Point3D(hit.X - user.X, hit.Y - user.Y, ComputeHeight(GetPosition(), 0));
                return connector;
            }
            // The current placement's X axis gives the heading; for example, axis (0,1,0) gives 90
            // degrees. The insertion point is rotated by that angle so the hit lands on the
            // insertion point rather than on the object origin.
            Vector3D axis = GetPlacementMatrix().Transform(Vector3D.OrtX);
            double angle = Math.Atan2(axis.Y, axis.X);
            Vector3D offset = Matrix4D.BuildRotationZ(angle).Transform(new Vector3D(user.X, user.Y, 0));
            double floor = Get.CurRoom?.Floor.MountingHeight ?? 0;
            // The height is the floor's mounting height plus the default mounting height, so it
            // does not follow the hit's Z.
            connector.Location = new Point3D(hit.X - offset.X, hit.Y - offset.Y, floor + Owner.DefaultMountingHeight);
            connector.RotationZ = angle * 180 / Math.PI;
            return connector;
        }

        protected AbstractConnector GetWallConnector(ConstructionFace face, Point3D hit)
        {
            var connector = new SideFaceConnector(face);
            Matrix4D frame = GetFrame(connector);
            // The hit is projected onto the face's plane and expressed in the connector frame,
            // where X runs along the face.
            Point3D local = frame.Inverse.Transform(face.Surface.TransformTo3D(face.Surface.Project(hit)));
            // left is the object origin along the face: the hit's X minus the insertion point's X.
            double left = local.X - LightObject.GetInsertionPoint().X;
            Room room = face.Room ?? Get.CurRoom;
            if (Owner.IsSnappingEnabled && room != null)
            {
                // The connection map is rebuilt only when none exists or the room changes. The
                // Shift key state is read only at that moment, so pressing Shift later has no
                // effect until the room changes.
                if (faceConnectionMap == null || faceConnectionMap.Room != room)
                    faceConnectionMap = new Snapping.FaceConnectionMap(room, LightObject, InputState != null && InputState.ShiftKey);
                // the face's connections snap the object's centre
                Point3D centre = frame.Transform(new Point3D(left + LightObject.Width / 2, local.Y, local.Z));
                // Snapping changes only the coordinate along the face and keeps the centre's own
                // Y. The snapped centre is turned back into a left edge by subtracting half the
                // width.
                Point2D snapped = faceConnectionMap[face].ProjectPoint(centre, Owner);
                Point2D point = face.Surface.Project(centre);
                // isSnapped is true only when the map returned a point that differs from the plain
                // projection.
                isSnapped = !snapped.IsNaN() && snapped != point;
                if (!snapped.IsNaN())
                    left = frame.Inverse.Transform(face.Surface.TransformTo3D(new Point2D(snapped.X, point.Y))).X - LightObject.Width / 2;
                faceOverlay.ShowFaces(face, faceConnectionMap[face]);
            }
            // Only X follows the hit; Y is always 0 and Z is the default mounting height.
            connector.Location = new Point3D(left, 0, Owner.DefaultMountingHeight);
            return connector;
        }

        protected static Matrix4D GetFrame(AbstractConnector connector)
        {
            // With a parent, the frame is the base matrix placed within the parent's global
            // matrix; otherwise it is the base matrix alone.
            return connector.Parent != null ? connector.BaseMatrix * connector.Parent.GlobalMatrix : connector.BaseMatrix;
        }

        protected Matrix4D GetPlacementMatrix()
        {
            // An explicit TransformationMatrix takes precedence over the matrix built from the
            // connector.
            return TransformationMatrix ?? GetConnectorPlacement();
        }

        protected Matrix4D GetConnectorPlacement()
        {
            AbstractConnector connector = LightObject?.Connector;
            if (connector == null)
                return new Matrix4D();
            Matrix4D matrix = LightObject.GetTransform().BuildMatrix();
            // The object's own transform is lifted into world space through the parent's global
            // matrix when there is a parent.
            return connector.Parent != null ? matrix * connector.Parent.GlobalMatrix : matrix;
        }

        protected Point3D GetPlacementCenter()
        {
            // World position of the footprint centre at the base: half the width, half the
            // thickness, height 0.
            return GetPlacementMatrix().Transform(new Point3D(LightObject.Width / 2, LightObject.Thickness / 2, 0));
        }

        protected virtual double ComputeHeight(Point3D location, double offset)
        {
            return CalculateElevation(location, offset);
        }

        protected virtual AbstractConnector ClampConnectorHeight()
        {
            AbstractConnector connector = LightObject.Connector;
            // Negative heights are clamped to 0 on every connector except a DefaultConnector,
            // which may sit below 0.
            if (connector != null && connector.Location.Z < 0 && !(connector is DefaultConnector))
                connector.Location = new Point3D(connector.Location.X, connector.Location.Y, 0);
            return connector;
        }

        protected virtual bool IsPlacementAllowed(Point3D hit3DPos)
        {
            return IsPointAllowed(hit3DPos);
        }

        protected virtual bool IsPointAllowed(Point3D p)
        {
            Room room = Get.CurRoom;
            // A point is allowed when outside placement is on, there is no current room, the point
            // is NaN, or its XY lies inside the floor area.
            return Owner.IsPlaceOutsideRoomAllowed || room == null || p.IsNaN() || room.Floor.Area.Contains(p.ToPointXY());
        }

        #endregion

        #region The connector changed

        protected virtual void HandleCurrentRoomObjectChanged(AbstractConnector connector)
        {
            // HandleCurrentRoomObjectChanged, AlignShowerDrain and SetConnector form a chain of
            // overridable steps that by default just sets the connector.
            AlignShowerDrain(connector);
        }

        protected virtual void AlignShowerDrain(AbstractConnector connector)
        {
            SetConnector(connector);
        }

        protected virtual void SetConnector(AbstractConnector connector)
        {
            if (connector == null || LightObject == null)
                return;
            LightObject.Connector = connector;
            // OnConnectorChanged runs before OnConnectorSet, which clamps the height and refreshes
            // the preview.
            OnConnectorChanged(connector);
            OnConnectorSet();
        }

        #endregion

        #region IPositionable

        public virtual Point3D GetPosition()
        {
            // World position of the connector origin, or NaN when there is no connector.
            return LightObject?.Connector == null ? Point3D.NaN : GetPlacementMatrix().Transform(Point3D.Zero);
        }

        public void SetOffsetX(double value)
        {
            Shift(new Vector3D(value, 0, 0));
        }

        public void SetOffsetY(double value)
        {
            Shift(new Vector3D(0, value, 0));
        }

        public void SetOffsetZ(double value)
        {
            Shift(new Vector3D(0, 0, value));
        }

        private void Shift(Vector3D offset)
        {
            AbstractConnector connector = LightObject?.Connector;
            if (connector == null)
                return;
            // Offsets are added in connector coordinates, so on a wall connector X moves the
            // object along the face.
            connector.Location = connector.Location + offset;
            OnPositionEdited();
        }

        #endregion

        #region Refresh

        protected override void OnConnectorSet()
        {
            ClampConnectorHeight();
            RefreshPreview();
        }

        protected override void OnPositionEdited()
        {
            RefreshPreview();
        }

        protected override void OnViewUpdateModeChanged()
        {
            RefreshPreview();
        }

        protected override void OnLocateParamsChanged(object sender, EventArgs e)
        {
            AbstractConnector connector = LightObject?.Connector;
            if (connector == null)
                return;
            var bar = Get.UIManager.StandardToolBar3D;
            // The toolbar distance always replaces X. Height and angle are taken only when their
            // fields are visible, and Y is never changed.
            connector.Location = new Point3D(bar.LocateDistance, connector.Location.Y, bar.LocateHeightVisible ? bar.LocateHeight : connector.Location.Z);
            if (bar.LocateAngleVisible)
                connector.RotationZ = bar.LocateAngle;
            // Without view update, the connector changes without a preview refresh until the next
            // one.
            if (bar.LocateParamsWithViewUpdate)
                OnPositionEdited();
        }

        protected void RefreshPreview()
        {
            // Cleared first so repeated refreshes do not stack primitives.
            previewGui.RemoveAllPrimitives();
            if (LightObject?.Connector != null)
            {
                Matrix4D placement = GetPlacementMatrix();
                Color color = ColorSchema.PlaceObjectIn3DSemitransparentColor;
                if (LightObject.Geometry != null)
                {
                    // Each material object that has geometry becomes one semitransparent primitive
                    // at its world transform.
                    LightObject.Geometry.VisitMaterialObjects(LightObject.GeometryToWorld(placement), (materialObject, matrix) =>
                    {
                        if (materialObject.Geometry != null)
                            previewGui.AddPrimitive(new GeometryPrimitive { Geometry = materialObject.Geometry, Transform = matrix, Color = color, IsEnabled = true, ZOrder = 0.5f, AssociatedObject = LightObject });
                    });
                }
                // Without geometry, a Width × Thickness × Height box transformed by the placement
                // stands in for the bounds.
                BoundingBox box = LightObject.Geometry != null ? LightObject.Geometry.CalculateBoundingBox(LightObject.GeometryToWorld(placement)) : new BoundingBox(LightObject.Width, LightObject.Thickness, LightObject.Height).Transform(placement);
                boxDimension.BoundingBox = box;
                boxDimension.AssociatedObject = LightObject.OriginalObject;
                OnObjectChanged(boxDimension);
                boxDimension.Rebuild();
                // The vertical line drops from the bottom centre of the box to the floor's
                // mounting height.
                if ((GuiParams.Mode & ToolModeKind.DrawVerticalLines) != 0 || GuiParams.ShowAlwaysVerticalLine)
                {
                    double floor = Get.CurRoom?.Floor.MountingHeight ?? 0;
                    var line = new ColoredLines3DPrimitive { Color = ColorSchema.PlaceObjectIn3DColor, DashWidth = 5, IsEnabled = true, IsVisibleBehindObjectsInSpace = true, ZOrder = 0.25f };
                    line.Lines.Add(new StreightLine3D(new Point3D(box.CenterPoint.X, box.CenterPoint.Y, box.MinZ), new Point3D(box.CenterPoint.X, box.CenterPoint.Y, floor)));
                    previewGui.AddPrimitive(line);
                }
                UpdateDistanceLines(box);
                var bar = Get.UIManager.StandardToolBar3D;
                // Values written back are rounded to whole units; for example, 1234.6 shows as
                // 1235, and an exact half such as 1234.5 rounds to even, giving 1234.
                bar.LocateDistance = Math.Round(LightObject.Connector.Location.X);
                bar.LocateHeight = Math.Round(LightObject.Connector.Location.Z);
                bar.LocateAngle = Math.Round(LightObject.Connector.RotationZ);
                bar.UpdateToolBar();
            }
            OnRefresh();
            Redraw();
        }

        private void UpdateDistanceLines(BoundingBox box)
        {
            var side = LightObject.Connector as SideFaceConnector;
            ConstructionFace face = side?.Face;
            // Distance lines appear only for wall-face placement with the horizontal-lines mode
            // flag set.
            bool show = face != null && (GuiParams.Mode & ToolModeKind.DrawHorizontalLinesParallelToZAxis) != 0;
            distanceLine1.IsEnabled = distanceLine2.IsEnabled = distanceLine3.IsEnabled = show;
            if (show)
            {
                Matrix4D frame = GetFrame(side);
                // left is the object origin and right the point one width further along its X
                // axis, both in world space.
                Point3D left = GetPlacementMatrix().Transform(Point3D.Zero), right = GetPlacementMatrix().Transform(new Point3D(LightObject.Width, 0, 0));
                Point3D faceStart = frame.Transform(Point3D.Zero), faceEnd = frame.Transform(new Point3D(face.Length, 0, 0));
                var start = new Point3D(faceStart.X, faceStart.Y, left.Z);
                var end = new Point3D(faceEnd.X, faceEnd.Y, left.Z);
                double floor = Get.CurRoom?.Floor.MountingHeight ?? 0;
                Set(distanceLine1, start, left);
                Set(distanceLine2, right, end);
                Set(distanceLine3, new Point3D(left.X, left.Y, floor), left);
            }
            // The lines are rebuilt even when hidden, so they match the state just set.
            foreach (DistanceDimensions.DistanceLineDimension line in new[] { distanceLine1, distanceLine2, distanceLine3 })
                line.Rebuild();
        }

        private static void Set(DistanceDimensions.DistanceLineDimension line, Point3D start, Point3D end)
        {
            line.StartPoint = start;
            line.EndPoint = end;
            line.ShowValue = true;
            line.LinesColor = ColorSchema.PlaceObjectIn3DColor;
            line.IsVisibleBehindObjectsInSpace = true;
        }

        #endregion
    }
}
