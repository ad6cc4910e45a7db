/*
 * Looks across the room along (0,1) via LookAcross, starting WallGap from the boundary behind the
 * centre.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FrontViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Front";

        public FrontViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            LookAcross(room, faces, new Vector2D(0, 1));
        }
    }
}
