using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document
{
    /// <summary>Activates viewpoints of the main document and remembers the last one activated.</summary>
    public class ViewpointManager
    {
        private readonly ViewpointActivator m_activator = new ViewpointActivator();

        /// <summary>The viewpoint activated last, or null.</summary>
        public Viewpoint CurrentViewpoint { get; private set; }

        public event EventHandler ViewpointActivated;

        /// <summary>Computes the viewpoint for the room (automatic viewpoints) and puts the document's camera on it.</summary>
        public void ActivateViewpoint(Viewpoint viewpoint, Room room)
        {
            if (viewpoint == null)
                return;
            m_activator.ActivateViewpoint(viewpoint, room);
            CurrentViewpoint = viewpoint;
            ViewpointActivated?.Invoke(this, EventArgs.Empty);
        }
    }
}
