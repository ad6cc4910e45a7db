/*
 * Supplies the shared geometry for computed camera positions. A room's wall faces become 2D
 * segments with inward normals. Helpers built on them find the room's centre, its corners with
 * their bisectors, free depth along a ray, distance to the nearest wall, and a door on a wall.
 * Subclasses turn these into a camera through LookAt. LookAt sets location, offset, perspective
 * projection, the default angle of view, and the pan and tilt of the viewing direction.
 * CreateDefaultViewpoints builds the standard set for a room, ticks four kinds and recreates each
 * one.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    // A viewpoint the program computes from the room: Recreate(room) stands the camera in the room (lengths in
    // millimetres, the document's unit) and IsEnabled(room) says whether the room has what it looks at. The room is
    // read as the segments of its wall faces; the subclasses only say where to stand and look.
    [Serializable]
    public abstract class AutoViewpoint : Viewpoint
    {
        // Eye height of a standing person above the floor (mm).
        public const double EyeHeight = 1600;

        // Distance the camera keeps from the walls (mm).
        protected const double WallGap = 300;

        // Height of a room whose ceiling height is unknown (mm).
        protected const double DefaultRoomHeight = 2500;

        protected AutoViewpoint(string description)
        {
            // The runtime type name, so each subclass gets its own class name.
            InnerName = GetType().Name;
            Description = description;
        }

        public virtual bool IsEnabled(Room room)
        {
            // Faces of length 1 or less are dropped first, so a room needs at least three longer
            // faces.
            return room != null && GetFaces(room).Count >= 3;
        }

        public override void Recreate(Room room)
        {
            // A room that is not enabled leaves the previous camera settings untouched.
            if (IsEnabled(room))
            {
                Calculate(room, GetFaces(room));
            }
        }

        /// <summary>
        /// Recreate calls this only for enabled rooms, passing the faces it has just computed.
        /// </summary>
        protected abstract void Calculate(Room room, List<Face> faces);

        public static List<Viewpoint> CreateDefaultViewpoints(Room room)
        {
            // Centre and top views come first, then the side and fixture views, then whatever
            // GetOtherViewpoints adds.
            List<Viewpoint> viewpoints = new List<Viewpoint> { new CenterViewpoint(), new TopViewpoint() };
            viewpoints.AddRange(new AutoViewpointEx[]
            {
                new FrontViewpoint(), new BackViewpoint(), new LeftViewpoint(), new RightViewpoint(),
                new SideViewOfWashBasin(), new SideViewOfBathViewpoint(), new SideViewOfShowerViewpoint(),
                new SideViewOfToiletViewpoint(), new SideViewOfBidetViewpoint()
            });
            viewpoints.AddRange(AutoViewpointEx.GetOtherViewpoints());
            foreach (Viewpoint viewpoint in viewpoints)
            {
                // Only instances of these four types start checked; all the others are unchecked.
                viewpoint.IsChecked = viewpoint is FromBestAngleViewpoint || viewpoint is ToBestAngleViewpoint
                    || viewpoint is FromDoorViewpoint || viewpoint is ToLargestWallViewpoint;
                viewpoint.Recreate(room);
            }
            return viewpoints;
        }

        /// <summary>
        /// A face as a 2D segment plus its unit normal into the room; being a struct, it is copied
        /// on every read from a list.
        /// </summary>
        protected struct Face
        {
            public Point2D Start;
            public Point2D End;
            public Vector2D Inward;

            public Point2D Middle
            {
                get { return new Point2D((Start.X + End.X) / 2, (Start.Y + End.Y) / 2); }
            }

            public double Length
            {
                get { return Start.Distance(End); }
            }

            public Point2D Nearest(Point2D p)
            {
                Vector2D along = End - Start;
                // Projects p onto the segment and clamps the parameter to 0..1. For example, Start
                // (0,0), End (1000,0) and p (1500,200) give t = 1500000 / 1000000 = 1.5, clamped
                // to 1, so the result is (1000,0). GetFaces drops faces of length 1 or less, so
                // along is never zero for its faces.
                double t = Math.Max(0, Math.Min(1, ((p - Start) * along) / (along * along)));
                return Start + along * t;
            }
        }

        protected static List<Face> GetFaces(Room room)
        {
            List<Face> faces = new List<Face>();
            foreach (var wallFace in room.WallFaces)
            {
                Point2D start = wallFace.GlobalStartPoint, end = wallFace.GlobalEndPoint;
                if (start.Distance(end) > 1)
                {
                    faces.Add(new Face { Start = start, End = end });
                }
            }
            for (int i = 0; i < faces.Count; i++)
            {
                Face face = faces[i];
                Vector2D normal = (face.End - face.Start).Normal().Normalize();
                // A point 10 off the middle along the normal is tested: if it lies inside, the
                // normal points inward; otherwise its opposite does.
                face.Inward = IsInside(faces, face.Middle + normal * 10) ? normal : -normal;
                // Written back because face is a copy of the list entry.
                faces[i] = face;
            }
            return faces;
        }

        /// <summary>
        /// Even-odd test counting crossings of a ray from p toward +X. The straddle test admits
        /// only edges that cross p.Y, so horizontal edges never reach the division.
        /// </summary>
        protected static bool IsInside(List<Face> faces, Point2D p)
        {
            bool inside = false;
            foreach (Face f in faces)
            {
                if ((f.Start.Y > p.Y) != (f.End.Y > p.Y)
                    && p.X < f.Start.X + (p.Y - f.Start.Y) * (f.End.X - f.Start.X) / (f.End.Y - f.Start.Y))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        protected static double Clearance(List<Face> faces, Point2D p)
        {
            // Smallest distance from p to any face; double.MaxValue when there are no faces.
            double result = double.MaxValue;
            foreach (Face f in faces)
            {
                result = Math.Min(result, p.Distance(f.Nearest(p)));
            }
            return result;
        }

        /// <summary>
        /// Distance along direction to the nearest face hit, in multiples of direction's length; t
        /// is the ray parameter and u the position on the face from 0 to 1. Hits with t ≤ 1, such
        /// as the face p lies on, are skipped, parallel faces are ignored, and no hit gives 0. For
        /// example, p (0,0), direction (1,0) and face (2000,-500)→(2000,500) give t = 2000 and u =
        /// 0.5.
        /// </summary>
        protected static double Depth(List<Face> faces, Point2D p, Vector2D direction)
        {
            double result = double.MaxValue;
            foreach (Face f in faces)
            {
                Vector2D edge = f.End - f.Start;
                double denominator = direction.X * edge.Y - direction.Y * edge.X;
                if (Math.Abs(denominator) < 1e-9)
                {
                    continue;
                }
                Vector2D toStart = f.Start - p;
                double t = (toStart.X * edge.Y - toStart.Y * edge.X) / denominator;
                double u = (toStart.X * direction.Y - toStart.Y * direction.X) / denominator;
                if (t > 1 && u >= 0 && u <= 1)
                {
                    result = Math.Min(result, t);
                }
            }
            return result == double.MaxValue ? 0 : result;
        }

        protected static Point2D Into(List<Face> faces, Point2D from, Vector2D inward, double distance)
        {
            double depth = Depth(faces, from, inward);
            // Steps distance inward but stops WallGap short of the opposite face, and never less
            // than the smaller of WallGap and half the depth. For example, depth 3000 and distance
            // 5000 give max(2700, 300) = 2700, while depth 400 gives max(100, 200) = 200. With no
            // hit, depth is 0 and the point stays at from.
            return from + inward * Math.Max(Math.Min(distance, depth - WallGap), Math.Min(WallGap, depth / 2));
        }

        protected static Rectangle2D GetBounds(List<Face> faces)
        {
            List<Point2D> points = new List<Point2D>();
            foreach (Face f in faces)
            {
                points.Add(f.Start);
                points.Add(f.End);
            }
            return Rectangle2D.FromPoints(points);
        }

        protected static Point2D GetCentre(List<Face> faces)
        {
            Rectangle2D bounds = GetBounds(faces);
            Point2D centre = new Point2D(bounds.CenterX, bounds.CenterY);
            // In an L-shaped room the box centre can fall outside; then the point is taken halfway
            // across the room from the middle of the longest face.
            if (IsInside(faces, centre))
            {
                return centre;
            }
            Face largest = GetLargest(faces, 1);
            return largest.Middle + largest.Inward * (Depth(faces, largest.Middle, largest.Inward) / 2);
        }

        // The longest face (sign 1) or the shortest one of at least half a metre (sign -1).
        protected static Face GetLargest(List<Face> faces, int sign)
        {
            // Starts from faces[0], so the list must not be empty. If no face is 500 or longer,
            // sign -1 still returns the longest face.
            Face result = faces[0];
            foreach (Face f in faces)
            {
                if (f.Length > result.Length)
                {
                    result = f;
                }
            }
            if (sign < 0)
            {
                foreach (Face f in faces)
                {
                    if (f.Length >= 500 && f.Length < result.Length)
                    {
                        result = f;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each distinct face end point, merged with any end point within 5, is paired with the
        /// normalized sum of the inward normals of every face touching it. For example, inward
        /// normals (0,1) and (1,0) give (1,1)/√2.
        /// </summary>
        protected static List<KeyValuePair<Point2D, Vector2D>> GetCorners(List<Face> faces)
        {
            List<KeyValuePair<Point2D, Vector2D>> corners = new List<KeyValuePair<Point2D, Vector2D>>();
            foreach (Face f in faces)
            {
                foreach (Point2D point in new[] { f.Start, f.End })
                {
                    if (corners.Exists(c => c.Key.Distance(point) < 5))
                    {
                        continue;
                    }
                    Vector2D bisector = new Vector2D(0, 0);
                    foreach (Face g in faces)
                    {
                        if (g.Start.Distance(point) < 5 || g.End.Distance(point) < 5)
                        {
                            bisector = bisector + g.Inward;
                        }
                    }
                    corners.Add(new KeyValuePair<Point2D, Vector2D>(point, bisector.Normalize()));
                }
            }
            return corners;
        }

        protected static Point2D InCorner(List<Face> faces, KeyValuePair<Point2D, Vector2D> corner)
        {
            // Going WallGap·√2 along the bisector of a right-angled corner lands WallGap from both
            // walls, e.g. (300,300) from a corner at the origin. If that point falls outside, Into
            // steps from the corner toward the centre instead.
            Point2D point = corner.Key + corner.Value * (WallGap * Math.Sqrt(2));
            return IsInside(faces, point) ? point : Into(faces, corner.Key, (GetCentre(faces) - corner.Key).Normalize(), WallGap);
        }

        protected static KeyValuePair<Point2D, Vector2D> GetFarthestCorner(List<Face> faces, Point2D from)
        {
            KeyValuePair<Point2D, Vector2D> result = default(KeyValuePair<Point2D, Vector2D>);
            double best = -1;
            foreach (KeyValuePair<Point2D, Vector2D> corner in GetCorners(faces))
            {
                double distance = corner.Key.Distance(from);
                // A corner must be more than 1 farther than the best so far to replace it, so
                // among near-equal corners the first listed wins.
                if (distance > best + 1)
                {
                    best = distance;
                    result = corner;
                }
            }
            return result;
        }

        protected static double GetFloorHeight(Room room)
        {
            RoomElement floor = room.Floor;
            return floor != null ? floor.MountingHeight : 0;
        }

        protected static double GetCeilingHeight(Room room)
        {
            double floor = GetFloorHeight(room);
            RoomElement ceil = room.Ceil;
            // A ceiling no more than 1000 above the floor counts as unknown. For example, floor 0
            // and ceiling 2600 give 2600, while ceiling 0 gives 2500.
            return ceil != null && ceil.MountingHeight > floor + 1000 ? ceil.MountingHeight : floor + DefaultRoomHeight;
        }

        // A height above the floor, kept 100 mm under the ceiling.
        protected static double AboveFloor(Room room, double height)
        {
            // For example, with floor 0 and ceiling 2500, an eye height of 1600 stays 1600 and a
            // target height of 3000 becomes 2400.
            return Math.Min(GetFloorHeight(room) + height, GetCeilingHeight(room) - 100);
        }

        /// <summary>
        /// Returns the first door aperture on the level whose bounding-box centre, seen in plan,
        /// lies within 400 of one of these faces. It outputs the nearest point on that face and the
        /// face's inward normal. Without a level or such a door it returns false, with door set to
        /// NaN.
        /// </summary>
        protected static bool FindDoor(Room room, List<Face> faces, out Point2D door, out Vector2D inward)
        {
            door = Point2D.NaN;
            inward = new Vector2D(0, 0);
            if (room.Level == null)
            {
                return false;
            }
            foreach (var aperture in room.Level.Apertures)
            {
                if (!(aperture is DoorAperture))
                {
                    continue;
                }
                Wall wall = aperture.Owner as Wall;
                // The box is taken in the owning wall's global frame, or with a new Matrix4D when
                // the owner is not a Wall.
                Point3D centre = aperture.CalculateBoundingBox(wall != null ? wall.GlobalMatrix : new Matrix4D()).CenterPoint;
                Point2D point = new Point2D(centre.X, centre.Y);
                foreach (Face f in faces)
                {
                    Point2D nearest = f.Nearest(point);
                    if (nearest.Distance(point) < 400)
                    {
                        door = nearest;
                        inward = f.Inward;
                        return true;
                    }
                }
            }
            return false;
        }

        protected void LookAt(Point3D eye, Point3D target)
        {
            Location = eye;
            // Offset is the eye-to-target distance, and the direction handed to Turn runs from eye
            // to target.
            Offset = eye.Distance(target);
            AngleOfView = DefaultAngleOfView;
            Projection = Camera.ProjectionType.Perspective;
            Turn(new Vector3D(eye, target));
        }

        protected void Turn(Vector3D direction)
        {
            // A scratch Camera converts the direction into pan and tilt; only those two values are
            // copied to this viewpoint.
            Camera camera = new Camera();
            camera.LookAt(direction);
            Pan = camera.Pan;
            Tilt = camera.Tilt;
        }

        protected void LookAt(Room room, Point2D eye, double eyeHeight, Point2D target, double targetHeight)
        {
            // Both heights go through AboveFloor, so each is measured from the floor and kept 100
            // under the ceiling.
            LookAt(new Point3D(eye, AboveFloor(room, eyeHeight)), new Point3D(target, AboveFloor(room, targetHeight)));
        }
    }
}
