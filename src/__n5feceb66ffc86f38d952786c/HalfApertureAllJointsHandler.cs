using Priteza.Datamodel.Architect.Apertures;

namespace __n5feceb66ffc86f38d952786c
{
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
