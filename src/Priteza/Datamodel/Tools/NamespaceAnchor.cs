/*
 * Declares the Tools namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Tools
{
    internal static class NamespaceAnchor
    {
    }
}
