using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A checked list box of the skin. It draws as its base does.</summary>
    public class AdvancedCheckedListBox : CheckedListBox
    {
    }
}
