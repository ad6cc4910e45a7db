using EditorTools;

namespace PlaceTools
{
    /// <summary>The mounting defaults of the placing tools: the placement settings they share.</summary>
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
