/*
 * Empty internal static class that gives this namespace a declared type.
 */
namespace Priteza.Datamodel.Places
{
    internal static class NamespaceAnchor
    {
    }
}
