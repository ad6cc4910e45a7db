/*
 * Base form for dialogs: centered on the parent, with no taskbar entry and no minimize or maximize
 * box. It offers two hooks: InitForm on load and OnFirstPaint on the first paint after each time
 * it is shown. The OK and Cancel handlers set DialogResult and close the form whether it is shown
 * modally or not.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class PritezaDialog : Form
    {
        /// <summary>
        /// Reset whenever the form is hidden, so OnFirstPaint runs again on the next showing.
        /// </summary>
        private bool m_painted;

        public PritezaDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
        }

        protected virtual void InitForm()
        {
        }

        protected virtual void OnFirstPaint()
        {
        }

        protected virtual void OkButton_Click(object sender, EventArgs e)
        {
            CloseWith(DialogResult.OK);
        }

        protected virtual void CancelButton_Click(object sender, EventArgs e)
        {
            CloseWith(DialogResult.Cancel);
        }

        private void CloseWith(DialogResult result)
        {
            // A modal dialog closes when its DialogResult is set; a modeless one must be closed.
            DialogResult = result;
            if (!Modal)
                Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after the base OnLoad, so Load event handlers have already run when InitForm
            // starts.
            InitForm();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!Visible)
                m_painted = false;
            base.OnVisibleChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Fires OnFirstPaint after the base paint, so the form has drawn once before the hook
            // runs.
            if (!m_painted)
            {
                m_painted = true;
                OnFirstPaint();
            }
        }
    }
}
