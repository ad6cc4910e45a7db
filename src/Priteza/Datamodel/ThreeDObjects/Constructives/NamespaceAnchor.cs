/*
 * Empty internal static class that gives this namespace a declared type.
 */
namespace Priteza.Datamodel.ThreeDObjects.Constructives
{
    internal static class NamespaceAnchor
    {
    }
}
