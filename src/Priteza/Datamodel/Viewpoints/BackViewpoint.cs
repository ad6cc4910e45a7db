/*
 * Looks across the room along direction (0,-1) via LookAcross, starting WallGap from the boundary
 * behind the centre.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class BackViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Back";

        public BackViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            LookAcross(room, faces, new Vector2D(0, -1));
        }
    }
}
