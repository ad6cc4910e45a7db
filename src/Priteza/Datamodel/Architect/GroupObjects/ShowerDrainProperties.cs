using System;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>The measures of a shower drain channel and where it lies in its shower area.</summary>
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

        /// <summary>The drain's position in the group (from the group's origin).</summary>
        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public ShowerDrainProperties Clone()
        {
            return (ShowerDrainProperties)MemberwiseClone();
        }
    }
}
