using System.Drawing;
using Priteza.Datamodel.Viewpoints;
using Rendering;

namespace App.RoomEditor
{
    public partial class ThumbnailMaker
    {
        /// <summary>A picture of the size from the viewpoint, rendered off screen (see ProjectThumbnailMaker.GetThumbnail).</summary>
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
                ProjectThumbnailMaker.ExitOffscreenRenderMode();
                isCreatingThumbnail = false;
                UpdateCamera();
            }
        }
    }
}
