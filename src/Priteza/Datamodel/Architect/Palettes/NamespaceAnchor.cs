/*
 * Empty internal static class; its only role is to give this namespace a declared type.
 */
namespace Priteza.Datamodel.Architect.Palettes
{
    internal static class NamespaceAnchor
    {
    }
}
