using System;
using System.Windows.Forms;

using Priteza.Framework.UI;

namespace App.Encoding
{
    /// <summary>
    /// View panel that disposes and removes its child controls when the current view is reset.
    /// </summary>
    public class ClearingViewPanel : ViewPanel
    {
        protected override void OnResetCurrent(EventArgs e)
        {
            base.OnResetCurrent(e);
            // Children are copied out first because disposing a control removes it from its
            // parent's Controls, which would change the collection while it is being looped over.
            Control[] children = new Control[Controls.Count];
            Controls.CopyTo(children, 0);
            foreach (Control c in children)
                c.Dispose();
            Controls.Clear();
        }
    }
}
