/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Details.Helpers.Architectural
{
    internal static class NamespaceAnchor
    {
    }
}
