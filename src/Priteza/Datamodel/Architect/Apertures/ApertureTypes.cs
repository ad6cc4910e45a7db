namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>The kinds of apertures the user places.</summary>
    public enum ApertureTypes
    {
        Window,
        Door,
        SingleDoor,
        DoubleDoor,
        GarageDoor,
        WindowHole
    }
}
