/*
 * Declares the Sani namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Sani
{
    internal static class NamespaceAnchor
    {
    }
}
