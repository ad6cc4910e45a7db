/*
 * A closed range of doubles. Contains includes both ends, and when Min is above Max it accepts
 * nothing.
 */
using System;

namespace Priteza.Geom1D
{
    [Serializable]
    public struct Interval
    {
        public Interval(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; set; }

        public double Max { get; set; }

        public bool Contains(double value)
        {
            return value >= Min && value <= Max;
        }
    }
}
