/*
 * Drain sizes defaulting to 800 length, 70 width and 20 height with zero offsets. Clone is a
 * member-wise copy, which is complete because every property is a double.
 */
using System;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [Serializable]
    public class ShowerDrainProperties
    {
        public ShowerDrainProperties()
        {
            Length = 800;
            Width = 70;
            Height = 20;
        }

        public double Length { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public ShowerDrainProperties Clone()
        {
            return (ShowerDrainProperties)MemberwiseClone();
        }
    }
}
