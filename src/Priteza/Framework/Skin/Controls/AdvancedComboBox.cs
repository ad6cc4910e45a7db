/*
 * Combo box that raises ValueChanged right after the base SelectedIndexChanged handling, with the
 * same arguments, on each selection change.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedComboBox : ComboBox
    {
        public event EventHandler ValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }
}
