/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Details.Logic.Laydown.Melamin
{
    internal static class NamespaceAnchor
    {
    }
}
