using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>An item of an image list view: a text and a thumbnail read from a preview file.</summary>
    public class ImageListViewItem : ListViewItem
    {
        /// <summary>The file the thumbnail is read from; empty for none.</summary>
        protected string previewFilename = string.Empty;

        /// <summary>The thumbnail shown for the item; read from <see cref="previewFilename"/> when first asked for.</summary>
        public Image ThumbnailImage { get; set; }

        /// <summary>The thumbnail, read from the preview file the first time; null if there is none.</summary>
        public virtual Image GetImage()
        {
            if (ThumbnailImage == null && !string.IsNullOrEmpty(previewFilename) && File.Exists(previewFilename))
            {
                try
                {
                    using (var stream = File.OpenRead(previewFilename))
                    using (var image = Image.FromStream(stream))
                    {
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
