using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>Places an element on a plane (in the level's coordinates) it is projected onto: OrtZ is the plane's normal.</summary>
    [Serializable]
    public class ProjectionConnector : AbstractConnector
    {
        public ProjectionConnector(Plane plane)
        {
            SetFrame(plane.Origin, plane.OrtX, plane.Normal.VectorProduct(plane.OrtX), plane.Normal);
        }
    }
}
