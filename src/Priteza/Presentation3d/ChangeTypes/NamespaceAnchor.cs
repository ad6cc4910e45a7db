/*
 * Declares nothing but an empty internal class in this namespace.
 */
namespace Priteza.Presentation3d.ChangeTypes
{
    internal static class NamespaceAnchor
    {
    }
}
