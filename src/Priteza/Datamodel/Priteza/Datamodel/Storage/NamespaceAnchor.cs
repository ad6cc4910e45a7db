namespace Priteza.Datamodel.Priteza.Datamodel.Storage
{
    internal static class NamespaceAnchor
    {
    }
}
