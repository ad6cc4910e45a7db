/*
 * Pairs a mural with an area on the face plane; both are read-only from outside.
 */
using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    [Serializable]
    public class MuralOnFace
    {
        public Mural Mural { get; private set; }

        public Area ShapeOnPlane { get; private set; }
    }
}
