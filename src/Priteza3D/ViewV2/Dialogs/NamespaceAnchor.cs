/*
 * An empty internal class whose only role is to declare a type in this namespace.
 */
namespace Priteza3D.ViewV2.Dialogs
{
    internal static class NamespaceAnchor
    {
    }
}
