/*
 * Turns tool mouse input into camera moves. Mouse-down records where the press began and sets up
 * the operation. Moves past a small threshold start a drag, and each move changes the camera by
 * the pixel delta according to the current operation. Mouse-up ends the drag and resets.
 * InputSource must be set, or HandleInput does nothing and returns false. rotationCenter,
 * mouseLocation and operation are shared with the rest of the class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EditorTools;
using Priteza.Geom3D;

namespace Snapping
{
    internal sealed partial class MouseStateTracker
    {
        /// <summary>
        /// 360 pixels turn the view by pi, a half turn; 90 pixels give pi/4, which is 45 degrees.
        /// </summary>
        private const double RadiansPerPixel = Math.PI / 360;
        private const double MillimetresPerPixel = 10;
        /// <summary>
        /// A move within 3 pixels of the press on both axes still counts as a click.
        /// </summary>
        private const int DragThreshold = 3;
        /// <summary>
        /// Tilt stops just short of straight up or down.
        /// </summary>
        private const double MaxTilt = Math.PI / 2 - 0.01;

        private Point dragStart;
        private bool dragging;

        internal Func<ToolInputState> InputSource { get; set; }

        public bool HandleInput(int input)
        {
            ToolInputState state = InputSource?.Invoke();
            if (state == null)
                return false;
            int x = (int)state.MousePosition.X, y = (int)state.MousePosition.Y;
            switch (input)
            {
                case ToolBase.MouseDownInput:
                    if (View3D != null)
                    {
                        HandleMouseDown(state.MousePosition, state.MouseButtons);
                    }
                    else
                    {
                        rotationCenter = GetRoomCenter();
                        SetButtonState(state.MouseButtons, Priteza.Framework.Get.CurRoom != null);
                    }
                    SetMouseLocation(x, y);
                    dragStart = new Point(x, y);
                    dragging = false;
                    return false;
                case ToolBase.MouseMoveInput:
                    if (operation == MouseOperation.None || state.MouseButtons == MouseButtons.None)
                        return false;
                    // A move inside the threshold is reported as handled without moving the
                    // camera.
                    if (!dragging && Math.Abs(x - dragStart.X) <= DragThreshold && Math.Abs(y - dragStart.Y) <= DragThreshold)
                        return true;
                    dragging = true;
                    // The delta is taken from the last location rather than from dragStart, so
                    // each move adds only its own step.
                    Drag(x - mouseLocation.X, y - mouseLocation.Y);
                    SetMouseLocation(x, y);
                    return true;
                case ToolBase.MouseUpInput:
                    bool wasDragging = dragging;
                    dragging = false;
                    Reset();
                    // Returns true only when a drag took place, so a plain click is not reported
                    // as handled.
                    return wasDragging;
                default:
                    return false;
            }
        }

        // Moves the document's camera by a drag of (dx, dy) pixels.
        private void Drag(int dx, int dy)
        {
            Camera camera = Priteza.Framework.Get.Camera;
            if (camera == null || (dx == 0 && dy == 0))
                return;
            // Changes are made on a clone and assigned back once; operations that are not handled
            // return before the assignment.
            Camera moved = camera.Clone();
            switch (operation)
            {
                case MouseOperation.Tilt:
                    moved.Pan -= dx * RadiansPerPixel;
                    moved.Tilt = Clamp(moved.Tilt - dy * RadiansPerPixel);
                    break;
                case MouseOperation.RotateObject:
                    Orbit(moved, -dx * RadiansPerPixel, dy * RadiansPerPixel, 1);
                    break;
                case MouseOperation.RotateTransform:
                    // Horizontal drag orbits and vertical drag scales distance: dy = 100 gives a
                    // scale of 1.5, and dy = -200 would give 0, raised to 0.1.
                    Orbit(moved, -dx * RadiansPerPixel, 0, Math.Max(0.1, 1 + dy * 0.005));
                    break;
                case MouseOperation.TiltDefaultPlane:
                    Vector3D forward = moved.Forward;
                    // The forward direction is flattened onto the ground. When the camera looks
                    // straight down, the direction is taken from Pan instead.
                    var ahead = new Vector3D(forward.X, forward.Y, 0);
                    if (ahead.Length() < 1e-9)
                        ahead = new Vector3D(Math.Sin(moved.Pan), -Math.Cos(moved.Pan), 0);
                    ahead.Normalize();
                    // For ahead (0,1,0) this gives right (1,0,0).
                    var right = new Vector3D(-ahead.Y, ahead.X, 0) * -1;
                    // Each pixel moves the camera 10 units: dragging right moves it against right,
                    // and dragging down moves it ahead.
                    moved.Location = moved.Location + right * (-dx * MillimetresPerPixel) + ahead * (dy * MillimetresPerPixel);
                    break;
                default:
                    return;
            }
            camera.Assign(moved);
        }

        /// <summary>
        /// Rotates the center-to-camera offset about Z by pan. It then adds tilt to the offset's
        /// elevation with a clamp, scales the distance and rebuilds the offset. The camera's own
        /// Pan and Tilt change by the same angles.
        /// </summary>
        private void Orbit(Camera camera, double pan, double tilt, double scale)
        {
            Vector3D offset = new Vector3D(rotationCenter, camera.Location);
            offset = Matrix4D.BuildRotation(Vector3D.OrtZ, pan).Transform(offset);
            double distance = offset.Length();
            // A camera sitting at the rotation center is left unchanged.
            if (distance < 1e-6)
                return;
            double horizontal = Math.Sqrt(offset.X * offset.X + offset.Y * offset.Y);
            double elevation = Math.Atan2(offset.Z, horizontal);
            double newElevation = Clamp(elevation + tilt);
            double azimuth = Math.Atan2(offset.Y, offset.X);
            distance *= scale;
            offset = new Vector3D(Math.Cos(azimuth) * Math.Cos(newElevation), Math.Sin(azimuth) * Math.Cos(newElevation), Math.Sin(newElevation)) * distance;
            camera.Location = rotationCenter + offset;
            camera.Pan += pan;
            // Tilt is corrected by the clamped change in elevation, so once elevation hits its
            // limit the view tilt stops changing too.
            camera.Tilt = Clamp(camera.Tilt - (newElevation - elevation));
        }

        private static double Clamp(double tilt)
        {
            return Math.Max(-MaxTilt, Math.Min(MaxTilt, tilt));
        }
    }
}
