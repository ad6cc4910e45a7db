using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>Looks into the corner farthest from the middle, from the corner across the room.</summary>
    [Serializable]
    public class ToBestAngleViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "To best angle";

        public ToBestAngleViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            var corner = GetFarthestCorner(faces, GetCentre(faces));
            LookAt(room, InCorner(faces, GetFarthestCorner(faces, corner.Key)), EyeHeight, corner.Key, 1000);
        }
    }
}
