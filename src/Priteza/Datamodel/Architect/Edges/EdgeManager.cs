/*
 * Holds the edge and corner-edge collections. Both are created in the constructor and have private
 * setters, so callers always work on those same instances.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Edges
{
    [Serializable]
    public class EdgeManager
    {
        public EdgeManager()
        {
            Edges = new ElementCollection<Edge>();
            CornerEdges = new ElementCollection<CornerEdge>();
        }

        public ElementCollection<Edge> Edges { get; private set; }

        public ElementCollection<CornerEdge> CornerEdges { get; private set; }
    }
}
