using Priteza.Datamodel.Architect.Apertures;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>"Fit to tile grid - all joints": moves and sizes the opening so that all its edges lie on joints of the wall's tiles.</summary>
    public class HalfApertureAllJointsHandler : HalfApertureNearestJointsHandler
    {
        public HalfApertureAllJointsHandler(HalfAperture half) : base(half)
        {
        }

        protected override bool FitSize
        {
            get { return true; }
        }
    }
}
