using Priteza.Datamodel.Architect.Apertures;

namespace __n5feceb66ffc86f38d952786c
{
    public static class ApertureRule
    {
        /// <summary>The opening may be changed in the current work mode.</summary>
        public static bool CheckWorkMode(Aperture aperture)
        {
            return aperture != null && ClickCommand.IsEditingAllowed();
        }
    }
}
