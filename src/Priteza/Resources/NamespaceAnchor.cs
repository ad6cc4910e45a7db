/*
 * An empty internal static class with no members and no behaviour.
 */
namespace Priteza.Resources
{
    internal static class NamespaceAnchor
    {
    }
}
