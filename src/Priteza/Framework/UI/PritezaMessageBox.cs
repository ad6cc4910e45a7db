/*
 * Shows standard message boxes with the fixed caption, choosing buttons and icon from a
 * PritezaMessageBoxTypes value. Every overload ends in the owner-taking one. When the owner is
 * null, that overload uses the MessageBox call without an owner window.
 */
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public static class PritezaMessageBox
    {
        public const string Caption = "Priteza";

        public static DialogResult Show(IWin32Window owner, string text, PritezaMessageBoxTypes type)
        {
            // Information, and any unlisted value, gets OK with the information icon. OkCancel
            // changes only the buttons and keeps that icon.
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            switch (type)
            {
                case PritezaMessageBoxTypes.Error:
                    icon = MessageBoxIcon.Error;
                    break;
                case PritezaMessageBoxTypes.Warning:
                    icon = MessageBoxIcon.Warning;
                    break;
                case PritezaMessageBoxTypes.Question:
                    buttons = MessageBoxButtons.YesNo;
                    icon = MessageBoxIcon.Question;
                    break;
                case PritezaMessageBoxTypes.OkCancel:
                    buttons = MessageBoxButtons.OKCancel;
                    break;
            }
            return owner == null
                ? MessageBox.Show(text, Caption, buttons, icon)
                : MessageBox.Show(owner, text, Caption, buttons, icon);
        }

        public static DialogResult Show(string text, PritezaMessageBoxTypes type)
        {
            return Show(null, text, type);
        }

        public static DialogResult Show(string text, PritezaMessageBoxTypes type, bool modal)
        {
            return Show(null, text, type);
        }

        public static DialogResult Show(string text, PritezaMessageBoxTypes type, bool modal, object owner)
        {
            // An owner that is not an IWin32Window becomes null, which gives an unowned box.
            return Show(owner as IWin32Window, text, type);
        }
    }
}
