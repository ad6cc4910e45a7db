/*
 * A connector whose frame is the image, under a given matrix, of the origin and the three unit
 * axes.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class FreeObjectConnector : AbstractConnector
    {
        public FreeObjectConnector(Matrix4D matrix)
        {
            SetFrame(matrix.Transform(Point3D.Zero), matrix.Transform(Vector3D.OrtX), matrix.Transform(Vector3D.OrtY), matrix.Transform(Vector3D.OrtZ));
        }
    }
}
