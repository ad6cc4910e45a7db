/*
 * An empty internal static class, so the Constructives namespace is declared while holding no
 * members.
 */
namespace Priteza.Datamodel.Architect.Constructives
{
    internal static class NamespaceAnchor
    {
    }
}
