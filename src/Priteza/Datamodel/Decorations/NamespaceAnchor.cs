/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Decorations
{
    internal static class NamespaceAnchor
    {
    }
}
