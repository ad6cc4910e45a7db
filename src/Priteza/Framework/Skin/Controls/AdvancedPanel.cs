using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A panel of the skin. It draws as a Panel does; the skin colours are kept for the skin's use.</summary>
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
