/*
 * Declares the Tiling namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Regions.Tiling
{
    internal static class NamespaceAnchor
    {
    }
}
