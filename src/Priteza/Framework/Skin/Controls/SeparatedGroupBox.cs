/*
 * Group box with border type, border image and header options held as plain properties. The
 * constructor adds the box to a designer container when one is given.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public enum SeparatedGroupBoxBorderTypes
    {
        Solid,
        Apply
    }

    public class SeparatedGroupBox : GroupBox
    {
        public SeparatedGroupBox(IContainer container)
        {
            // A null container is allowed and skips registration; when a container is given, it
            // disposes the box along with its other components.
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
