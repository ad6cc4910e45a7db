/*
 * Kinds of message box, each turned into buttons and an icon by PritezaMessageBox.
 */
namespace Priteza.Framework.UI
{
    public enum PritezaMessageBoxTypes
    {
        Information,
        Error,
        Warning,
        Question,
        OkCancel
    }
}
