using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using PritezaMath;

namespace Priteza.Wrapper3D
{
    // One mesh handed to an accepter: triangles (three Indexes each) over Points in the engine's right-up-forward axes
    // (x, z, y of the model), drawn with Material; a pick on it answers PickObject. A double-sided mesh holds its back
    // side as a second copy of its points and triangles.
    public class WrapperObject
    {
        public WrapperObject(Geometry3D geometry, Matrix4D matrix, Material material, object pickObject)
        {
            Points = new Float3[geometry.Coords.Count];
            for (int i = 0; i < Points.Length; i++)
            {
                Point3D p = matrix == null ? geometry.GetPoint(i) : matrix.Transform(geometry.GetPoint(i));
                Points[i] = new Float3((float)p.X, (float)p.Z, (float)p.Y);
            }
            Indexes = geometry.Indexes.ToArray();
            Material = material;
            PickObject = pickObject;
        }

        public Float3[] Points { get; private set; }

        public int[] Indexes { get; private set; }

        public int IndexesCount
        {
            get { return Indexes.Length; }
        }

        public bool IsEmpty
        {
            get { return Indexes.Length < 3; }
        }

        public bool IsGeometryDoubleSided { get; set; }

        public Material Material { get; private set; }

        public object PickObject { get; private set; }

        public Point3D GetPoint(int index)
        {
            Float3 p = Points[index];
            return new Point3D(p.X, p.Z, p.Y);
        }
    }
}
