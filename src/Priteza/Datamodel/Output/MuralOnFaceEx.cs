using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    /// <summary>A mural seen on a face it does not stand on (in front of it, or cut by its plane): its outline projected onto the face's plane.</summary>
    [Serializable]
    public class MuralOnFaceEx : MuralOnFace
    {
        public MuralOnFaceEx(Mural mural, Area shapeOnPlane, double distance) : base(mural, shapeOnPlane)
        {
            Distance = distance;
        }

        /// <summary>How far (mm) the mural stands in front of the face.</summary>
        public double Distance { get; private set; }
    }
}
