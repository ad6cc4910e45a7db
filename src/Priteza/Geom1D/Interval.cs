using System;

namespace Priteza.Geom1D
{
    /// <summary>A closed range of numbers [Min, Max].</summary>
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

        public double Length => Max - Min;

        public bool Contains(double value)
        {
            return value >= Min && value <= Max;
        }
    }
}
