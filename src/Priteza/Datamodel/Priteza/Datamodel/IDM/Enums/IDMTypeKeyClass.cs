namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>The class of an IDM article.</summary>
    public enum IDMTypeKeyClass
    {
        None,
        Cabinet,
        Panel,
        Furniture,
        Appliance
    }
}
