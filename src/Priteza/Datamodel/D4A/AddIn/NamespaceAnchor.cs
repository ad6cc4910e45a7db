/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.D4A.AddIn
{
    internal static class NamespaceAnchor
    {
    }
}
