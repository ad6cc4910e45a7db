/*
 * An empty class with no members; it only gives this namespace a declared type.
 */
namespace Priteza.Wrapper3D.Extensions
{
    internal static class NamespaceAnchor
    {
    }
}
