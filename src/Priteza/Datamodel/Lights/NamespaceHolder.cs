namespace Priteza.Datamodel.Lights
{
    /// <summary>Gives the namespace that App/Materials/ViewpointActivator.cs and Materials/DefaultMaterialAvatarGenerator.cs import a body; the lights live in Priteza.Datamodel.Architect.Lights.</summary>
    internal static class NamespaceHolder
    {
    }
}
