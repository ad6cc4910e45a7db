/*
 * Professional tool-strip renderer; SetContextMenuStyle replaces a strip's renderer with a fresh
 * instance of it.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    public class ContextMenuRenderer : ToolStripProfessionalRenderer
    {
        public static void SetContextMenuStyle(ToolStrip strip)
        {
            strip.Renderer = new ContextMenuRenderer();
        }
    }
}
