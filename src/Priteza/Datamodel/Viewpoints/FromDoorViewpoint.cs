/*
 * Places the eye WallGap inside the door along its inward direction and looks across to the far
 * boundary at height 1200. IsEnabled requires a door; Calculate ignores FindDoor's result and
 * relies on that check.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromDoorViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "From door";

        public FromDoorViewpoint() : base(DEFAULT_NAME)
        {
        }

        public override bool IsEnabled(Room room) => base.IsEnabled(room) && FindDoor(room, GetFaces(room), out _, out _);

        protected override void Calculate(Room room, List<Face> faces)
        {
            FindDoor(room, faces, out Point2D door, out Vector2D inward);
            Point2D eye = Into(faces, door, inward, WallGap);
            LookAt(room, eye, EyeHeight, eye + inward * Depth(faces, eye, inward), 1200);
        }
    }
}
