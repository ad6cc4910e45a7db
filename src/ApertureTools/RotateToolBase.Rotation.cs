/*
 * Rotates the preview of an element being placed about its Z axis by dragging around its centre on
 * screen, and draws a gizmo and pick circles for it. Mouse down stores the centre, the start
 * screen angle and the start rotation in _transformState. Each move adds the angle swept, rounded
 * to whole degrees, and rebuilds TransformationMatrix from the connector, and mouse up commits a
 * non-zero rotation. Static helpers build wall connectors, and the debug provider is attached only
 * once it has loaded.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using WPFControls.Utils.Debugging;
using Snapping;

namespace ApertureTools
{
    internal abstract partial class RotateToolBase<T>
    {
        private const double GizmoRadius = 400;

        protected virtual bool RotatesByDrag
        {
            get { return IsRotationMode; }
        }

        protected override bool FollowsMouse
        {
            // The preview tracks the mouse only with the left button down and no rotation drag
            // active.
            get { return InputState != null && (InputState.MouseButtons & MouseButtons.Left) != 0 && !_transformState.IsActive; }
        }

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            // A drag starts only with a connector, drag rotation enabled and the left button
            // pressed.
            if (LightObject?.Connector == null || !RotatesByDrag || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            _transformState.IsActive = true;
            _transformState.Center = GetPlacementCenter();
            _transformState.StartAngle = GetScreenAngle(_transformState.Center);
            _transformState.StartRotation = RotationAngleZ;
            RotationGizmo.Modes = TransformModes.Rotate;
        }

        protected override void OnMouseMove()
        {
            if (!_transformState.IsActive)
            {
                base.OnMouseMove();
                return;
            }
            // Start rotation 30, start screen angle 10 and current angle 55 give 75.
            double angle = _transformState.StartRotation + GetScreenAngle(_transformState.Center) - _transformState.StartAngle;
            RotationAngleZ = Math.Round(angle);
            // GetHeightAngle is subtracted from the matrix angle; the base returns 0.
            TempAngleZ = RotationAngleZ - GetHeightAngle();
            TransformationMatrix = GetRotationMatrixNotRepeated(Vector3D.OrtZ, TempAngleZ);
            HandleCurrentRoomObjectChanged(LightObject.Connector);
        }

        protected override void OnMouseUp()
        {
            if (!_transformState.IsActive)
            {
                base.OnMouseUp();
                return;
            }
            _transformState.IsActive = false;
            RotationGizmo.Modes = TransformModes.None;
            // A zero rotation ends the drag without a commit.
            if (!RotationAngleZ.Equals(0d))
                Commit();
        }

        // The angle (degrees, clockwise on the screen) of the mouse round center as the view shows it.
        private double GetScreenAngle(Point3D center)
        {
            if (View == null || Get.Camera == null)
                return 0;
            Point3D screen = Get.Camera.Project(center, View.Width, View.Height);
            // A centre that projects to NaN reads as angle 0.
            return double.IsNaN(screen.X) ? 0 : Math.Atan2(MouseY - screen.Y, MouseX - screen.X) * 180 / Math.PI;
        }

        // Where the preview stands turned by angle degrees (clockwise) about its own axis through its centre, computed
        // from its connector each time (not cumulated).
        protected Matrix4D GetRotationMatrixNotRepeated(Vector3D axis, double angle)
        {
            Matrix4D placement = GetConnectorPlacement();
            Point3D center = GetPlacementCenter();
            Vector3D globalAxis = placement.Transform(axis);
            globalAxis.Normalize();
            // Moves the centre to the origin, turns by -angle in radians about the transformed
            // axis, and moves back; e.g. 90 degrees turns by -π/2.
            return placement * Matrix4D.BuildTranslation(-center.X, -center.Y, -center.Z) * Matrix4D.BuildRotation(globalAxis, -angle * Math.PI / 180) * Matrix4D.BuildTranslation(center.X, center.Y, center.Z);
        }

        protected virtual double GetHeightAngle()
        {
            return 0;
        }

        protected virtual Tuple<Vector3D, Vector3D, Vector3D> GetRotationAxes()
        {
            return GetGlobalAxes();
        }

        protected void UpdateGui(Matrix4D transformation)
        {
            TransformationMatrix = transformation;
            RefreshPreview();
        }

        private void UpdateRotationGui()
        {
            _pickPointGUI.RemoveAllPrimitives();
            // Gizmo and circles are hidden without a connector, outside drag rotation, or when
            // arrows are hidden.
            if (LightObject?.Connector == null || !RotatesByDrag || RotationGizmo.HideArrows)
            {
                HideGui(RotationGizmo.GuiElement);
                HideGui(_pickPointGUI);
                return;
            }
            Tuple<Vector3D, Vector3D, Vector3D> axes = GetRotationAxes();
            // During a drag the gizmo stays on the centre fixed at the press.
            Point3D center = _transformState.IsActive ? _transformState.Center : GetPlacementCenter();
            RotationGizmo.Update(center, axes.Item3, GizmoRadius, RotationAngleZ);
            foreach (ColoredCircle3DPrimitive circle in CreatePickCircles(center, new Plane(center, axes.Item1, axes.Item2), ColorSchema.TransformObjectIn3DSemitransparentColor))
                _pickPointGUI.AddPrimitive(circle);
            ShowGui(RotationGizmo.GuiElement);
            ShowGui(_pickPointGUI);
        }

        public virtual void CommitAperture()
        {
        }

        protected override void OnFinishTool()
        {
            CommitAperture();
            _transformState.IsActive = false;
        }

        protected void HandleLightObject3DModified(object sender, EventArgs e)
        {
            if (LightObject != null && sender != this)
                RefreshPreview();
        }

        protected static bool IsWallConnector(AbstractConnector connector)
        {
            return connector is SideFaceConnector;
        }

        // A connector on the wall face of the current room nearest location (level coordinates) holding an element
        // there, turned to angle radians from the level's X axis; null without walls.
        protected static AbstractConnector GetNewConnector(Point3D location, double angle)
        {
            // Picks the wall face whose plan segment is nearest to location's XY, by squared
            // distance.
            ConstructionFace face = Get.CurRoom?.WallFaces.OrderBy(f => DistanceTo(f, location)).FirstOrDefault();
            if (face == null)
                return null;
            var connector = new SideFaceConnector(face);
            // The frame includes the parent's global matrix when there is a parent.
            Matrix4D frame = connector.Parent != null ? connector.BaseMatrix * connector.Parent.GlobalMatrix : connector.BaseMatrix;
            Point3D local = frame.Inverse.Transform(location);
            Vector3D ortX = frame.Transform(Vector3D.OrtX);
            // Y 0 puts the connector on the face, keeping local X and Z.
            connector.Location = new Point3D(local.X, 0, local.Z);
            // Subtracts the face's X direction angle and converts to degrees, e.g. angle π/2 on a
            // face along the level's X gives 90.
            connector.RotationZ = (angle - Math.Atan2(ortX.Y, ortX.X)) * 180 / Math.PI;
            return connector;
        }

        private static double DistanceTo(ConstructionFace face, Point3D point)
        {
            return Priteza.Geom2D.Line2D.PtSegDistSq(face.GlobalStartPoint, face.GlobalEndPoint, point.ToPointXY());
        }

        /// <summary>
        /// Set after the first failure, so later calls skip the debug panel for the process.
        /// </summary>
        private static bool s_debugPanelUnavailable;

        private void AttachDebugProvider()
        {
            if (s_debugPanelUnavailable)
                return;
            try
            {
                AddDebugProvider();
            }
            catch (Exception ex)
            {
                s_debugPanelUnavailable = true;
                ErrorManager.Report("RotateToolBase::Attach", "The debug panel is not available here", ex, "", false);
            }
        }

        /// <summary>
        /// Without inlining, types used here are resolved when this method is compiled at its call,
        /// so a load failure is thrown inside the caller's try block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDebugProvider()
        {
            if (_debugProvider == null)
                _debugProvider = new TransformToolDebugProvider(this);
            if (!StateDebugger.Instance.ContainsProvider(_debugProvider))
                StateDebugger.Instance.AddProvider(_debugProvider);
        }
    }
}
