/*
 * Holds one empty internal static class with no members.
 */
namespace Priteza.Presentation3d.Positioning
{
    internal static class NamespaceAnchor
    {
    }
}
