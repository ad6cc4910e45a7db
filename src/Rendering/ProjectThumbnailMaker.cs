using System.Drawing;
using System.Drawing.Drawing2D;
using App.RoomEditor;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Rendering
{
    /// <summary>Renders pictures of the project through the main 3D view's offscreen mode.</summary>
    public static class ProjectThumbnailMaker
    {
        /// <summary>Until ExitOffscreenRenderMode the views draw off screen, into pictures of the size.</summary>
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

        /// <summary>
        /// A picture of the size from the viewpoint (null: from the camera). resetRenderingStyle renders without the
        /// user's rendering style, highQuality renders twice as large and scales down; the camera goes back to where it
        /// was unless <paramref name="keepCamera"/>. Null when there is no view or document.
        /// </summary>
        public static Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool highQuality, bool keepCamera)
        {
            PickableView view = PickableViewRegistry.Main;
            Camera camera = Get.Camera;
            if (view == null || camera == null || size.Width <= 0 || size.Height <= 0)
                return null;
            Camera saved = camera.Clone();
            var user = Get.PritezaSettings.CurrentUserSettings;
            bool style = user.IsRenderingStyleEnabled;
            try
            {
                Get.Management.ViewpointActivator.ActivateViewpoint(viewpoint, Get.CurRoom);
                if (resetRenderingStyle)
                    user.IsRenderingStyleEnabled = false;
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
