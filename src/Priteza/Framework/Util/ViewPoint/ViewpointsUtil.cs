using System.Linq;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Util.ViewPoint
{
    /// <summary>Viewpoint helpers of the main document.</summary>
    public static class ViewpointsUtil
    {
        /// <summary>A viewpoint standing where the camera stands now.</summary>
        public static Viewpoint GetCurrentViewpoint()
        {
            var viewpoint = new Viewpoint("Current") { Description = "Current view" };
            if (Get.Camera != null)
                viewpoint.Assign(Get.Camera);
            return viewpoint;
        }

        /// <summary>The user's own viewpoints of the main document.</summary>
        public static ViewpointCollection GetCustomViewpoints()
        {
            var viewpoints = Get.Document?.Viewpoints;
            return viewpoints == null
                ? new ViewpointCollection()
                : new ViewpointCollection(viewpoints.OfType<CustomViewpoint>());
        }

        /// <summary>An automatic viewpoint is enabled when it applies to the current room; other viewpoints always are.</summary>
        public static bool IsViewpointEnabled(Viewpoint viewpoint)
        {
            AutoViewpoint auto = viewpoint as AutoViewpoint;
            return auto == null || auto.IsEnabled(Get.CurRoom);
        }
    }
}
