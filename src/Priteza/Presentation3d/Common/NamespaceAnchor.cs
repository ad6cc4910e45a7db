/*
 * Only an empty internal static class is declared here.
 */
namespace Priteza.Presentation3d.Common
{
    internal static class NamespaceAnchor
    {
    }
}
