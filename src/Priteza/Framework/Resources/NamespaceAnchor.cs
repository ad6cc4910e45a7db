/*
 * Declares an empty internal static class in the resources namespace.
 */
namespace Priteza.Framework.Resources
{
    internal static class NamespaceAnchor
    {
    }
}
