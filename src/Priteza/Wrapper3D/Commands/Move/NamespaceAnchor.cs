/*
 * An empty class with no members; it only gives this namespace a declared type.
 */
namespace Priteza.Wrapper3D.Commands.Move
{
    internal static class NamespaceAnchor
    {
    }
}
