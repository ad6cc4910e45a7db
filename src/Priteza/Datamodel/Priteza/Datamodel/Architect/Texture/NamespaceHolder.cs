namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Texture
{
    internal static class NamespaceHolder
    {
    }
}
