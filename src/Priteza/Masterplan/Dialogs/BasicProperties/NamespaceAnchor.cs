/*
 * An empty internal class that only puts a type in this namespace.
 */
namespace Priteza.Masterplan.Dialogs.BasicProperties
{
    internal static class NamespaceAnchor
    {
    }
}
