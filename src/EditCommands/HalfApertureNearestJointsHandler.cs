/*
 * Moves the aperture of one aperture half onto the tile grid of the face that owns it on that
 * side, front or back. The size stays unchanged unless FitSize returns true.
 */
using Priteza.Datamodel.Architect.Apertures;

namespace EditCommands
{
    public class HalfApertureNearestJointsHandler : ClickCommand
    {
        private readonly HalfAperture m_half;

        public HalfApertureNearestJointsHandler(HalfAperture half)
        {
            m_half = half;
        }

        protected override void Run()
        {
            TileGridFit.Fit(m_half.Aperture, m_half.Aperture.FindOwnerFace(m_half.IsFront)?.Surface, FitSize);
        }

        protected virtual bool FitSize
        {
            get { return false; }
        }
    }
}
