using System;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    // The sloped part of the ceiling along a wall under a roof. A wall always has one; it is IsAvailable only under a
    // roof. Angle is the slope in radians; the bottom face is the sloped surface seen from the room.
    [Serializable]
    public class RoofBevel : Construction, IAperturable
    {
        public RoofBevel(Wall wall)
        {
            Wall = wall;
            Parent = wall;
            BottomFace = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), SurfaceType.RoofBevelBottom)));
        }

        public Wall Wall { get; private set; }

        public bool IsAvailable { get; set; }

        // The slope of the bevel in radians (not the rotation about the vertical that Construction.Angle gives).
        public new double Angle { get; set; }

        public ConstructionFace BottomFace { get; private set; }

        public override bool Visible
        {
            get { return IsAvailable && base.Visible; }
            set { base.Visible = value; }
        }

        public override Matrix4D GlobalMatrix
        {
            get { return Wall.GlobalMatrix; }
        }
    }
}
