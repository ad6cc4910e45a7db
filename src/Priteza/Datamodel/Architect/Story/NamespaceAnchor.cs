/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Architect.Story
{
    internal static class NamespaceAnchor
    {
    }
}
