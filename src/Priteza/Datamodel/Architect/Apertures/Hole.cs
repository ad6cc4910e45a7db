/*
 * A two-sided window hole with no opening mechanism, mounted at 900 by default.
 */
using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class Hole : Aperture
    {
        public Hole(double width, double height) : base(ApertureTypes.WindowHole, width, height, false)
        {
            OpeningType = OpeningType.None;
            MountingHeight = 900;
        }
    }
}
