/*
 * Works the same as the nearest-joints fit, but FitSize true also snaps the aperture's width and
 * height to the tile grid.
 */
using Priteza.Datamodel.Architect.Apertures;

namespace EditCommands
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
