using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    /// <summary>A mural standing on a face, as an elevation shows it: its outline on the face's plane.</summary>
    [Serializable]
    public class MuralOnFace
    {
        public MuralOnFace(Mural mural, Area shapeOnPlane)
        {
            Mural = mural;
            ShapeOnPlane = shapeOnPlane;
        }

        public Mural Mural { get; private set; }

        public Area ShapeOnPlane { get; private set; }
    }
}
