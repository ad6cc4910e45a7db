/*
 * ToolStripMenuItem subclass with no members of its own.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    public class AdvancedToolStripMenuItem : ToolStripMenuItem
    {
    }
}
