/*
 * A 2D point together with the walls gathered at it. The wall list starts empty and cannot be
 * replaced, only changed in place.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect
{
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
