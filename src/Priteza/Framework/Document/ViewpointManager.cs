/*
 * Activates viewpoints through its own activator, records the last one activated and announces
 * each activation.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document
{
    public class ViewpointManager
    {
        private readonly ViewpointActivator m_activator = new ViewpointActivator();

        public Viewpoint CurrentViewpoint { get; private set; }

        public event EventHandler ViewpointActivated;

        public void ActivateViewpoint(Viewpoint viewpoint, Room room)
        {
            // Null is ignored, so CurrentViewpoint stays the same and listeners are not notified.
            if (viewpoint == null)
                return;
            m_activator.ActivateViewpoint(viewpoint, room);
            // Set only after activation returns; if activation throws, the previous viewpoint
            // stays current and no event fires.
            CurrentViewpoint = viewpoint;
            ViewpointActivated?.Invoke(this, EventArgs.Empty);
        }
    }
}
