namespace Priteza.Datamodel.Architect
{
    /// <summary>What part of the room a surface is.</summary>
    public enum SurfaceType
    {
        Wall,
        Floor,
        Ceiling,
        Counter,
        FloorTop,
        FloorBevel,
        WayfinderBevel,
        ApertureSide,
        MuralSide,
        RoofBevelSide,
        RoofBevelBottom,
        RoofBevelFloor
    }
}
