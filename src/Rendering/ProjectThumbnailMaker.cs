/*
 * Produces project thumbnails from the main pickable view and switches the app into and out of
 * offscreen rendering. Entering sets the global flag, notifies every registered view and then
 * gives the main adapter an offscreen size; exiting undoes these steps in reverse order, so the
 * two calls belong in pairs. GetThumbnail temporarily activates a viewpoint and can disable
 * rendering style. Afterwards it restores the style and, unless told to keep it, the camera.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using App.RoomEditor;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Rendering
{
    public static class ProjectThumbnailMaker
    {
        public static void EnterOffscreenRenderMode(int width, int height)
        {
            Updator.IsOffscreenDrawing = true;
            foreach (PickableView view in PickableViewRegistry.Views)
                view.OffscreenDrawingBegin();
            PickableViewRegistry.Main?.Adapter.BeginOffscreen(width, height);
        }

        public static void ExitOffscreenRenderMode()
        {
            PickableViewRegistry.Main?.Adapter.EndOffscreen();
            foreach (PickableView view in PickableViewRegistry.Views)
                view.OffscreenDrawingEnd();
            Updator.IsOffscreenDrawing = false;
        }

        public static Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool highQuality, bool keepCamera)
        {
            PickableView view = PickableViewRegistry.Main;
            Camera camera = Get.Camera;
            if (view == null || camera == null || size.Width <= 0 || size.Height <= 0)
                return null;
            // Takes a snapshot of the shared camera before the viewpoint is activated, so that the
            // finally block can copy it back.
            Camera saved = camera.Clone();
            var user = Get.PritezaSettings.CurrentUserSettings;
            bool style = user.IsRenderingStyleEnabled;
            try
            {
                Get.Management.ViewpointActivator.ActivateViewpoint(viewpoint, Get.CurRoom);
                if (resetRenderingStyle)
                    user.IsRenderingStyleEnabled = false;
                // High quality renders at double size and then downsamples; a 200x150 thumbnail
                // renders at 400x300 and is shrunk bicubically.
                int scale = highQuality ? 2 : 1;
                Bitmap bitmap = view.Adapter.GetBitmap(size.Width * scale, size.Height * scale);
                if (scale == 1 || bitmap == null)
                    return bitmap;
                var result = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(bitmap, 0, 0, size.Width, size.Height);
                }
                // The intermediate bitmap is disposed only after it has been copied, and the
                // caller owns the returned image.
                bitmap.Dispose();
                return result;
            }
            finally
            {
                user.IsRenderingStyleEnabled = style;
                if (!keepCamera)
                    camera.Assign(saved);
            }
        }
    }
}
