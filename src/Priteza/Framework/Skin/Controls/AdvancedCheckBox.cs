/*
 * CheckBox subclass with no members of its own.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedCheckBox : CheckBox
    {
    }
}
