/*
 * Static pass-through to two placement settings; every read and write goes straight to
 * PlacementSettings.Shared, so nothing is stored here.
 */
using EditorTools;

namespace PlaceTools
{
    internal static class MountingDefaults
    {
        public static double DefaultMountingHeight
        {
            get { return PlacementSettings.Shared.DefaultMountingHeight; }
            set { PlacementSettings.Shared.DefaultMountingHeight = value; }
        }

        public static bool KeepCurrentConnector
        {
            get { return PlacementSettings.Shared.KeepCurrentConnector; }
            set { PlacementSettings.Shared.KeepCurrentConnector = value; }
        }
    }
}
