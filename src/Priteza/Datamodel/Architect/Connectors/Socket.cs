using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>A point of a room object where another object with a Pin of the same Kind can be plugged in.</summary>
    [Serializable]
    public class Socket
    {
        public Socket(RoomObject owner, string kind, Point3D origin)
        {
            Owner = owner;
            Kind = kind;
            Origin = origin;
            OrtX = Vector3D.OrtX;
            OrtY = Vector3D.OrtY;
            OrtZ = Vector3D.OrtZ;
        }

        public RoomObject Owner { get; set; }

        public string Kind { get; set; }

        /// <summary>The frame of the socket in its owner's coordinates.</summary>
        public Point3D Origin { get; set; }

        public Vector3D OrtX { get; set; }

        public Vector3D OrtY { get; set; }

        public Vector3D OrtZ { get; set; }
    }

    /// <summary>What a room object plugs into a Socket with.</summary>
    [Serializable]
    public class Pin
    {
        public Pin(string kind)
        {
            Kind = kind;
        }

        public string Kind { get; set; }
    }
}
