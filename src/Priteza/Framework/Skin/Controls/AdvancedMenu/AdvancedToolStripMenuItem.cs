using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>A tool strip menu item of the skin. It draws as its base does.</summary>
    public class AdvancedToolStripMenuItem : ToolStripMenuItem
    {
    }
}
