/*
 * Allows aperture commands only for a non-null aperture while editing is allowed.
 */
using Priteza.Datamodel.Architect.Apertures;

namespace EditCommands
{
    public static class ApertureRule
    {
        public static bool CheckWorkMode(Aperture aperture)
        {
            return aperture != null && ClickCommand.IsEditingAllowed();
        }
    }
}
