using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect.Edges
{
    [Serializable]
    public class Edge : AbstractChild
    {
        public EdgeEnd Start { get; set; }

        public EdgeEnd End { get; set; }

        public EdgeProfile Profile { get; set; }

        public Region Overlap { get; set; }

        // How far (mm) the overlapping covering reaches past the edge.
        public double AutoLeftDepth { get; set; }
    }
}
