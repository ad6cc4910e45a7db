using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// The ceiling of a room at MountingHeight, seen from below: its surface coordinates are (x, -y) of the plan,
    /// so that its normal points down into the room.
    /// </summary>
    [Serializable]
    public class RoomCeil : Construction
    {
        public RoomCeil()
        {
            Face = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY), SurfaceType.Ceiling)));
        }

        public ConstructionFace Face { get; private set; }

        public Surface Surface
        {
            get { return Face.Surface; }
        }

        /// <summary>The outline of the ceiling on the plan.</summary>
        public Area Area
        {
            get { return AffineTransform.GetScaleInstance(1, -1).CreateTransformedArea(Face.Surface.MainRegion.FullArea); }
        }

        /// <summary>Sets the outline from the plan (it is mirrored into the surface's coordinates).</summary>
        public void SetArea(Area area)
        {
            Area mirrored = AffineTransform.GetScaleInstance(1, -1).CreateTransformedArea(area);
            Face.Surface.MainRegion.SetAreas(mirrored, mirrored.Clone());
        }
    }
}
