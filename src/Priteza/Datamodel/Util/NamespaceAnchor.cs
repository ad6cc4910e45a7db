/*
 * Empty internal static class that gives this namespace a declared type.
 */
namespace Priteza.Datamodel.Util
{
    internal static class NamespaceAnchor
    {
    }
}
