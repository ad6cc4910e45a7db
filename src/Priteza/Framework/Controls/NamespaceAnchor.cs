/*
 * Empty class whose only effect is that this namespace exists in the assembly.
 */
namespace Priteza.Framework.Controls
{
    internal static class NamespaceAnchor
    {
    }
}
