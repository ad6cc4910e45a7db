/*
 * One end of an edge: a 3D location, plus a surface list that GetSurfaces hands out only as a new
 * list.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    [Serializable]
    public class EdgeEnd
    {
        private readonly List<Surface> surfaces = new List<Surface>();

        public Point3D Location { get; set; }

        public List<Surface> GetSurfaces()
        {
            return new List<Surface>(surfaces);
        }
    }
}
