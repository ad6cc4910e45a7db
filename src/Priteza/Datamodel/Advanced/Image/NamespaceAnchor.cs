/*
 * Declares an empty internal static class with no members.
 */
namespace Priteza.Datamodel.Advanced.Image
{
    internal static class NamespaceAnchor
    {
    }
}
