/*
 * A connector type that declares no members beyond AbstractConnector.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class ProjectionConnector : AbstractConnector
    {
    }
}
