/*
 * Declares the Texture namespace through an empty internal static class.
 */
namespace Priteza.Datamodel.Architect.Texture
{
    internal static class NamespaceHolder
    {
    }
}
