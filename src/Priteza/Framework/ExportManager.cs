using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework
{
    /// <summary>The export side of the framework (pictures, thumbnails): puts the camera on a viewpoint before rendering.</summary>
    public class ExportManager
    {
        public void ActivateViewpoint(Viewpoint viewpoint, Room room)
        {
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, room);
        }
    }
}
