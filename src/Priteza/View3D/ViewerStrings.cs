/*
 * Named texts for messages, commands, picture effects and viewpoints, each a public static string
 * field whose initial value is English. The fields are not readonly, so other code can assign
 * replacement texts at run time; the class derives from StringTranslator and offers one shared
 * Instance.
 */
using Priteza.Framework.Module.Resource;

namespace Priteza.View3D
{
    public class ViewerStrings : StringTranslator
    {
        /// <summary>
        /// Static initializers run in textual order, so this instance is constructed before any of
        /// the text fields below gets its value; unlike the texts, Instance is readonly.
        /// </summary>
        public static readonly ViewerStrings Instance = new ViewerStrings();

        /// <summary>
        /// Each name stays fixed while its value may be swapped; readers get whatever was assigned
        /// last.
        /// </summary>
        public static string WARNING = "Warning";

        public static string IMPORT_FAILED = "Import failed";

        public static string MOVE_CAMERA = "Move camera";

        public static string FULL_SCREEN = "Full screen";

        public static string EXIT_FULL_SCREEN = "Exit full screen";

        public static string SHOW_HIDDEN_WALLS = "Show hidden walls";

        public static string SHOW_HIDDEN_OBJECTS = "Show hidden objects";

        public static string CM_PROPERTIES = "Properties";

        public static string CM_DOOR_WINDOW_CONSTRUCTOR = "Door/window constructor";

        public static string CHECK_ALL_FAVORITES = "Check all favorites";

        public static string UNCHECK_FAVORITES = "Uncheck favorites";

        public static string YOU_NEED_TO_SAVE_YOUR_PROJECT_FIRST_SAVE_IT_NOW = "You need to save your project first. Save it now?";

        /// <summary>
        /// Four picture-effect names, from line drawing through mean removal.
        /// </summary>
        public static string LINEDRAWING = "Line drawing";

        public static string GRAYSCALE = "Grayscale";

        public static string INVERT_COLOR = "Invert color";

        public static string MEAN_REMOVAL = "Mean removal";

        /// <summary>
        /// Viewpoint labels run from here to the end of the class.
        /// </summary>
        public static string VIEWPOINT_CENTER = "Center";

        public static string VIEWPOINT_TOP = "Top";

        public static string VIEWPOINT_FROM_BEST_ANGLE = "From best angle";

        public static string VIEWPOINT_TO_BEST_ANGLE = "To best angle";

        public static string VIEWPOINT_TO_LARGEST_WALL = "To largest wall";

        public static string VIEWPOINT_FROM_LEAST_WALL = "From least wall";

        public static string VIEWPOINT_FROM_DOOR = "From door";

        public static string VIEWPOINT_CAT_VIEW_FROM_DOOR = "Cat view from door";

        public static string VIEWPOINT_TO_DOOR = "To door";

        public static string VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN = "Side view of washbasin";

        public static string VIEWPOINT_SIDE_VIEW_OF_WASH_BASIN_ARMATURE = "Side view of washbasin armature";

        public static string VIEWPOINT_TOP_VIEW_OF_WASHBASIN = "Top view of washbasin";

        public static string VIEWPOINT_SIDE_VIEW_OF_TOILET = "Side view of toilet";

        public static string VIEWPOINT_SITTING_ON_TOILET = "Sitting on toilet";

        public static string VIEWPOINT_TOP_VIEW_OF_TOILET = "Top view of toilet";

        public static string VIEWPOINT_SIDE_VIEW_OF_FLUSH = "Side view of flush";

        public static string VIEWPOINT_SIDE_VIEW_OF_BIDET = "Side view of bidet";

        public static string VIEWPOINT_SIDE_VIEW_OF_BIDET_ARMATURE = "Side view of bidet armature";

        public static string VIEWPOINT_SIDE_VIEW_OF_BATH = "Side view of bath";

        public static string VIEWPOINT_SITTING_IN_BATH = "Sitting in bath";

        public static string VIEWPOINT_TOP_VIEW_OF_BATH = "Top view of bath";

        public static string VIEWPOINT_SIDE_VIEW_OF_BATH_ARMATURE = "Side view of bath armature";

        public static string VIEWPOINT_SIDE_VIEW_OF_SHOWER = "Side view of shower";

        public static string VIEWPOINT_SIDE_VIEW_OF_SHOWER_ARMATURE = "Side view of shower armature";

        /// <summary>
        /// Plain direction labels: front, back, left, right.
        /// </summary>
        public static string VIEWPOINT_FRONT = "Front";

        public static string VIEWPOINT_BACK = "Back";

        public static string VIEWPOINT_LEFT = "Left";

        public static string VIEWPOINT_RIGHT = "Right";
    }
}
