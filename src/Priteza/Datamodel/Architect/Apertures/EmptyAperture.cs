/*
 * A two-sided window hole with no opening mechanism, left at mounting height 0.
 */
using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class EmptyAperture : Aperture
    {
        public EmptyAperture(double width, double height) : base(ApertureTypes.WindowHole, width, height, false)
        {
            OpeningType = OpeningType.None;
        }
    }
}
