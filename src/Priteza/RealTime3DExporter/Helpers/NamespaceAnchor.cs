namespace Priteza.RealTime3DExporter.Helpers
{
    internal static class NamespaceAnchor
    {
    }
}
