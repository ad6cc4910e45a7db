using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>A niche: a recess Depth deep in the front side of its owner (it does not go through).</summary>
    [Serializable]
    public class Hollow : Aperture
    {
        public Hollow(double width, double height, double depth) : base(ApertureTypes.WindowHole, width, height, true)
        {
            OpeningType = OpeningType.None;
            Depth = depth;
        }
    }
}
