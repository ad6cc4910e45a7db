/*
 * Stands at the room centre at EyeHeight and looks level at the middle of the face that GetLargest
 * returns for argument 1.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class CenterViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Center";

        public CenterViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            Face wall = GetLargest(faces, 1);
            LookAt(room, GetCentre(faces), EyeHeight, wall.Middle, EyeHeight);
        }
    }
}
