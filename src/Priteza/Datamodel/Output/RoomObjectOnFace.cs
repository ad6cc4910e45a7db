using System;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    /// <summary>A room object as an elevation of a face shows it: its outline in the face's coordinates.</summary>
    [Serializable]
    public class RoomObjectOnFace
    {
        public RoomObjectOnFace(RoomObject roomObject, Area shapeOnFace)
        {
            RoomObject = roomObject;
            ShapeOnFace = shapeOnFace;
        }

        public RoomObject RoomObject { get; private set; }

        public Area ShapeOnFace { get; private set; }
    }
}
