/*
 * Declares an empty internal static class in the Faces namespace.
 */
namespace Priteza.Geom3D.Faces
{
    internal static class NamespaceAnchor
    {
    }
}
