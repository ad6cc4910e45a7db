using System;

namespace Priteza.Datamodel.Architect.Edges
{
    // The catalogue data of an edge profile: the width (mm) of one of its legs.
    [Serializable]
    public class EdgeObject
    {
        public double EWidth { get; set; }
    }
}
