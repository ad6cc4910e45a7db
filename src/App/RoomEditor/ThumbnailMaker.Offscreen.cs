/*
 * Renders a thumbnail through ProjectThumbnailMaker inside an offscreen render mode sized to the
 * thumbnail, with isCreatingThumbnail set for the duration. Afterwards the mode is left, the flag
 * cleared and the camera updated.
 */
using System.Drawing;
using Priteza.Datamodel.Viewpoints;
using Rendering;

namespace App.RoomEditor
{
    public partial class ThumbnailMaker
    {
        private Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool highQuality, bool keepCamera)
        {
            isCreatingThumbnail = true;
            try
            {
                ProjectThumbnailMaker.EnterOffscreenRenderMode(size.Width, size.Height);
                return ProjectThumbnailMaker.GetThumbnail(size, viewpoint, resetRenderingStyle, highQuality, keepCamera);
            }
            finally
            {
                // Runs in the finally block, so the view leaves offscreen mode and the camera is
                // updated even when GetThumbnail throws.
                ProjectThumbnailMaker.ExitOffscreenRenderMode();
                isCreatingThumbnail = false;
                UpdateCamera();
            }
        }
    }
}
