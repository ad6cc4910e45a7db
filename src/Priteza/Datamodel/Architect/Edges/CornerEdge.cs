/*
 * A child element that carries only an edge profile for a corner.
 */
using System;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    [Serializable]
    public class CornerEdge : AbstractChild
    {
        public EdgeProfile Profile { get; set; }
    }
}
