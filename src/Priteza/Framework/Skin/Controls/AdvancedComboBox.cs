using System;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>A combo box of the skin that reports a changed choice through <see cref="ValueChanged"/>.</summary>
    public class AdvancedComboBox : ComboBox
    {
        /// <summary>Raised when the selected item changes.</summary>
        public event EventHandler ValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }
}
