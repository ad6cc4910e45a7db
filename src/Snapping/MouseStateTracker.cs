/*
 * Turns the mouse buttons held at a press into a MouseOperation that is kept in a field until the
 * next press or Reset, and that callers read back with GetState. A right or middle press first
 * picks under the cursor to find a 3D rotation center, and whether one was found decides between
 * object rotation and tilting. The center is looked up in a fixed order: empty space over a room,
 * then a room object, its transformable geometry, rotatable geometry or its aperture, and finally
 * a point-returning pick. The same namespace holds an overlay that redraws a construction face's
 * segment connections as two colored 3D line sets on one reusable GUI element.
 */
namespace Snapping
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Lights;
    using Priteza.Framework;
    using Priteza.Geom2D;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Gui;
    using Priteza.Geom3D.Objects3d;
    using App.RoomEditor;

    internal sealed partial class MouseStateTracker
    {
        /// <summary>
        /// Current operation; None after Reset or when no handled button is held.
        /// </summary>
        private MouseOperation operation;
        /// <summary>
        /// Written only by TryFindRotationCenter; the early false returns leave the previous value
        /// in place, while the final out-parameter pick always overwrites it.
        /// </summary>
        private Point3D rotationCenter;
        private Point mouseLocation;

        public MouseStateTracker(PickableView view)
        {
            View3D = view;
        }

        private PickableView View3D
        {
            get;
            set;
        }

        /// <summary>
        /// Both right and middle trigger the search; when both are held it runs twice, and the
        /// second result decides hasCenter. A left-only press never searches, so hasCenter stays
        /// false.
        /// </summary>
        public void HandleMouseDown(Point2D location, MouseButtons buttons)
        {
            var hasCenter = false;
            if ((buttons & MouseButtons.Right) == MouseButtons.Right)
                hasCenter = TryFindRotationCenter(location);

            if ((buttons & MouseButtons.Middle) == MouseButtons.Middle)
                hasCenter = TryFindRotationCenter(location);

            SetButtonState(buttons, hasCenter);
        }

        public void SetButtonState(MouseButtons buttons, Boolean hasCenter = true)
        {
            var pressed = buttons;
            if (((pressed & MouseButtons.Right) == MouseButtons.Right) & hasCenter && ((pressed & MouseButtons.Left) == MouseButtons.Left))
                operation = MouseOperation.RotateTransform;
            else if (((pressed & MouseButtons.Right) == MouseButtons.Right) & hasCenter)
                operation = MouseOperation.RotateObject;
            else if (((pressed & MouseButtons.Right) == MouseButtons.Right) && !hasCenter)
                operation = MouseOperation.Tilt;
            else if ((pressed & MouseButtons.Left) == MouseButtons.Left)
                operation = MouseOperation.Tilt;
            else if ((pressed & MouseButtons.Middle) == MouseButtons.Middle)
                operation = MouseOperation.TiltDefaultPlane;
            else
                operation = MouseOperation.None;
        }

        public void SetMouseLocation(Int32 x, Int32 y)
        {
            // mouseLocation is a struct field, so setting X and Y updates it in place.
            mouseLocation.X = x;
            mouseLocation.Y = y;
        }

        public MouseOperation GetState()
        {
            return operation;
        }

        public void Reset()
        {
            operation = MouseOperation.None;
        }

        // Check if there under the cursor is a room object
        private Boolean TryFindRotationCenter(Point2D location)
        {
            var picked = View3D.Pick((Int32)location.X, (Int32)location.Y, true);
            if (picked == null && Priteza.Framework.Get.CurRoom != null)
            {
                rotationCenter = GetRoomCenter();
                return true;
            }

            var roomObject = picked as RoomObject;
            if (roomObject != null)
            {
                // The object's static geometry is bounded in world space via its global matrix,
                // and the box center is used.
                rotationCenter = roomObject.StaticGeometry.CalculateBoundingBox(roomObject.GlobalMatrix).CenterPoint;
                return true;
            }

            var transformable = picked as TransformableRoomObjectGeometry;
            if (transformable != null)
            {
                var parentObject = transformable.Parent as RoomObject;
                if (parentObject != null)
                {
                    rotationCenter = parentObject.StaticGeometry.CalculateBoundingBox(parentObject.GlobalMatrix).CenterPoint;
                    return true;
                }
                // Transformable geometry whose parent is not a RoomObject ends the search with no
                // center and skips the final pick.
                return false;
            }

            var rotatable = picked as RotatableGeometry;
            if (rotatable != null)
            {
                var geometryBox = rotatable.Geometry.CalculateBoundingBox();
                if (!geometryBox.IsEmpty)
                {
                    rotationCenter = geometryBox.CenterPoint;
                    return true;
                }

                // Only an empty geometry box falls back to the parent aperture's 3D object; an
                // empty aperture box, or a non-aperture parent, yields no center.
                var aperture = rotatable.Parent as Aperture;
                if (aperture != null)
                {
                    var apertureBox = aperture.Object3D.CalculateBoundingBox();
                    if (apertureBox.IsEmpty)
                        return false;

                    rotationCenter = apertureBox.CenterPoint;
                    return true;
                }

                return false;
            }

            // This Pick overload writes a 3D point straight into rotationCenter, and its boolean
            // becomes the result.
            if (View3D.Pick((Int32)location.X, (Int32)location.Y, true, out rotationCenter))
                return true;

            return false;
        }

        /// <summary>
        /// X and Y are the center of the floor's main region bounds, and Z is the level floor's
        /// mounting height plus the user's DefaultCenterViewpointHeight. For example, bounds 0..4
        /// by 0..3 with a mounting height of 0 and a setting of 1.6 give (2, 1.5, 1.6). With no
        /// current room it returns a default Point3D.
        /// </summary>
        private Point3D GetRoomCenter()
        {
            var room = Priteza.Framework.Get.CurRoom;
            if (room == null)
                return new Point3D();

            var bounds = room.Floor.Surface.MainRegion.Area.GetBounds();
            var height = room.Level.Floor.MountingHeight + Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DefaultCenterViewpointHeight;

            return new Point3D(bounds.CenterX, bounds.CenterY, height);
        }
    }

    /// <summary>
    /// Owns one CustomGuiElement for its whole lifetime; each ShowFaces call clears it first, so
    /// only the latest face is drawn.
    /// </summary>
    internal sealed class ConstructionFaceOverlay
    {
        private readonly CustomGuiElement guiElement = new CustomGuiElement("PlaceToolDebugGUI::m_gui");

        public CustomGuiElement GuiElement
        {
            get { return guiElement; }
        }

        public void ShowFaces(ConstructionFace face, FaceConnection connections)
        {
            guiElement.RemoveAllPrimitives();

            // The two line sets differ only in color; both are dashed, share one ZOrder and stay
            // visible behind other objects.
            var snapLines = new ColoredLines3DPrimitive
                    {
                        AssociatedObject = face,
                        Color = Color.RoyalBlue,
                        ZOrder = 0.25f,
                        DashWidth = 5,
                        IsVisibleBehindObjectsInSpace = true
                    };

            var chainLines = new ColoredLines3DPrimitive
                    {
                        AssociatedObject = face,
                        Color = Color.OrangeRed,
                        ZOrder = 0.25f,
                        DashWidth = 5,
                        IsVisibleBehindObjectsInSpace = true
                    };

            // Segment endpoints are 2D in the face's surface and are mapped to 3D through that
            // surface. SnapConnection goes to the blue set and ChainedConnection to the orange
            // set; other connection types are not drawn.
            foreach (SegmentConnection connection in connections)
            {
                var start = face.Surface.TransformTo3D(connection.Segment.P1);
                var end = face.Surface.TransformTo3D(connection.Segment.P2);

                if (connection is SnapConnection)
                    snapLines.Lines.Add(new StreightLine3D(start, end));
                else if (connection is ChainedConnection)
                    chainLines.Lines.Add(new StreightLine3D(start, end));
            }

            // Both primitives are added even when empty, so the element always holds exactly two.
            guiElement.AddPrimitive(snapLines);
            guiElement.AddPrimitive(chainLines);
        }
    }
}
