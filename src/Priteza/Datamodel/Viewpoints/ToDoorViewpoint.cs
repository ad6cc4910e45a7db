/*
 * Preset viewpoint set up from the room's door: it is enabled only when FindDoor finds one, and
 * Calculate gives LookAt the door point and the point Into reaches from it along the inward
 * direction.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class ToDoorViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "To door";

        public ToDoorViewpoint() : base(DEFAULT_NAME)
        {
        }

        public override bool IsEnabled(Room room) => base.IsEnabled(room) && FindDoor(room, GetFaces(room), out _, out _);

        protected override void Calculate(Room room, List<Face> faces)
        {
            // The bool result is not checked here, so this relies on IsEnabled having been true
            // for the room.
            FindDoor(room, faces, out Point2D door, out Vector2D inward);
            LookAt(room, Into(faces, door, inward, double.MaxValue), EyeHeight, door, 1000);
        }
    }
}
