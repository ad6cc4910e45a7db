/*
 * An empty internal class is this file's only content.
 */
namespace Priteza.Wrapper3D.Object3D
{
    internal static class NamespaceAnchor
    {
    }
}
