using System;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// The base of the program's dialogs: <see cref="InitForm"/> once the form is loaded, <see cref="OnFirstPaint"/>
    /// each time it is shown, and the OK and Cancel handlers that close it with their result.
    /// </summary>
    public class PritezaDialog : Form
    {
        private bool m_painted;

        public PritezaDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
        }

        /// <summary>Prepares the form each time it is loaded, after it is placed on the screen and its Load handlers ran.</summary>
        protected virtual void InitForm()
        {
        }

        /// <summary>Called at the first paint each time the dialog is shown.</summary>
        protected virtual void OnFirstPaint()
        {
        }

        /// <summary>Closes the dialog with the result OK.</summary>
        protected virtual void OkButton_Click(object sender, EventArgs e)
        {
            CloseWith(DialogResult.OK);
        }

        /// <summary>Closes the dialog with the result Cancel.</summary>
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
            if (!m_painted)
            {
                m_painted = true;
                OnFirstPaint();
            }
        }
    }
}
