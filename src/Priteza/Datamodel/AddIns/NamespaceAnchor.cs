/*
 * Declares an empty internal static class inside the AddIns namespace.
 */
namespace Priteza.Datamodel.AddIns
{
    internal static class NamespaceAnchor
    {
    }
}
