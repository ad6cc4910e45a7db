using System;
using System.Drawing;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Util.ViewPoint;

namespace App.RoomEditor
{
    public partial class ParallelProjectionThumbnailMaker
    {
        private static Viewpoint GetCurrentViewpoint()
        {
            // With no camera, this returns null without querying the viewpoint utility.
            return Get.Camera == null ? null : ViewpointsUtil.GetCurrentViewpoint();
        }

        private static void Draw()
        {
            foreach (PickableView view in PickableViewRegistry.Views)
                view.UpdateView(true);
        }

        // The main view's picture of the camera's view, of the size (in pixels).
        private static Bitmap CreateBitmap(float width, float height)
        {
            // The sizes are rounded to even on ties, so 2.5 becomes 2. A size that rounds to 0,
            // such as 0.4, or a missing main view gives null.
            int w = (int)Math.Round(width), h = (int)Math.Round(height);
            return w <= 0 || h <= 0 ? null : PickableViewRegistry.Main?.Adapter.GetBitmap(w, h);
        }
    }
}
