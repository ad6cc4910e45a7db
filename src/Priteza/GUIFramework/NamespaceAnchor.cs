/*
 * Declares an empty internal class so the Priteza.GUIFramework namespace is not empty.
 */
namespace Priteza.GUIFramework
{
    internal static class NamespaceAnchor
    {
    }
}
