/*
 * Pairs an edge profile's catalogue data with its 3D object.
 */
using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Edges
{
    [Serializable]
    public class EdgeProfile
    {
        public EdgeObject EdgeObject { get; set; }

        public Object3D Object3D { get; set; }
    }
}
