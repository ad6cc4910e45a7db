/*
 * Progress bar whose ProgressBarColor is another name for ForeColor, so both always hold the same
 * colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedProgressBar : ProgressBar
    {
        public Color ProgressBarColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }
}
