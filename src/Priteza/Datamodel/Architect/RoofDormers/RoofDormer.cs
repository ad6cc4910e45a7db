using System;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.RoofDormers
{
    /// <summary>A dormer built out of a sloped roof: Width x Thickness (depth) x Height; windows go into its front face (y = 0).</summary>
    [Serializable]
    public class RoofDormer : Construction, IAperturable
    {
        public RoofDormer(double width, double depth, double height)
        {
            base.Width = width;
            base.Thickness = depth;
            base.Height = height;
            FrontFace = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ), SurfaceType.Wall)));
            Area area = new Area(0, 0, width, height);
            FrontFace.Surface.MainRegion.SetAreas(area, area.Clone());
        }

        public ConstructionFace FrontFace { get; private set; }
    }
}
