/*
 * A serializable point with a 3D location and X and Z direction vectors.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Arge.Geo
{
    [Serializable]
    public class Punkt
    {
        public Point3D Location { get; set; }

        public Vector3D OrtX { get; set; }

        public Vector3D OrtZ { get; set; }
    }
}
