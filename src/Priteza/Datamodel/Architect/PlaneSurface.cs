/*
 * A flat surface defined by a plane in its construction's local frame. Every 3D query builds
 * GlobalPlane afresh by cloning the local plane and moving it with the construction's global
 * matrix. Results therefore follow the construction without any cached state. Without a
 * construction, the local plane is used as it is.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class PlaneSurface : Surface
    {
        public PlaneSurface(Plane localPlane, SurfaceType type) : base(type)
        {
            LocalPlane = localPlane;
        }

        public Plane LocalPlane { get; set; }

        public Plane GlobalPlane
        {
            get
            {
                // Cloned so that the transform does not alter LocalPlane.
                Plane plane = LocalPlane.Clone();
                if (Construction != null)
                {
                    plane.Transform(Construction.GlobalMatrix);
                }
                return plane;
            }
        }

        public Point3D CenterPoint
        {
            get
            {
                // Uses the bounds of the full area unless that area is empty, in which case it
                // uses the main area; the centre of those bounds is then lifted into 3D.
                Rectangle2D bounds = (MainRegion.FullArea.IsEmpty() ? MainRegion.Area : MainRegion.FullArea).GetBounds();
                return TransformTo3D(new Point2D(bounds.CenterX, bounds.CenterY));
            }
        }

        public override Point3D TransformTo3D(Point2D point)
        {
            return GlobalPlane.TransformTo3D(point);
        }

        public override Vector3D GetNormalAt(Point2D point)
        {
            // Every point gets the same normal because the surface is flat; the same holds for the
            // plane returned by GetPlaneAt.
            return GlobalPlane.Normal;
        }

        public override Plane GetPlaneAt(Point2D point)
        {
            return GlobalPlane;
        }

        public override Point2D Project(Point3D point)
        {
            return GlobalPlane.Project(point);
        }
    }
}
