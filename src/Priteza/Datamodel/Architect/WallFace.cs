/*
 * A wall side surface that starts as a plane surface of type Wall in the XZ plane at the origin.
 * Wall.UpdateFaces later repositions it, and IsLeft records which side of the wall it covers.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class WallFace : ConstructionFace
    {
        public WallFace(Wall wall, bool left) : base(wall, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ), SurfaceType.Wall))
        {
            IsLeft = left;
        }

        public Wall Wall
        {
            get { return (Wall)Construction; }
        }

        public bool IsLeft { get; private set; }
    }
}
