/*
 * Builds a Contour from a construction face's main region; full picks FullArea when present. A
 * missing face, surface or region gives an empty contour.
 */
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.UI.Tools.Snaping
{
    public static class Contours
    {
        public static Contour GetFaceContour(ConstructionFace face, bool full)
        {
            var region = face?.Surface?.MainRegion;
            return new Contour(region == null ? null : (full ? region.FullArea ?? region.Area : region.Area));
        }
    }
}
