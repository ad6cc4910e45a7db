using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Document.Thumbnails;

namespace Rendering
{
    public class ThumbnailFactory
    {
        /// <summary>
        /// Zwraca listę miniatur (w trybie offscreen GL) dla listy viewpointów, które się NIE powiodły nie są w zwróconej liście
        /// Uwaga, grafika dokumentu załadowany musi być przed wywołaniem.
        /// </summary>
        public static List<Image> RenderThumbnails(Size thumbnailSize, List<Viewpoint> viewpoints, bool highQuality = true)
        {
            List<Image> thumbnails = new List<Image>();
            // The finally block leaves offscreen mode even when activating a viewpoint or
            // rendering throws, so GL is not left in offscreen mode.
            try
            {
                ProjectThumbnailMaker.EnterOffscreenRenderMode(thumbnailSize.Width, thumbnailSize.Height);


                foreach (Viewpoint vp in viewpoints)
                {
                    //#1)ustawienie kamery: lokacja, obracanie
                    Priteza.Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(vp, Priteza.Framework.Get.CurRoom);

                    //#2 generowanie miniatury
                    Image thumbnail = ProjectThumbnailMaker.GetThumbnail(thumbnailSize, vp, false, highQuality, false);
                    // Failed renders are dropped, so the list can be shorter than viewpoints and
                    // its positions need not match them.
                    if (thumbnail != null)
                    {
                        thumbnails.Add(thumbnail);
                    }
                }
            }
            finally
            {
                ProjectThumbnailMaker.ExitOffscreenRenderMode();
            }
            return thumbnails;
        }

        public static Image RenderThumbnail(Size thumbnailSize, Viewpoint viewpoint, bool highQuality = true)
        {
            List<Viewpoint> viewpoints = new List<Viewpoint>();
            viewpoints.Add(viewpoint);
            // Find yields null when the single render failed, so callers must expect a null image.
            return RenderThumbnails(thumbnailSize, viewpoints, highQuality).Find(image => image != null);
        }
    }
}
