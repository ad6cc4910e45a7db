/*
 * Panel holding border, skin, gradient and shading options as plain auto-properties. It has no
 * painting code of its own, so setting these properties changes nothing visible through this
 * class.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedPanel : Panel
    {
        public bool Advanced3DBorder { get; set; }
        public bool IgnoreSkin { get; set; }
        public bool IsCurrent { get; set; }
        public bool NeedPaintDeepness { get; set; }
        public bool UseGradient { get; set; }
        public Color BackColorGradient { get; set; }
        public Color DarkShadeColor { get; set; }
        public Color ForeColorGradient { get; set; }
    }
}
