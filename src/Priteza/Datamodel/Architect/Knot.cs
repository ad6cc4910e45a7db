using System;
using System.Collections.Generic;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>A point of the plan where walls meet.</summary>
    [Serializable]
    public class Knot
    {
        public Knot(Point2D location)
        {
            Location = location;
            Walls = new List<Wall>();
        }

        public Point2D Location { get; set; }

        public List<Wall> Walls { get; private set; }
    }
}
