namespace Priteza.Datamodel.Priteza.Datamodel.Tools
{
    internal static class NamespaceAnchor
    {
    }
}
