/*
 * Group box holding gradient colours and an inversion flag as plain properties, with no drawing
 * code of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedGroupBox : GroupBox
    {
        public Color BackColorGradient { get; set; }
        public Color ForeColorGradient { get; set; }
        public bool InverdedGradient { get; set; }
    }
}
