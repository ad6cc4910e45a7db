namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Decorations
{
    /// <summary>Gives the namespace that App/RoomEditor/PickableView.4.cs and ViewpointCameraProvider.cs import a body; no file uses a type of it.</summary>
    internal static class NamespaceHolder
    {
    }
}
