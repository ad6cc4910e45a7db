using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>A profile laid along an edge: its catalogue data and its 3D shape in the level.</summary>
    [Serializable]
    public class EdgeProfile
    {
        public EdgeProfile(EdgeObject edgeObject, Object3D object3D)
        {
            EdgeObject = edgeObject;
            Object3D = object3D;
        }

        public EdgeObject EdgeObject { get; set; }

        public Object3D Object3D { get; set; }
    }
}
