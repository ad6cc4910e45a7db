/*
 * Builds viewpoint objects from the current camera and document, and decides whether a viewpoint
 * applies to the current room.
 */
using System.Linq;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Util.ViewPoint
{
    public static class ViewpointsUtil
    {
        public static Viewpoint GetCurrentViewpoint()
        {
            // Creates a fresh viewpoint on each call. Without a camera, it keeps its defaults
            // apart from the name and description.
            var viewpoint = new Viewpoint("Current") { Description = "Current view" };
            if (Get.Camera != null)
                viewpoint.Assign(Get.Camera);
            return viewpoint;
        }

        public static ViewpointCollection GetCustomViewpoints()
        {
            var viewpoints = Get.Document?.Viewpoints;
            return viewpoints == null
                ? new ViewpointCollection()
                : new ViewpointCollection(viewpoints.OfType<CustomViewpoint>());
        }

        public static bool IsViewpointEnabled(Viewpoint viewpoint)
        {
            AutoViewpoint auto = viewpoint as AutoViewpoint;
            // Only automatic viewpoints can be disabled; every other kind counts as enabled.
            return auto == null || auto.IsEnabled(Get.CurRoom);
        }
    }
}
