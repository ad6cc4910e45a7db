using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>An opening through its owner with nothing in it (a passage, a pipe duct).</summary>
    [Serializable]
    public class EmptyAperture : Aperture
    {
        public EmptyAperture(double width, double height) : base(ApertureTypes.WindowHole, width, height, false)
        {
            OpeningType = OpeningType.None;
        }
    }
}
