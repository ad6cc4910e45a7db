using System;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>The piece that finishes a corner where several edges meet.</summary>
    [Serializable]
    public class CornerEdge : AbstractChild
    {
        public CornerEdge(Point3D location)
        {
            Location = location;
        }

        public Point3D Location { get; set; }

        public EdgeProfile Profile { get; set; }
    }
}
