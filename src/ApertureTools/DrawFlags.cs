/*
 * Bit flags choosing which layers to draw; Default draws none.
 */
namespace ApertureTools
{
    [System.Flags]
    public enum DrawFlags
    {
        None = 0x0,
        Grid = 0x2,
        Points = 0x4,
        Labels = 0x8,
        Rooms = 0x10,
        Default = None
    }
}
