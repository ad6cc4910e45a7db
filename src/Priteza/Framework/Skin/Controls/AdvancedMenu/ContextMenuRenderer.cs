using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>The renderer of the skin's context menu strips.</summary>
    public class ContextMenuRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>Gives the strip the skin's renderer.</summary>
        public static void SetContextMenuStyle(ToolStrip strip)
        {
            strip.Renderer = new ContextMenuRenderer();
        }
    }
}
