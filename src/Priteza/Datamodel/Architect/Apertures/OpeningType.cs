namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>How an aperture's movable parts open.</summary>
    public enum OpeningType
    {
        None,
        Window,
        Door,
        DoubleDoor,
        UpAndOver
    }
}
