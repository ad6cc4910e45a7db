namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>Equipment an IDM appliance can have.</summary>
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
