/*
 * Defines connection data between room objects: a Socket is a typed frame (an origin with three
 * axes) that belongs to an owner object, and a Pin carries only a kind.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class Socket
    {
        public RoomObject Owner { get; set; }

        public string Kind { get; set; }

        public Point3D Origin { get; set; }

        public Vector3D OrtX { get; set; }

        public Vector3D OrtY { get; set; }

        public Vector3D OrtZ { get; set; }
    }

    [Serializable]
    public class Pin
    {
        public string Kind { get; set; }
    }
}
