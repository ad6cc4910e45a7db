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
		public MaterialListViewItem(IMaterialLibraryListItem x)
        {
            base.Text = x.Name;
            
            if (x is MaterialObject)
            {
                MaterialObject lmMaterialObject = x as MaterialObject;
                if (!string.IsNullOrEmpty(lmMaterialObject.ThumbnailFileName))
                {
                    previewFilename = lmMaterialObject.ThumbnailFileName;
                }
                else if (lmMaterialObject.Material.DiffuseMap != null)
                {
                    previewFilename = Path.Combine(PritezaSettings.MaterialLibraryPath, lmMaterialObject.Material.DiffuseMap.GetPreferredExportFilename());
                }
            }

            if (!File.Exists(previewFilename))
            {
                previewFilename = string.Empty;
            }

            base.Tag = x;
        }

        public override Image GetImage()
        {
            Image returnValue = base.GetImage();

            if (returnValue == null)
            {
                MaterialObject lmMaterialObject = base.Tag as MaterialObject;
                if (lmMaterialObject != null)
                {
                    base.ThumbnailImage = returnValue = LoadDiffuseImage(lmMaterialObject);
                }
            }

            if (base.Tag is MaterialBrand)
            {
                base.ThumbnailImage = returnValue = SkinManager.GetImageById("\\ImageListView\\Pack_folder_256.png");
            }
            
            return returnValue;
        }

        public static Image LoadDiffuseImage(MaterialObject x)
        {
            Image imgRet = null;

            if (x.Material.DiffuseMap != null)
            {
                Stream diffuseImageStreamOrginal = x.Material.DiffuseMap.GetStream();
                Image tmpImg = null;
                Stream streamDecoded = ImageUtil.DecodeStream(diffuseImageStreamOrginal);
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
            ThumbnailImage = null;
            MaterialObject lmMaterialObject = base.Tag as MaterialObject;
            if (lmMaterialObject == null)
            {
                return;
            }
            // Update preview filename
            if (!string.IsNullOrEmpty(lmMaterialObject.ThumbnailFileName))
            {
                previewFilename = lmMaterialObject.ThumbnailFileName;
            }
            else if (lmMaterialObject.Material.DiffuseMap != null)
            {
                previewFilename = Path.Combine(PritezaSettings.MaterialLibraryPath, lmMaterialObject.Material.DiffuseMap.GetPreferredExportFilename());
            }
            if (!File.Exists(previewFilename))
            {
                previewFilename = string.Empty;
            }
        }
    }
}
