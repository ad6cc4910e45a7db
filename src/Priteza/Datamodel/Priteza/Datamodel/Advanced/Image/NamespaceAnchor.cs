namespace Priteza.Datamodel.Priteza.Datamodel.Advanced.Image
{
    internal static class NamespaceAnchor
    {
    }
}
