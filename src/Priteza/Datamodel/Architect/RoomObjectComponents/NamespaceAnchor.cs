/*
 * Empty internal static class; its only role is to give this namespace a declared type.
 */
namespace Priteza.Datamodel.Architect.RoomObjectComponents
{
    internal static class NamespaceAnchor
    {
    }
}
