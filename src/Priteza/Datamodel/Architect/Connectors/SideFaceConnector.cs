/*
 * Connector on a ConstructionFace's surface. Its parent is the face's construction, and its global
 * frame is built from the surface at local point zero: X runs along the face, Y is the surface
 * normal and Z is the plane's Y axis. The frame is set in the constructor and again on every
 * UpdateFrame call.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class SideFaceConnector : FaceConnector
    {
        public SideFaceConnector(ConstructionFace face) : base(face)
        {
            UpdateFrame();
        }

        public override double Length
        {
            get { return Face != null ? Face.Length : double.NaN; }
        }

        public virtual void UpdateFrame()
        {
            if (Face == null)
            {
                return;
            }
            Parent = Face.Construction;
            Surface surface = Face.Surface;
            if (surface == null)
            {
                return;
            }
            Plane plane = surface.GetPlaneAt(Point2D.Zero);
            Vector3D up = plane.OrtY;
            Vector3D normal = surface.GetNormalAt(Point2D.Zero);
            // along is normal × up, so depending on the surface orientation it can point with or
            // against the plane's X axis.
            Vector3D along = normal.VectorProduct(up);
            Point3D origin = plane.Origin;
            // When along opposes the plane's X axis, the frame starts at the face's far end. For
            // example, a face of length 3000 gets its origin at surface point (3000, 0). A NaN
            // length keeps the plane origin.
            if (along * plane.OrtX < 0 && !double.IsNaN(Face.Length))
            {
                origin = surface.TransformTo3D(new Point2D(Face.Length, 0));
            }
            SetGlobalFrame(origin, along, normal, up);
        }
    }
}
