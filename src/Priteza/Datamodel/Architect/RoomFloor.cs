using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>The floor of a room at MountingHeight; its surface coordinates are the level's x and y.</summary>
    [Serializable]
    public class RoomFloor : Construction
    {
        public RoomFloor()
        {
            Face = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), SurfaceType.Floor)));
        }

        public ConstructionFace Face { get; private set; }

        public Surface Surface
        {
            get { return Face.Surface; }
        }

        /// <summary>The outline of the floor on the plan.</summary>
        public Area Area
        {
            get { return Face.Surface.MainRegion.FullArea; }
        }

        public void SetArea(Area area)
        {
            Face.Surface.MainRegion.SetAreas(area, area.Clone());
        }
    }
}
