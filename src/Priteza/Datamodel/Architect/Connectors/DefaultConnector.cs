using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>Places an element freely in the level's coordinates (on the floor plan).</summary>
    [Serializable]
    public class DefaultConnector : AbstractConnector
    {
        public DefaultConnector()
        {
        }

        public DefaultConnector(Point3D location)
        {
            Location = location;
        }
    }
}
