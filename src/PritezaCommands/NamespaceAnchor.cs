/*
 * An empty internal class whose only role is to declare a type in this namespace.
 */
namespace PritezaCommands
{
    internal static class NamespaceAnchor
    {
    }
}
