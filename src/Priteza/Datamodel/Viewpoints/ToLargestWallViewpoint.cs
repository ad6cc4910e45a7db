/*
 * Preset viewpoint built from the largest face: Into walks from its middle along its inward
 * direction, and LookAt gets that point, the middle and 1200.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class ToLargestWallViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "To largest wall";

        public ToLargestWallViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            Face wall = GetLargest(faces, 1);
            LookAt(room, Into(faces, wall.Middle, wall.Inward, double.MaxValue), EyeHeight, wall.Middle, 1200);
        }
    }
}
