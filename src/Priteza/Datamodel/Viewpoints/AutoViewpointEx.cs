/*
 * Base for automatic viewpoints that may be tied to one sanitary object type. When a subclass sets
 * ViewedObject, IsEnabled also requires a matching object in the room. A subclass's Calculate uses
 * ViewObject, SitOn or LookAcross, which place eye and target with the base viewpoint's helpers
 * and end in LookAt. GetFrame derives an object's facing from the room face nearest its centre.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public abstract class AutoViewpointEx : AutoViewpoint
    {
        protected AutoViewpointEx(string description) : base(description)
        {
        }

        /// <summary>
        /// Returns fresh instances on each call, 17 of them in this fixed order.
        /// </summary>
        public static List<AutoViewpointEx> GetOtherViewpoints()
        {
            return new List<AutoViewpointEx>
            {
                new FromBestAngleViewpoint(), new ToBestAngleViewpoint(), new ToLargestWallViewpoint(),
                new FromLeastWallViewpoint(), new FromDoorViewpoint(), new CatViewFromDoorViewpoint(),
                new ToDoorViewpoint(), new SideViewOfWashbasinArmatureViewpoint(), new WashbasinTopViewpoint(),
                new SittingOnToiletViewpoint(), new ToiletTopViewpoint(), new SideViewOfFlushViewpoint(),
                new SideViewOfBidetArmatureViewpoint(), new SittingInBathViewpoint(), new BathTopViewpoint(),
                new SideViewOfBathArmatureViewpoint(), new SideViewOfShowerArmatureViewpoint()
            };
        }

        protected virtual SanitarySubCategoryTypes? ViewedObject
        {
            get { return null; }
        }

        public override bool IsEnabled(Room room)
        {
            // Viewpoints with no ViewedObject need only the base condition.
            return base.IsEnabled(room) && (ViewedObject == null || FindObject(room) != null);
        }

        protected RoomObject FindObject(Room room)
        {
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                // Returns the first match in RoomObjects order; objects without a sanitary object
                // or type never match.
                if (ViewedObject != null && roomObject.SanitaryObject?.GetObjectType()?.SubCategory == ViewedObject)
                {
                    return roomObject;
                }
            }
            return null;
        }

        /// <summary>
        /// faces must not be empty, since faces[0] seeds the search; on ties the earlier face wins.
        /// </summary>
        protected static void GetFrame(List<Face> faces, RoomObject roomObject, out Point2D centre, out Vector2D front, out double depth, out double length)
        {
            Rectangle2D bounds = roomObject.GetShapeOnGround().GetBounds();
            centre = new Point2D(bounds.CenterX, bounds.CenterY);
            Face nearest = faces[0];
            foreach (Face f in faces)
            {
                if (centre.Distance(f.Nearest(centre)) < centre.Distance(nearest.Nearest(centre)))
                {
                    nearest = f;
                }
            }
            // depth is the bounds extent along front and length the extent across it. Example:
            // front (0,1) with bounds 700 wide and 500 high gives depth 500 and length 700.
            front = nearest.Inward;
            depth = Math.Abs(front.X) * bounds.Width + Math.Abs(front.Y) * bounds.Height;
            length = Math.Abs(front.Y) * bounds.Width + Math.Abs(front.X) * bounds.Height;
        }

        // Looks at the viewed object from aside: the target lies targetBack half-depths behind its middle at
        // targetHeight above the floor (NaN: its top); the eye stands distance away, turned angle degrees from the
        // object's front (to the other side, or nearer, where the room is too small), eyeHeight above the floor.
        protected void ViewObject(Room room, List<Face> faces, double angle, double distance, double eyeHeight, double targetBack, double targetHeight)
        {
            // Without a matching object the camera is left unchanged.
            RoomObject roomObject = FindObject(room);
            if (roomObject == null)
            {
                return;
            }
            GetFrame(faces, roomObject, out Point2D centre, out Vector2D front, out double depth, out double length);
            // targetBack 0 keeps the centre; 1 moves the target half the depth toward the nearest
            // face.
            Point2D target = centre - front * (targetBack * depth / 2);
            double targetZ = double.IsNaN(targetHeight)
                ? roomObject.GlobalMountingHeight + roomObject.Height
                : AboveFloor(room, targetHeight);
            // Fallback eye straight in front of the object, kept when no tried position fits.
            Point2D eye = centre + front * Math.Max(depth / 2 + 100, WallGap);
            // d shrinks by 0.8 on each try, e.g. 800, 640, 512, and stops below WallGap; a
            // distance under WallGap gets only one try.
            for (double d = distance; d >= Math.Min(distance, WallGap); d *= 0.8)
            {
                Point2D right = target + front.Rotate(-angle * Math.PI / 180) * d;
                Point2D left = target + front.Rotate(angle * Math.PI / 180) * d;
                // Right is tried before left at each distance; with angle 0 both are the same
                // point straight in front.
                if (Fits(faces, right))
                {
                    eye = right;
                    break;
                }
                if (Fits(faces, left))
                {
                    eye = left;
                    break;
                }
            }
            LookAt(new Point3D(eye, AboveFloor(room, eyeHeight)), new Point3D(target, targetZ));
        }

        protected void SitOn(Room room, List<Face> faces, double eyeHeight, bool alongLength)
        {
            RoomObject roomObject = FindObject(room);
            if (roomObject == null)
            {
                return;
            }
            GetFrame(faces, roomObject, out Point2D centre, out Vector2D front, out double depth, out double length);
            // Along the length, the gaze turns a quarter turn when the object is longer than deep,
            // then faces whichever way the room is deeper.
            Vector2D ahead = alongLength && length > depth ? front.Rotate(Math.PI / 2) : front;
            if (alongLength && Depth(faces, centre, ahead) < Depth(faces, centre, -ahead))
            {
                ahead = -ahead;
            }
            // Along the length, the eye sits WallGap inside the object's rear end, clamped at the
            // centre; otherwise it sits depth/6 behind the centre, toward the nearest face.
            Point2D eye = alongLength ? centre - ahead * Math.Max(length / 2 - WallGap, 0) : centre - front * (depth / 6);
            // Eye and target share eyeHeight, so the gaze is level and ends at the distance Depth
            // returns.
            LookAt(room, eye, eyeHeight, eye + ahead * Depth(faces, eye, ahead), eyeHeight);
        }

        protected void LookAcross(Room room, List<Face> faces, Vector2D direction)
        {
            Point2D centre = GetCentre(faces);
            // Walks from the centre against direction to the boundary, then moves WallGap back
            // into the room and looks along direction at height 1200.
            Point2D behind = centre - direction * Depth(faces, centre, -direction);
            Point2D eye = Into(faces, behind, direction, WallGap);
            LookAt(room, eye, EyeHeight, eye + direction * Depth(faces, eye, direction), 1200);
        }

        private static bool Fits(List<Face> faces, Point2D point)
        {
            // A candidate eye must be inside and keep at least 150 of clearance.
            return IsInside(faces, point) && Clearance(faces, point) >= 150;
        }
    }
}
