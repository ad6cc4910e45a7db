using Priteza.Datamodel.Architect.Apertures;

namespace EditorTools
{
    /// <summary>What the placing tools are to place next, chosen elsewhere (e.g. an aperture from the catalogue).</summary>
    public static class PlacementState
    {
        public static Aperture ApertureToPlace { get; set; }
    }
}
