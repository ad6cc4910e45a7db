using Priteza.Datamodel.Common;

namespace Priteza.Geom3D
{
    /// <summary>
    /// What a pick in the 3D view hit: the element whose object group was hit (Key: a wall, a room object, a movable
    /// part ...), the object drawn there (PickObject: the region of the surface, the room object, the part ...), the
    /// hit point in the level's coordinates and its distance from the eye.
    /// </summary>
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
