/*
 * Declares the Storage namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Storage
{
    internal static class NamespaceAnchor
    {
    }
}
