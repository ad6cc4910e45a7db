/*
 * Empty internal static class that declares nothing in this namespace.
 */
namespace Priteza.Framework.UI.Navigation
{
    internal static class NamespaceAnchor
    {
    }
}
