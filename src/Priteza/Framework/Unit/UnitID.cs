/*
 * None is 0 and the default value; NoneSelected and Document come before the concrete units.
 */
namespace Priteza.Framework.Unit
{
    public enum UnitID
    {
        None,
        NoneSelected,
        Document,
        Millimeter,
        Centimeter,
        Meter,
        Inch,
        Foot,
        Degree,
    }
}
