/*
 * Moves the global camera to a viewpoint for a room, first refreshing it with Recreate and then
 * copying it onto Get.Camera.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace Priteza.Datamodel.Viewpoints
{
    public class ViewpointActivator
    {
        public void ActivateViewpoint(Viewpoint viewpoint, Room room)
        {
            if (viewpoint == null)
            {
                return;
            }
            AutoViewpoint auto = viewpoint as AutoViewpoint;
            // An AutoViewpoint not enabled for the room leaves the camera untouched.
            if (auto != null && !auto.IsEnabled(room))
            {
                return;
            }
            viewpoint.Recreate(room);
            viewpoint.Apply(Get.Camera);
        }
    }
}
