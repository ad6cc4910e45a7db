/*
 * A floor construction with one plane face whose X and Y axes match the plan. Area reads the
 * face's full area. SetArea stores a plan area unchanged as both main-region areas, unlike
 * RoomCeil, which mirrors it first.
 */
using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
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

        public Area Area
        {
            get { return Face.Surface.MainRegion.FullArea; }
        }

        public void SetArea(Area area)
        {
            // The second area is made with Clone, so the two main-region areas are separate
            // objects.
            Face.Surface.MainRegion.SetAreas(area, area.Clone());
        }
    }
}
