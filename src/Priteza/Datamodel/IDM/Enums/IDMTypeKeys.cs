/*
 * Lists the base types an IDMObject keeps as BaseType, starting with None.
 */
namespace Priteza.Datamodel.IDM.Enums
{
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
