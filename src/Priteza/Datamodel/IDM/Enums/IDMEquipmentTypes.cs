/*
 * Lists the equipment kinds that IDMObject.Equipments holds and HasEquipment checks.
 */
namespace Priteza.Datamodel.IDM.Enums
{
    public enum IDMEquipmentTypes
    {
        SteamOvenWithLiquidTanks,
        Sundry,
        BakeOven,
        Grill,
        SteamOven,
        Microwave
    }
}
