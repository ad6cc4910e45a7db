/*
 * Forwards viewpoint activation to the document manager's ViewpointManager, so that manager's
 * current viewpoint and activation event stay in step.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework
{
    public class ExportManager
    {
        public void ActivateViewpoint(Viewpoint viewpoint, Room room)
        {
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, room);
        }
    }
}
