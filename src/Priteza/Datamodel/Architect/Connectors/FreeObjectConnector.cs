using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>Places an element anywhere in space: its frame is a whole matrix in the level's coordinates.</summary>
    [Serializable]
    public class FreeObjectConnector : AbstractConnector
    {
        public FreeObjectConnector(Matrix4D matrix)
        {
            SetFrame(matrix.Transform(Point3D.Zero), matrix.Transform(Vector3D.OrtX), matrix.Transform(Vector3D.OrtY), matrix.Transform(Vector3D.OrtZ));
        }
    }
}
