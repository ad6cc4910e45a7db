namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Texture
{
    /// <summary>Gives the namespace that App/RoomEditor/SceneLookup.cs and PickableView.4.cs import a body; no file uses a type of it.</summary>
    internal static class NamespaceHolder
    {
    }
}
