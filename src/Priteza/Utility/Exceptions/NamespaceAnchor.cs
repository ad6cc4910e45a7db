/*
 * Declares an empty internal static class in this namespace, nothing more.
 */
namespace Priteza.Utility.Exceptions
{
    internal static class NamespaceAnchor
    {
    }
}
