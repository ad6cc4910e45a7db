/*
 * Stands WallGap in from the middle of the face that GetLargest returns for argument -1, and looks
 * along that face's inward direction to the far side at 1200.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromLeastWallViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "From least wall";

        public FromLeastWallViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            Face wall = GetLargest(faces, -1);
            Point2D eye = Into(faces, wall.Middle, wall.Inward, WallGap);
            LookAt(room, eye, EyeHeight, eye + wall.Inward * Depth(faces, eye, wall.Inward), 1200);
        }
    }
}
