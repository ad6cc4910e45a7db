/*
 * Lists the type key classes an IDMObject keeps as TypeKeyClass, starting with None.
 */
namespace Priteza.Datamodel.IDM.Enums
{
    public enum IDMTypeKeyClass
    {
        None,
        Cabinet,
        Panel,
        Furniture,
        Appliance
    }
}
