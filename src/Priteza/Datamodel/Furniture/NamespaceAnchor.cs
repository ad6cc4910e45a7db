/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Furniture
{
    internal static class NamespaceAnchor
    {
    }
}
