/*
 * Empty internal static class that gives this namespace a declared type.
 */
namespace Priteza.Datamodel.ProductInfo
{
    internal static class NamespaceAnchor
    {
    }
}
