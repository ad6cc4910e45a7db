/*
 * List item whose thumbnail is loaded lazily. The first GetImage call with a set, existing preview
 * file decodes it and keeps a copy in ThumbnailImage, and later calls return that copy directly.
 * If the file can't be decoded, ThumbnailImage stays null and a later call tries again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class ImageListViewItem : ListViewItem
    {
        protected string previewFilename = string.Empty;

        public Image ThumbnailImage { get; set; }

        public virtual Image GetImage()
        {
            if (ThumbnailImage == null && !string.IsNullOrEmpty(previewFilename) && File.Exists(previewFilename))
            {
                try
                {
                    using (var stream = File.OpenRead(previewFilename))
                    using (var image = Image.FromStream(stream))
                    {
                        // Copied into a new Bitmap so that the image stays valid after the stream
                        // and the decoded image are disposed and the file is released.
                        ThumbnailImage = new Bitmap(image);
                    }
                }
                catch (Exception)
                {
                    // Not a readable picture: the item has no thumbnail.
                }
            }
            return ThumbnailImage;
        }
    }
}
