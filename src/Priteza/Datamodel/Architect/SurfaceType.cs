/*
 * Lists the kinds of surface; Wall is first, so it is the default value.
 */
namespace Priteza.Datamodel.Architect
{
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
