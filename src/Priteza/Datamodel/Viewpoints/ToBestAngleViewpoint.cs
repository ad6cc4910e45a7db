/*
 * Preset viewpoint that looks across the room from one corner to another, both found from the
 * faces' centre.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class ToBestAngleViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "To best angle";

        public ToBestAngleViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            // This finds the corner farthest from the centre, then the corner farthest from that
            // one; LookAt gets InCorner of the second and the first corner itself.
            var corner = GetFarthestCorner(faces, GetCentre(faces));
            LookAt(room, InCorner(faces, GetFarthestCorner(faces, corner.Key)), EyeHeight, corner.Key, 1000);
        }
    }
}
