namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>The kinds of parts an aperture is built of.</summary>
    public enum ElementType
    {
        DoorFrame,
        WindowFrame,
        Leaf,
        Glass,
        Handle
    }
}
