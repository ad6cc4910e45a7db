/*
 * A one-sided window hole with no opening mechanism and an explicit depth that refreshes its front
 * half.
 */
using System;

namespace Priteza.Datamodel.Architect.Apertures
{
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
