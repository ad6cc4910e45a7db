using Priteza.Framework.UI;

namespace App.Encoding
{
    public partial class TextureBoxMappingDialog
    {
        /// <summary>The preview of the mapped copy, in the top panel.</summary>
        private Object3DViewerHost m_previewHost;
    }
}
