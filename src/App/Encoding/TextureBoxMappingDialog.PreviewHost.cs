/*
 * Holds the viewer host that the dialog uses for its 3D preview.
 */
using Priteza.Framework.UI;

namespace App.Encoding
{
    public partial class TextureBoxMappingDialog
    {
        private Object3DViewerHost m_previewHost;
    }
}
