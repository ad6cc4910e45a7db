/*
 * An empty internal static class, with no members, in this namespace.
 */
namespace Priteza.Protocols.String.Text.Xml
{
    internal static class NamespaceAnchor
    {
    }
}
