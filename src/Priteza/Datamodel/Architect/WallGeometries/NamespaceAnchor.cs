/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Architect.WallGeometries
{
    internal static class NamespaceAnchor
    {
    }
}
