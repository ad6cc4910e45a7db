/*
 * Base dialog that adds a bottom bar with OK, Cancel and a red error label, and validates input
 * before accepting it. OK runs CheckValidInputData and shows any non-empty message it returns,
 * then runs CheckValidInputDataEx. A failure in either sets DialogResult to None so the dialog
 * stays open. The ShowDialog overloads store a callback that OnVisibleChanged posts once the
 * dialog becomes visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.UI
{
    public class StandardDialog : PritezaDialog
    {
        protected AdvancedPanel m_panelBottom;
        protected AdvancedButton m_buttonOk;
        protected AdvancedButton m_buttonCancel;
        protected Label m_labelInputError;

        /// <summary>
        /// Set only for the length of a ShowDialog call and cleared once posted, so each callback
        /// runs at most once.
        /// </summary>
        private Action m_onShown;

        public StandardDialog()
        {
            m_buttonOk = CreateButton("m_buttonOk", "OK", 1);
            m_buttonCancel = CreateButton("m_buttonCancel", "Cancel", 2);
            // Cancel closes through its DialogResult; OK has none and goes through AcceptInput
            // instead.
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_labelInputError = new Label
            {
                Name = "m_labelInputError",
                Dock = DockStyle.Fill,
                ForeColor = Color.Firebrick,
                TextAlign = ContentAlignment.MiddleLeft
            };
            m_panelBottom = new AdvancedPanel
            {
                Name = "m_panelBottom",
                Dock = DockStyle.Bottom,
                Height = 84,
                Padding = new Padding(10, 6, 10, 6)
            };
            // Docked in the reverse order added: Cancel at the right, OK left of it, the error text in the rest.
            m_panelBottom.Controls.Add(m_labelInputError);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Controls.Add(m_buttonCancel);
            Controls.Add(m_panelBottom);

            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;
            m_buttonOk.Click += new EventHandler(m_buttonOk_Click);
        }

        /// <summary>
        /// Both buttons are 80 by 72 with their text at the bottom, leaving space above for the
        /// icons InitSkinResources sets.
        /// </summary>
        private static AdvancedButton CreateButton(string name, string text, int tabIndex)
        {
            return new AdvancedButton
            {
                Name = name,
                Text = text,
                Dock = DockStyle.Right,
                Size = new Size(80, 72),
                TextAlign = ContentAlignment.BottomCenter,
                TabIndex = tabIndex,
                UseVisualStyleBackColor = true
            };
        }

        /// <summary>
        /// Override to reject input: any non-empty message blocks acceptance and is displayed,
        /// while null or empty accepts.
        /// </summary>
        protected virtual string CheckValidInputData()
        {
            return null;
        }

        /// <summary>
        /// Second check, run only after the first has passed; returning false blocks acceptance
        /// without showing a message.
        /// </summary>
        protected virtual bool CheckValidInputDataEx()
        {
            return true;
        }

        protected virtual void InitSkinResources()
        {
            var skinManager = Get.SkinManager;
            if (skinManager == null)
                return;
            m_buttonOk.Icon = skinManager.GetIconById("Main\\ok.ico", 32);
            m_buttonCancel.Icon = skinManager.GetCancelIcon();
        }

        protected virtual void ShowInputError(string text)
        {
            m_labelInputError.Text = text;
        }

        protected bool AcceptInput()
        {
            string error = CheckValidInputData();
            if (!string.IsNullOrEmpty(error))
            {
                // Setting None keeps a modal dialog open even when a close was already pending.
                DialogResult = DialogResult.None;
                ShowInputError(error);
                return false;
            }
            if (!CheckValidInputDataEx())
            {
                DialogResult = DialogResult.None;
                return false;
            }
            // The old error text is cleared before OkButton_Click runs.
            ShowInputError(string.Empty);
            OkButton_Click(m_buttonOk, EventArgs.Empty);
            return true;
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            AcceptInput();
        }

        public DialogResult ShowDialog(Action onShown)
        {
            return ShowDialog(null, onShown);
        }

        public DialogResult ShowDialog(IWin32Window owner, Action onShown)
        {
            m_onShown = onShown;
            try
            {
                return owner == null ? ShowDialog() : ShowDialog(owner);
            }
            finally
            {
                // Cleared in finally, so a callback that never ran, for example because ShowDialog
                // threw, cannot fire on a later call.
                m_onShown = null;
            }
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitSkinResources();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Each time the dialog appears, any error text from an earlier showing is wiped.
                m_labelInputError.Text = string.Empty;
                if (m_onShown != null)
                {
                    // Posted, so that it runs once the dialog is displayed and its message loop runs.
                    Action onShown = m_onShown;
                    // Cleared before posting, so another visibility change cannot post the same
                    // callback twice.
                    m_onShown = null;
                    BeginInvoke(onShown);
                }
            }
        }
    }
}
