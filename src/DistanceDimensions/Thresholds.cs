/*
 * Declares distance thresholds valued by the number in their names, and a two-way orientation.
 */
using System;

namespace DistanceDimensions
{
    [Flags]
    public enum Thresholds
    {
        /// <summary>
        /// Values are the number in each name written in hex, 10 through 90 in steps of ten.
        /// </summary>
        Threshold10 = 0x0A,
        Threshold20 = 0x14,
        Threshold30 = 0x1E,
        Threshold40 = 0x28,
        Threshold50 = 0x32,
        Threshold60 = 0x3C,
        Threshold70 = 0x46,
        Threshold80 = 0x50,
        Threshold90 = 0x5A
    }
    public enum Orientation2
    {
        Horizontal, Vertical
    }
}
