using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A radio button of the skin. It draws as its base does.</summary>
    public class AdvancedRadioButton : RadioButton
    {
    }
}
