/*
 * Empty internal static class that gives this namespace a declared type.
 */
namespace Priteza.Datamodel.VRSimulation
{
    internal static class NamespaceAnchor
    {
    }
}
