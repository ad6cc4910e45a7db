/*
 * Produces material preview images by handing each material to MaterialAvatarRenderer.Render at
 * the configured ImageSize. A shared instance is preset to 64 by 64 pixels, passed through
 * DpiCompensateHelper.CompensateDpi.
 */
using PritezaUtils;
using PritezaCommands;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Util;
using Priteza.Framework;
using System.Drawing;
using Priteza.Datamodel.Lights;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Drawing.Imaging;
using Priteza.Datamodel.Document;
using Priteza.Framework.Coding;
using App.Encoding;

namespace App.Materials
{
    public class DefaultMaterialAvatarGenerator : IMaterialAvatarGenerator
    {
        #region IMaterialAvatarGenerator Members

        static readonly Size IMAGE_SIZE = DpiCompensateHelper.CompensateDpi(new Size(64, 64));
        public static DefaultMaterialAvatarGenerator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Static initializers run in textual order, so IMAGE_SIZE must stay declared above this
        /// field, or the instance would receive an empty Size.
        /// </summary>
        private static readonly DefaultMaterialAvatarGenerator instance
            = new DefaultMaterialAvatarGenerator { ImageSize = IMAGE_SIZE };
        #endregion

        #region IMaterialAvatarGenerator Members

        public Image Generate(Material material)
        {
            return MaterialAvatarRenderer.Render(material, ImageSize);
        }
        #endregion

        #region IMaterialAvatarGenerator Members

        public Size ImageSize { get; set; }

        #endregion
    }
}
