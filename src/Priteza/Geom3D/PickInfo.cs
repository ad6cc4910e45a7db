/*
 * Read-only result of a pick: the AbstractChild key, the object picked, the hit point and its
 * distance, all fixed at construction.
 */
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D
{
    public class PickInfo
    {
        public PickInfo(AbstractChild key, object pickObject, Point3D point, double distance)
        {
            Key = key;
            PickObject = pickObject;
            Point = point;
            Distance = distance;
        }

        public AbstractChild Key { get; private set; }

        public object PickObject { get; private set; }

        public Point3D Point { get; private set; }

        public double Distance { get; private set; }
    }
}
