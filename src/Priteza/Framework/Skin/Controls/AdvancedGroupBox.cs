using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A group box of the skin. It draws as a GroupBox does.</summary>
    public class AdvancedGroupBox : GroupBox
    {
        public Color BackColorGradient { get; set; }
        public Color ForeColorGradient { get; set; }
        public bool InverdedGradient { get; set; }
    }
}
