/*
 * Holds the shared behaviour of the editor's tools. It records which mouse buttons are held around
 * each input and dispatches that input. It also runs chains of overridable calls for activation
 * and deactivation. Overlay elements shown by a tool are tracked so Deactivate can hide all of
 * them. It also turns the current mouse position into a picked object, a picked point, a view ray
 * or a hit on a horizontal plane.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;

namespace EditorTools
{
    internal partial class ToolBase
    {
        /// <summary>
        /// Input codes passed from ToolManager2 into HandleMouse.
        /// </summary>
        internal const int MouseDownInput = 0, MouseMoveInput = 1, MouseUpInput = 2;

        /// <summary>
        /// Overlay elements this tool has put on the view; Deactivate hides every one still listed.
        /// </summary>
        private readonly List<GuiElement> shownGui = new List<GuiElement>();

        internal void HandleMouse(int input, MouseButtons button)
        {
            // The bit is set before handling and cleared in finally, so a handler that throws on
            // mouse-up still leaves the button released. With Left and Right both held, releasing
            // Right clears only Right.
            if (input == MouseDownInput)
                PressedMouseButtons |= button;
            try
            {
                HandleCommand(input);
            }
            finally
            {
                if (input == MouseUpInput)
                    PressedMouseButtons &= ~button;
            }
        }

        protected virtual void HandleInput(int input)
        {
            switch (input)
            {
                case MouseDownInput:
                    OnMouseDown();
                    break;
                case MouseMoveInput:
                    OnMouseMove();
                    break;
                case MouseUpInput:
                    OnMouseUp();
                    break;
            }
        }

        protected virtual void OnMouseUp()
        {
        }

        #region Life cycle (the manager calls CanActivate, Deactivate, Reset, Activate; the other names chain into these)

        /// <summary>
        /// CanActivate, CanStart and CanPlace call down a chain, so overriding any one of them
        /// decides activation unless a higher one is overridden too.
        /// </summary>
        public virtual bool CanActivate()
        {
            return CanStart();
        }

        public virtual bool CanStart()
        {
            return CanPlace();
        }

        public virtual bool CanPlace()
        {
            return true;
        }

        /// <summary>
        /// Activation runs OnActivate, Attach, OnActivated2, Initialize and OnActivated in that
        /// order before the cursor is set, so overriding a link without calling base cuts off
        /// everything after it.
        /// </summary>
        public virtual void Activate()
        {
            OnActivate();
            UpdateCursor();
        }

        public virtual void OnActivate()
        {
            Attach();
        }

        public virtual void Attach()
        {
            OnActivated2();
        }

        public virtual void OnActivated2()
        {
            Initialize();
        }

        public virtual void Initialize()
        {
            OnActivated();
        }

        public virtual void Deactivate()
        {
            OnDeactivate();
            OnDeactivated();
            OnDeactivate2();
            Finish();
            Release();
            // A copy is iterated because HideGui removes from shownGui, and changing the list
            // while enumerating it would throw.
            foreach (GuiElement element in shownGui.ToArray())
                HideGui(element);
            Redraw();
            if (View != null)
                View.Cursor = Cursors.Default;
        }

        public virtual void OnDeactivated()
        {
        }

        public virtual void OnDeactivate2()
        {
        }

        protected virtual void Finish()
        {
        }

        public virtual void Release()
        {
        }

        public virtual void ClearAllState()
        {
            Reset();
        }

        #endregion

        #region Cursor

        public virtual Cursor Cursor
        {
            get { return ToolCursor; }
        }

        public virtual Cursor PlacementCursor
        {
            get { return Cursor; }
        }

        /// <summary>
        /// PlacementCursor falls back to Cursor and then to ToolCursor; a null result becomes the
        /// default arrow.
        /// </summary>
        protected void UpdateCursor()
        {
            if (View != null)
                View.Cursor = PlacementCursor ?? Cursors.Default;
        }

        #endregion

        #region GUI overlay and picking

        protected void ShowGui(GuiElement element)
        {
            // Adding the same element twice is ignored, so it is never put on the view twice.
            if (shownGui.Contains(element))
                return;
            shownGui.Add(element);
            View?.AddGuiElement(element);
        }

        protected void HideGui(GuiElement element)
        {
            // Only elements this tool showed are removed from the view.
            if (shownGui.Remove(element))
                View?.Adapter.Exporter.RemoveGuiElement(element);
        }

        protected void Redraw()
        {
            View?.DrawScene();
        }

        protected int MouseX
        {
            // The position is truncated to whole pixels; without input state it reads as 0.
            get { return InputState == null ? 0 : (int)InputState.MousePosition.X; }
        }

        protected int MouseY
        {
            get { return InputState == null ? 0 : (int)InputState.MousePosition.Y; }
        }

        protected object PickedObject
        {
            get
            {
                ToolInputState state = InputState;
                if (state == null || View == null)
                    return null;
                // The first successful pick is cached on the input state, so later reads for the
                // same mouse event do not pick again; a null result is not cached and is retried
                // on each read.
                return state.PickedObject ?? (state.PickedObject = View.Pick(MouseX, MouseY, true));
            }
        }

        protected Point3D PickPoint()
        {
            Point3D point;
            // Point3D.NaN means no view, no input state or nothing under the cursor.
            return View != null && InputState != null && View.Pick(MouseX, MouseY, true, out point) ? point : Point3D.NaN;
        }

        // The ray from the eye through the view pixel (x, y): its start and direction (zero without a camera or view).
        protected Vector3D GetViewRay(double x, double y, out Point3D origin)
        {
            Camera camera = Priteza.Framework.Get.Camera;
            origin = Point3D.NaN;
            if (camera == null || View == null || View.Width <= 0 || View.Height <= 0)
                return Vector3D.Zero;
            Vector3D up = Vector3D.OrtZ, forward = Vector3D.OrtX;
            Camera.CalculateUpForward(camera.Tilt, camera.Pan, ref up, ref forward);
            Vector3D right = forward.VectorProduct(up);
            // Offsets are taken from the view centre with y flipped, since screen y grows
            // downward.
            double dx = x - View.Width / 2.0, dy = View.Height / 2.0 - y;
            origin = camera.Location;
            if (camera.Projection == Camera.ProjectionType.Parallel)
            {
                // k is the scale per pixel: the camera's Width, else its Height widened by the
                // view's aspect ratio, else the view width itself, which gives 1. With an 800 by
                // 600 view, Width 0 and Height 300, the span is 400 and k is 0.5.
                double k = (camera.Width > 0 ? camera.Width : camera.Height > 0 ? camera.Height * (double)View.Width / View.Height : View.Width) / View.Width;
                // A parallel camera shifts the ray's start across the image plane, and every ray
                // keeps the forward direction.
                origin = origin + right * (dx * k) + up * (dy * k);
                return forward;
            }
            // Distance in pixels from the eye to the image plane, from half the angle of view in
            // degrees. With an 800-pixel view and 90 degrees, tan 45 is 1, scale is 400, and the
            // centre pixel's ray is forward times 400. The returned vector is not normalized.
            double scale = View.Width / 2.0 / System.Math.Tan(camera.AngleOfView * System.Math.PI / 360);
            return forward * scale + right * dx + up * dy;
        }

        protected Point3D PickOnHorizontalPlane(double z)
        {
            Point3D origin;
            Vector3D direction = GetViewRay(MouseX, MouseY, out origin);
            // Rays that are nearly level with the plane are rejected rather than divided by almost
            // zero.
            if (origin.IsNaN() || System.Math.Abs(direction.Z) < 1e-9)
                return Point3D.NaN;
            // t is a multiple of the unnormalized direction, not a distance. With origin z 1000,
            // direction z -400 and plane z 0, t is 2.5. A t that is zero or negative puts the
            // plane behind the eye.
            double t = (z - origin.Z) / direction.Z;
            return t <= 0 ? Point3D.NaN : origin + direction * t;
        }

        #endregion
    }
}
