/*
 * Holds named command texts as public static fields on a StringTranslator subclass, each set to
 * its English default. The fields are not read-only, so they can be reassigned at runtime.
 */
using Priteza.Framework.Module.Resource;

namespace Priteza.Commands
{
    public class CommandsStrings : StringTranslator
    {
        public static string PASTE = "Paste";

        public static string PROPERTIES = "Properties";

        public static string TILE_PROPERTIES = "Tile properties";

        public static string DELETE_WALL_REGIONS = "Delete wall regions";

        public static string MERGE_REGIONS = "Merge regions";

        public static string SAVE_TO_CUSTOM_DATABASE = "Save to custom database";

        public static string NEAREST_FACES = "Nearest faces";

        public static string ON_MURAL_FACE = "On mural face";

        public static string CAN_JOIN_OTHER_SURFACE = "Join with other surface";

        public static string UNJOIN_SURFACE = "Unjoin surface";

        public static string HIDE_WALL = "Hide wall";

        public static string APPLY_ACCESSORY_SET = "Apply accessory set";
    }
}
