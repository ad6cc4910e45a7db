using System;
using System.Drawing;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Util.ViewPoint;

namespace App.RoomEditor
{
    public partial class ParallelProjectionThumbnailMaker
    {
        /// <summary>A viewpoint at the camera, to put the camera back after the pictures (null without a camera).</summary>
        private static Viewpoint GetCurrentViewpoint()
        {
            return Get.Camera == null ? null : ViewpointsUtil.GetCurrentViewpoint();
        }

        /// <summary>Draws the scene in every 3D view (off screen while BeginOffscreenDrawing is in force).</summary>
        private static void Draw()
        {
            foreach (PickableView view in PickableViewRegistry.Views)
                view.UpdateView(true);
        }

        /// <summary>The main view's picture of the camera's view, of the size (in pixels).</summary>
        private static Bitmap CreateBitmap(float width, float height)
        {
            int w = (int)Math.Round(width), h = (int)Math.Round(height);
            return w <= 0 || h <= 0 ? null : PickableViewRegistry.Main?.Adapter.GetBitmap(w, h);
        }
    }
}
