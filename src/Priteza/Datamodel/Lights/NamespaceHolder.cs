/*
 * An empty internal static class that only declares a type in this namespace.
 */
namespace Priteza.Datamodel.Lights
{
    internal static class NamespaceHolder
    {
    }
}
