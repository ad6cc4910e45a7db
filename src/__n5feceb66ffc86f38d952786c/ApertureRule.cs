using Priteza.Datamodel.Architect.Apertures;

namespace __n5feceb66ffc86f38d952786c
{
    public static class ApertureRule
    {
        public static bool CheckWorkMode(Aperture aperture)
        {
            return aperture != null && ClickCommand.IsEditingAllowed();
        }
    }
}
