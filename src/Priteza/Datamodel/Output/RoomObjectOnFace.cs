/*
 * Pairs a room object with an Area giving its shape on a face.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    [Serializable]
    public class RoomObjectOnFace
    {
        public RoomObject RoomObject { get; private set; }

        public Area ShapeOnFace { get; private set; }
    }
}
