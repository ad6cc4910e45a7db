/*
 * Holds English default texts for framework messages and commands as static string fields on a
 * StringTranslator subclass. They are fields rather than constants, so each can be reassigned at
 * runtime, and later reads see the new value.
 */
using Priteza.Framework.Module.Resource;

namespace Priteza.Framework
{
    public class FrameworkStrings : StringTranslator
    {
        public static string ERROR = "Error";

        public static string DELETE = "Delete";

        public static string HIDE = "Hide";

        public static string DISABLE_AUTOHIDE = "Disable auto-hide";

        public static string CM_ARGE_ITEM_VARIATIONS = "Item variations";

        public static string CHANGE_OBJECT_VARIATIONS = "Change object variations";

        public static string SHOW_PARQUET_IN_BROWSER = "Show parquet in browser";

        public static string SHOW_TILE_IN_BROWSER = "Show tile in browser";

        public static string CUSTOM_FILTERS = "Custom filters";

        public static string TAKING_ULTRA_FRAME = "Taking UltraFrame...";

        public static string CAN_NOT_SAVE = "Cannot save";

        public static string ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER_DRIVER = "The advanced mode of the 3D engine requires the latest graphics adapter driver.";

        public static string PLEASE_DOWNLOAD_AND_INSTALL_IT = "Please download and install it.";
    }
}
