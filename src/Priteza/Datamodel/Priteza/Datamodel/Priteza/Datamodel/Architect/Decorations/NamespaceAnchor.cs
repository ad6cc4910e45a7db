namespace Priteza.Datamodel.Priteza.Datamodel.Priteza.Datamodel.Architect.Decorations
{
    internal static class NamespaceAnchor
    {
    }
}
