using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Arge.Geo
{
    /// <summary>A point with its own directions (x and z axes), e.g. a point of a camera path.</summary>
    [Serializable]
    public class Punkt
    {
        public Punkt(Point3D location, Vector3D ortX, Vector3D ortZ)
        {
            Location = location;
            OrtX = ortX;
            OrtZ = ortZ;
        }

        public Point3D Location { get; set; }

        public Vector3D OrtX { get; set; }

        public Vector3D OrtZ { get; set; }
    }
}
