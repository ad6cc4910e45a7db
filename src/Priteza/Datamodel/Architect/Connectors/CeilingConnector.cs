/*
 * CeilingConnector attaches to a construction face. It parents itself to the face's construction
 * and builds a world frame at the surface's origin, with a horizontal X axis and Z pointing
 * straight up.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class CeilingConnector : FaceConnector
    {
        public CeilingConnector(ConstructionFace face) : base(face)
        {
            // A null face leaves the default frame and no parent; a face without a surface gets a
            // parent but keeps the default frame.
            if (Face == null)
            {
                return;
            }
            Parent = Face.Construction;
            Surface surface = Face.Surface;
            if (surface != null)
            {
                Plane plane = surface.GetPlaneAt(Point2D.Zero);
                // The plane's X axis is flattened onto the horizontal. For example, (0.6, 0, 0.8)
                // becomes (0.6, 0, 0), which SetFrame normalises to (1, 0, 0).
                Vector3D ortX = new Vector3D(plane.OrtX.X, plane.OrtX.Y, 0);
                if (ortX.Length() < 1e-9)
                {
                    // A plane whose X axis is vertical falls back to world X.
                    ortX = Vector3D.OrtX;
                }
                // Up crossed with X gives the Y axis, for example Z × X = Y.
                SetGlobalFrame(plane.Origin, ortX, Vector3D.OrtZ.VectorProduct(ortX), Vector3D.OrtZ);
            }
        }
    }
}
