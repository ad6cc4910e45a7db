/*
 * Represents a material library entry as an image list-view item: it shows the entry's name and
 * keeps the entry itself in Tag. For material objects, the constructor and RefreshThumbnail both
 * choose previewFilename: the thumbnail file name if one is set, otherwise the diffuse map's
 * preferred export name inside the material library folder. GetImage fills in a picture when the
 * base supplies none, decoding the diffuse map for materials and using a folder icon for brands.
 */
namespace App.Encoding
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Priteza.Datamodel.Advanced.Image;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Materials.MaterilaLibrary;
    using Priteza.Datamodel.Storage;
    using Priteza.Datamodel.Tools;
    using Priteza.Framework;
    using Priteza.Framework.Controls;
    using static Priteza.Framework.Get;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.StreamCollector;
    using Priteza.Framework.TemporaryFilesCollection;
    using Priteza.Framework.Util;
    using Priteza.GUIFramework;
    using Priteza.Protocols.String.Text.Xml;
    using Priteza.SettingsFileService;

    internal class MaterialListViewItem : Priteza.Framework.Skin.Controls.ImageListViewItem
    {
		public MaterialListViewItem(IMaterialLibraryListItem item)
        {
            base.Text = item.Name;
            
            if (item is MaterialObject)
            {
                MaterialObject materialObject = item as MaterialObject;
                if (!string.IsNullOrEmpty(materialObject.ThumbnailFileName))
                {
                    previewFilename = materialObject.ThumbnailFileName;
                }
                else if (materialObject.Material.DiffuseMap != null)
                {
                    previewFilename = Path.Combine(PritezaSettings.MaterialLibraryPath, materialObject.Material.DiffuseMap.GetPreferredExportFilename());
                }
            }

            // A chosen path that does not point to an existing file is replaced by an empty
            // string, so a stale or missing file is never kept as the preview.
            if (!File.Exists(previewFilename))
            {
                previewFilename = string.Empty;
            }

            base.Tag = item;
        }

        public override Image GetImage()
        {
            Image returnValue = base.GetImage();

            if (returnValue == null)
            {
                MaterialObject materialObject = base.Tag as MaterialObject;
                if (materialObject != null)
                {
                    // The decoded image is stored in ThumbnailImage as well as returned, and stays
                    // null when the material has no diffuse map.
                    base.ThumbnailImage = returnValue = LoadDiffuseImage(materialObject);
                }
            }

            // This check runs after the fallback, so a brand always gets the folder icon, even
            // when the base already returned an image.
            if (base.Tag is MaterialBrand)
            {
                base.ThumbnailImage = returnValue = SkinManager.GetImageById("\\ImageListView\\Pack_folder_256.png");
            }
            
            return returnValue;
        }

        public static Image LoadDiffuseImage(MaterialObject materialObject)
        {
            Image imgRet = null;

            if (materialObject.Material.DiffuseMap != null)
            {
                Stream diffuseImageStreamOrginal = materialObject.Material.DiffuseMap.GetStream();
                Image tmpImg = null;
                Stream streamDecoded = ImageUtil.DecodeStream(diffuseImageStreamOrginal);
                // True only when the decoder produced a separate stream; this method owns that
                // stream and disposes it. The original stream from GetStream is not disposed here
                // in either case.
                bool disposed = streamDecoded != null;

                if (streamDecoded == null)
                {
                    // Try loading based on the original stream
                    streamDecoded = diffuseImageStreamOrginal;
                }

                try
                {
                    tmpImg = ImageUtil.ReadImageFromStream(streamDecoded, true);
                }
                finally
                {
                    if (disposed)
                    {
                        streamDecoded.Dispose();
                    }
                }

                imgRet = tmpImg;
            }

            return imgRet;
        }

        public void RefreshThumbnail()
        {
            // The thumbnail is cleared first. A non-material entry then returns with its thumbnail
            // cleared and previewFilename unchanged.
            ThumbnailImage = null;
            MaterialObject materialObject = base.Tag as MaterialObject;
            if (materialObject == null)
            {
                return;
            }
            // Update preview filename
            if (!string.IsNullOrEmpty(materialObject.ThumbnailFileName))
            {
                previewFilename = materialObject.ThumbnailFileName;
            }
            else if (materialObject.Material.DiffuseMap != null)
            {
                previewFilename = Path.Combine(PritezaSettings.MaterialLibraryPath, materialObject.Material.DiffuseMap.GetPreferredExportFilename());
            }
            // Same existence check as in the constructor, so a refreshed path that points to no
            // file becomes empty.
            if (!File.Exists(previewFilename))
            {
                previewFilename = string.Empty;
            }
        }
    }
}
