/*
 * Sets the icon only on AdvancedMenuItem instances; other MenuItem types and a null item are left
 * as they are.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    public static class ContextMenuFunctionality
    {
        public static void AddIcon(MenuItem item, Icon icon)
        {
            if (item is AdvancedMenuItem advancedItem)
                advancedItem.Icon = icon;
        }
    }
}
