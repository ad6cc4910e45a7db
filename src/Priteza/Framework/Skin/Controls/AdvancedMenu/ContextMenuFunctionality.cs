using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>Helpers for the classic context menus.</summary>
    public static class ContextMenuFunctionality
    {
        /// <summary>Shows the icon beside the item's text. Only an <see cref="AdvancedMenuItem"/> can draw an icon.</summary>
        public static void AddIcon(MenuItem item, Icon icon)
        {
            if (item is AdvancedMenuItem advancedItem)
                advancedItem.Icon = icon;
        }
    }
}
