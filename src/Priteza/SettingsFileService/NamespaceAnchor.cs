/*
 * Just an empty internal static class inside this namespace.
 */
namespace Priteza.SettingsFileService
{
    internal static class NamespaceAnchor
    {
    }
}
