/*
 * Places the eye, via InCorner, in the room corner farthest from the centre at EyeHeight, and
 * looks at the centre at height 1000.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromBestAngleViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "From best angle";

        public FromBestAngleViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            Point2D centre = GetCentre(faces);
            LookAt(room, InCorner(faces, GetFarthestCorner(faces, centre)), EyeHeight, centre, 1000);
        }
    }
}
