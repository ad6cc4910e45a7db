/*
 * A connector with no supporting object; the second constructor places it at a given point through
 * the inherited Location.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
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
