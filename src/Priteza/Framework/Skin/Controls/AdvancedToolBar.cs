using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A tool panel of the skin (a user control that hosts the tool's own controls).</summary>
    public class AdvancedToolBar : UserControl
    {
    }
}
