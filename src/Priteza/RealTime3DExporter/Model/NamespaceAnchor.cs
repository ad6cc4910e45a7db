/*
 * One empty internal class, giving this namespace a type.
 */
namespace Priteza.RealTime3DExporter.Model
{
    internal static class NamespaceAnchor
    {
    }
}
