/*
 * Holds a layer name with a point array and an index array, keeping the caller's arrays as given
 * without copying.
 */
namespace Priteza.Geom3D
{
    public class Dxf3DObjects
    {
        public Dxf3DObjects(string layer, Point3DF[] points, int[] indexes)
        {
            Layer = layer;
            Points = points;
            Indexes = indexes;
        }

        public string Layer { get; private set; }

        public Point3DF[] Points { get; private set; }

        public int[] Indexes { get; private set; }
    }
}
