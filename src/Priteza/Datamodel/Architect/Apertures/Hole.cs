using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>A bare opening for a window (a window hole): no frame, no glazing.</summary>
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
