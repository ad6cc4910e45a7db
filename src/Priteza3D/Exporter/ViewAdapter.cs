/*
 * Connects a WinForms control to a real-time exporter: it repaints the control, draws the scene
 * into a Graphics, and renders bitmaps at requested sizes. An offscreen size, set by
 * BeginOffscreen and cleared by EndOffscreen, suppresses on-screen redraw requests while it is
 * set. Large bitmap requests may be rendered smaller to fit the exporter's tile limits and then
 * upscaled, and in stereoscopic mode they are rendered as two side-by-side eye views. The camera
 * falls back to the global camera whenever none is assigned.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Priteza3D.Exporter
{
    public class ViewAdapter
    {
        /// <summary>
        /// The distance between the two eye cameras in stereoscopic rendering; each eye is moved
        /// half of it sideways.
        /// </summary>
        private const double EyeDistance = 65;

        private Camera camera;
        private Size offscreenSize;

        public ViewAdapter(Control view, RealTime3DExporter exporter)
        {
            Control = view;
            Exporter = exporter;
            Properties = new ViewProperties();
            UseLimitedMaxImageSize = true;
        }

        public Control Control { get; private set; }

        public RealTime3DExporter Exporter { get; private set; }

        public ViewProperties Properties { get; set; }

        public bool UseLimitedMaxImageSize { get; set; }

        public Camera Camera
        {
            // Setting null restores the fallback to the global camera, while the exporter is still
            // handed the null value.
            get { return camera ?? Get.Camera; }
            set
            {
                camera = value;
                Exporter.SetCamera(value);
            }
        }

        private bool IsOffscreen
        {
            // BeginOffscreen clamps the size to at least 1x1, so any call to it switches this flag
            // on until EndOffscreen resets the size to empty.
            get { return !offscreenSize.IsEmpty; }
        }

        public void DrawScene(bool immediately)
        {
            // No repaint is requested while offscreen or once the control is disposed. Immediate
            // mode paints synchronously, while the other mode only queues a paint.
            if (!IsOffscreen && Control != null && !Control.IsDisposed)
            {
                if (immediately)
                {
                    Control.Refresh();
                }
                else
                {
                    Control.Invalidate();
                }
            }
        }

        public void Paint(Graphics g)
        {
            // Paint draws at the control's current client size, not at any offscreen size.
            Exporter.Draw(g, Control.ClientSize, Camera);
        }

        public Bitmap GetBitmap(int width, int height)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            // The factor shrinks the render to fit one tile and is capped at 1. For example, a
            // 4000x1000 request with 2000x2000 tiles gives min(0.5, 2) = 0.5, so the scene renders
            // at 2000x500 and is stretched back to 4000x1000.
            double factor = Math.Min(1, Math.Min((double)Exporter.MaxSaveImageTileWidth / width, (double)Exporter.MaxSaveImageTileHeight / height));
            if (!UseLimitedMaxImageSize || factor >= 1)
            {
                return Render(width, height);
            }
            using (Bitmap small = Render((int)(width * factor), (int)(height * factor)))
            {
                Bitmap result = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(small, 0, 0, width, height);
                }
                return result;
            }
        }

        public void BeginOffscreen(int width, int height)
        {
            offscreenSize = new Size(Math.Max(1, width), Math.Max(1, height));
        }

        public void EndOffscreen()
        {
            offscreenSize = Size.Empty;
        }

        public void CheckVisibility(IEnumerable objects)
        {
            foreach (object item in objects)
            {
                if (item is AbstractChild element)
                {
                    // Syncs each AbstractChild's group visibility to its Visible flag and skips
                    // other items; a single deferred redraw follows the loop.
                    Exporter.UpdateObjectGroupVisibilityByKey(element, element.Visible);
                }
            }
            DrawScene(false);
        }

        private Bitmap Render(int width, int height)
        {
            Camera view = Camera;
            // A single plain render is used when stereoscopic mode is off, when Properties is
            // null, or when there is no camera.
            if (Properties?.StereoscopicMode != StereoscopicMode.StereoscopicMode3D || view == null)
            {
                return Exporter.Render(width, height, view);
            }
            Vector3D up = Vector3D.OrtZ, forward = Vector3D.OrtX;
            // Up and forward start as world Z and X and are turned by the camera's tilt and pan.
            // Their cross product then gives the sideways axis that separates the eyes.
            Camera.CalculateUpForward(view.Tilt, view.Pan, ref up, ref forward);
            Vector3D halfEyes = forward.VectorProduct(up) * (EyeDistance / 2);
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                for (int eye = 0; eye < 2; eye++)
                {
                    Camera eyeCamera = view.Clone();
                    // Each eye camera is a clone, so the shared camera is never moved. Eye 0 is
                    // shifted by minus half the eye distance (32.5) and drawn on the left; eye 1
                    // is shifted by plus and drawn on the right.
                    eyeCamera.Location = eye == 0 ? view.Location - halfEyes : view.Location + halfEyes;
                    // Each half is width/2 wide using integer division; a width of 801 gives two
                    // 400-pixel halves, and the last column stays unpainted.
                    using (Bitmap half = Exporter.Render(width / 2, height, eyeCamera))
                    {
                        g.DrawImage(half, eye * (width / 2), 0, width / 2, height);
                    }
                }
            }
            return result;
        }
    }
}
