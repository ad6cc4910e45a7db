/*
 * A ceiling construction with one plane face whose Y axis points along -Y, so its 2D frame is
 * mirrored against the plan. SetArea flips a plan-space area in Y to match before storing it as
 * both main-region areas.
 */
using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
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

        public void SetArea(Area area)
        {
            // For example, a plan point (200, 300) is stored as (200, -300), which the face's -Y
            // axis maps back to (200, 300).
            Area mirrored = AffineTransform.GetScaleInstance(1, -1).CreateTransformedArea(area);
            Face.Surface.MainRegion.SetAreas(mirrored, mirrored.Clone());
        }
    }
}
