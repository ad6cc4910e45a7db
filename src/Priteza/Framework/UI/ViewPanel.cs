/*
 * A user control that knows whether it is the current view panel. It raises SetCurrent or
 * ResetCurrent only when that flag really changes. Subclasses can override the On methods to react
 * without subscribing.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class ViewPanel : UserControl
    {
        private bool m_isCurrent;

        public event EventHandler SetCurrent;

        public event EventHandler ResetCurrent;

        public bool IsCurrent
        {
            get { return m_isCurrent; }
            set
            {
                if (m_isCurrent == value)
                    return;
                m_isCurrent = value;
                if (value)
                    OnSetCurrent(EventArgs.Empty);
                else
                    OnResetCurrent(EventArgs.Empty);
            }
        }

        protected virtual void OnSetCurrent(EventArgs e)
        {
            SetCurrent?.Invoke(this, e);
        }

        protected virtual void OnResetCurrent(EventArgs e)
        {
            ResetCurrent?.Invoke(this, e);
        }
    }
}
