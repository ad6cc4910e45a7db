namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>The base type of an article of an IDM (kitchen and bath furniture) catalogue.</summary>
    public enum IDMTypeKeys
    {
        None,
        Sink,
        Dishwasher,
        Oven,
        CabinetObject,
        Wallboard,
        Furniture,
        Cabinet,
        Worktop
    }
}
