/*
 * Empty internal static class; it only makes this namespace exist.
 */
namespace Priteza.Framework.TemporaryFilesCollection
{
    internal static class NamespaceAnchor
    {
    }
}
