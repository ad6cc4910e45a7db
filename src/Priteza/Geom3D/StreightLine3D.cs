/*
 * Line through two points; Vector is P2 − P1, recomputed on each read and not normalized, so it is
 * zero when the points coincide.
 */
using System;

namespace Priteza.Geom3D
{
    [Serializable]
    public struct StreightLine3D
    {
        public StreightLine3D(Point3D p1, Point3D p2)
        {
            P1 = p1;
            P2 = p2;
        }

        public Point3D P1 { get; set; }

        public Point3D P2 { get; set; }

        public Vector3D Vector
        {
            get { return P2 - P1; }
        }
    }
}
