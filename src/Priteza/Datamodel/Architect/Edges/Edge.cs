using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// The line where two surfaces meet, finished with a profile, or with the covering of one region running over
    /// the other (Overlap, AutoLeftDepth deep), or left as a plain joint.
    /// </summary>
    [Serializable]
    public class Edge : AbstractChild
    {
        public Edge(EdgeEnd start, EdgeEnd end)
        {
            Start = start;
            End = end;
        }

        public EdgeEnd Start { get; set; }

        public EdgeEnd End { get; set; }

        public EdgeProfile Profile { get; set; }

        /// <summary>The region whose covering runs over the edge (null when it does not).</summary>
        public Region Overlap { get; set; }

        /// <summary>How far (mm) the overlapping covering reaches past the edge.</summary>
        public double AutoLeftDepth { get; set; }
    }
}
