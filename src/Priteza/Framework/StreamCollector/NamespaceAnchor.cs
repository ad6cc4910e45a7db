/*
 * Empty internal static class; it only makes this namespace exist.
 */
namespace Priteza.Framework.StreamCollector
{
    internal static class NamespaceAnchor
    {
    }
}
