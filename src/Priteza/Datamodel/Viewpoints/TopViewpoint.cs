/*
 * Preset straight-down view of the room from above its centre, raised high enough that the room's
 * bounds fit within the angle of view.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class TopViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Top";

        public TopViewpoint() : base(DEFAULT_NAME)
        {
            Turn(Down);
        }

        /// <summary>
        /// Nearly straight down; the small Y part keeps the direction from being exactly vertical.
        /// </summary>
        private static readonly Vector3D Down = new Vector3D(0, 1e-6, -1);

        public static double GetCameraHeight(Room room)
        {
            if (room == null)
            {
                return DefaultRoomHeight;
            }
            List<Face> faces = GetFaces(room);
            Rectangle2D bounds = GetBounds(faces);
            // This is the distance at which half the larger side fits half the angle: 6000 by 4000
            // mm with a DefaultAngleOfView of 60 gives 3000 / tan 30° ≈ 5196, so the height is at
            // least floor + 5296.
            double fit = Math.Max(bounds.Width, bounds.Height) / 2 / Math.Tan(DefaultAngleOfView / 2 * Math.PI / 180);
            return Math.Max(GetCeilingHeight(room), GetFloorHeight(room) + fit + 100);
        }

        protected override void Calculate(Room room, List<Face> faces)
        {
            Point2D centre = GetCentre(faces);
            Point3D eye = new Point3D(centre, GetCameraHeight(room));
            LookAt(eye, eye + Down * (eye.Z - GetFloorHeight(room)));
        }
    }
}
