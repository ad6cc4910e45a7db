using System;
using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>One end of an edge: its point in the level and the surfaces that meet there.</summary>
    [Serializable]
    public class EdgeEnd
    {
        private readonly List<Surface> surfaces = new List<Surface>();

        public EdgeEnd(Point3D location, IEnumerable<Surface> surfaces)
        {
            Location = location;
            this.surfaces.AddRange(surfaces);
        }

        public Point3D Location { get; set; }

        public List<Surface> GetSurfaces()
        {
            return new List<Surface>(surfaces);
        }
    }
}
