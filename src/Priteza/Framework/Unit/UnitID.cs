namespace Priteza.Framework.Unit
{
    /// <summary>The unit a number field shows: none, the document's unit, or none chosen yet.</summary>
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
        Percent
    }
}
