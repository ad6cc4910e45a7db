/*
 * Declares an empty internal static class inside the Camera namespace.
 */
namespace Priteza.Datamodel.Architect.Camera
{
    internal static class NamespaceAnchor
    {
    }
}
