using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A text box of the skin. It draws as its base does.</summary>
    public class AdvancedTextBox : TextBox
    {
    }
}
