/*
 * Holds one static, settable aperture reference that all its callers share.
 */
using Priteza.Datamodel.Architect.Apertures;

namespace EditorTools
{
    public static class PlacementState
    {
        public static Aperture ApertureToPlace { get; set; }
    }
}
