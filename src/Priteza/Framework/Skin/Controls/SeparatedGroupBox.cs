using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>How a <see cref="SeparatedGroupBox"/> draws its separating lines.</summary>
    public enum SeparatedGroupBoxBorderTypes
    {
        Solid,
        Apply
    }

    /// <summary>A group box of the skin. It draws as a GroupBox does; the skin's settings are kept for the skin.</summary>
    public class SeparatedGroupBox : GroupBox
    {
        public SeparatedGroupBox()
        {
        }

        public SeparatedGroupBox(IContainer container)
        {
            container?.Add(this);
        }

        public bool DrawLeftLine { get; set; }
        public int TextLocationX { get; set; }
        public Image TopBorderImage { get; set; }
        public Image BottomBorderImage { get; set; }
        public SeparatedGroupBoxBorderTypes TopBorderType { get; set; }
        public SeparatedGroupBoxBorderTypes BottomBorderType { get; set; }

        public bool BoldHeader { get; set; }
    }
}
