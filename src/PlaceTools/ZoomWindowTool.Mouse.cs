/*
 * Zooms to a rectangle dragged with the left button. Mouse-down starts a selection, recording the
 * screen position for the overlay form and the view position for the zoom. Mouse-move updates the
 * second corner and resizes the form. Mouse-up closes the form and commits only if the zoom was
 * applied. Deactivation cancels any selection in progress.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal partial class ZoomWindowTool
    {
        /// <summary>
        /// Lower bound for the zoomed angle of view, in the camera's AngleOfView units.
        /// </summary>
        private const double MinAngleOfView = 5;

        protected override void OnMouseDown()
        {
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            isSelecting = true;
            // The screen position positions the overlay form, while the view corners feed the zoom
            // calculation.
            startMousePosition = Control.MousePosition;
            firstCorner = secondCorner = InputState.MousePosition;
            ShowSelectionWindow();
        }

        protected override void OnMouseMove()
        {
            if (!isSelecting)
                return;
            secondCorner = InputState.MousePosition;
            System.Drawing.Point mouse = Control.MousePosition;
            // Takes the minimum and absolute difference so dragging up or left works; e.g. start
            // (100,100) and mouse (40,160) give left 40, top 100, width 60, height 60, and size
            // never drops below 1.
            MainPictureForm.Left = Math.Min(startMousePosition.X, mouse.X);
            MainPictureForm.Top = Math.Min(startMousePosition.Y, mouse.Y);
            MainPictureForm.Width = Math.Max(1, Math.Abs(mouse.X - startMousePosition.X));
            MainPictureForm.Height = Math.Max(1, Math.Abs(mouse.Y - startMousePosition.Y));
        }

        protected override void OnMouseUp()
        {
            if (!isSelecting)
                return;
            isSelecting = false;
            CloseSelectionWindow();
            // A rejected zoom leaves the tool active with no commit.
            if (Zoom(firstCorner, secondCorner))
                Commit();
        }

        public override void OnDeactivated()
        {
            isSelecting = false;
            CloseSelectionWindow();
        }

        private static void CloseSelectionWindow()
        {
            MainPictureForm?.Close();
            // Clears the shared static form so a later close does nothing.
            MainPictureForm = null;
        }

        // Turns the camera to the centre of the rectangle (view pixels) and narrows its angle of view to it.
        private bool Zoom(Point2D a, Point2D b)
        {
            Camera camera = Get.Camera;
            double width = Math.Abs(a.X - b.X), height = Math.Abs(a.Y - b.Y);
            // Rectangles under 4 pixels on either side are rejected, and the view-size check keeps
            // the division below from being by zero.
            if (camera == null || View == null || View.Width <= 0 || View.Height <= 0 || width < 4 || height < 4)
                return false;
            Point3D origin;
            // Changes are made on a clone and applied in one Assign.
            Camera zoomed = camera.Clone();
            zoomed.LookAt(GetViewRay((a.X + b.X) / 2, (a.Y + b.Y) / 2, out origin));
            // Scales by the larger fraction so the whole rectangle fits; e.g. angle 60 in a
            // 1000×800 view with a 200×100 rectangle gives 60×0.2 = 12, while 50×40 gives 3,
            // raised to 5.
            zoomed.AngleOfView = Math.Max(MinAngleOfView, camera.AngleOfView * Math.Max(width / View.Width, height / View.Height));
            camera.Assign(zoomed);
            return true;
        }
    }
}
