/*
 * An empty internal class whose only role is to declare a type in this namespace.
 */
namespace Priteza3D.View.Instruments
{
    internal static class NamespaceAnchor
    {
    }
}
