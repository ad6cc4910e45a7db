/*
 * Declares the Decorations namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Architect.Decorations
{
    internal static class NamespaceHolder
    {
    }
}
