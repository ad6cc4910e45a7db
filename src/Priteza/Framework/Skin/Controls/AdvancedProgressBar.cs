using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A progress bar of the skin.</summary>
    public class AdvancedProgressBar : ProgressBar
    {
        /// <summary>The colour of the bar (the progress bar's ForeColor).</summary>
        public Color ProgressBarColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }
}
