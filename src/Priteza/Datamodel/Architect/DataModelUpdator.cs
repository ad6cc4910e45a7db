/*
 * Rebuilds the connection regions of surfaces. Each plane surface's old connections are cleared,
 * and then every plane surface of another construction that lies face to face on the same plane
 * adds its overlapping area as a connection. Surfaces are matched only within their room, and
 * surfaces with no room are matched only among themselves.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    public static class DataModelUpdator
    {
        private const double Tolerance = 1.0;

        public static void UpdateAllRoomConnections(Room room)
        {
            if (room == null)
            {
                return;
            }
            List<Surface> surfaces = new List<Surface>(room.AllSurfaces);
            foreach (Surface surface in surfaces)
            {
                UpdateConnections(surface, surfaces);
            }
        }

        public static void UpdateAllConnectionsInCollection(IEnumerable<Surface> surfaces)
        {
            List<Room> rooms = new List<Room>();
            List<Surface> roomless = new List<Surface>();
            foreach (Surface surface in surfaces)
            {
                // A surface's room comes from its face, falling back to its construction's room,
                // and each room is processed once.
                Room room = surface.Face?.Room ?? surface.Construction?.Room;
                if (room == null)
                {
                    roomless.Add(surface);
                }
                else if (!rooms.Contains(room))
                {
                    rooms.Add(room);
                }
            }
            foreach (Room room in rooms)
            {
                UpdateAllRoomConnections(room);
            }
            foreach (Surface surface in roomless)
            {
                UpdateConnections(surface, roomless);
            }
        }

        private static void UpdateConnections(Surface surface, IEnumerable<Surface> candidates)
        {
            MainRegion main = surface.MainRegion;
            // Connections are cleared before the type and emptiness checks, so non-plane or empty
            // surfaces end up with none.
            main.Connections.Clear();
            PlaneSurface planeSurface = surface as PlaneSurface;
            if (planeSurface == null || main.FullArea.IsEmpty())
            {
                return;
            }
            Plane plane = planeSurface.GlobalPlane;
            foreach (Surface candidate in candidates)
            {
                PlaneSurface other = candidate as PlaneSurface;
                if (other == null || other == surface || other.Construction == surface.Construction || other.MainRegion.FullArea.IsEmpty())
                {
                    continue;
                }
                Plane otherPlane = other.GlobalPlane;
                // The normals must be nearly opposite, with a dot product of at most −0.999 (about
                // 2.6° off), and the other origin must lie within Tolerance of this plane
                // according to Plane.DotPoint.
                if (plane.Normal * otherPlane.Normal > -0.999 || Math.Abs(Plane.DotPoint(plane, otherPlane.Origin)) > Tolerance)
                {
                    continue;
                }
                // Both planes are the same plane: the other surface's coordinates map onto this one's affinely.
                Point2D o = plane.Project(otherPlane.TransformTo3D(Point2D.Zero));
                Vector2D ex = plane.Project(otherPlane.TransformTo3D(new Point2D(1, 0))) - o;
                Vector2D ey = plane.Project(otherPlane.TransformTo3D(new Point2D(0, 1))) - o;
                // ex and ey are where the other plane's unit axes land in this plane, so the
                // transform carries its 2D area into this surface's coordinates.
                Area covered = new AffineTransform(ex.X, ex.Y, ey.X, ey.Y, o.X, o.Y).CreateTransformedArea(other.MainRegion.FullArea);
                covered.Intersect(main.FullArea);
                // Overlaps whose area does not exceed Tolerance are dropped, so surfaces meeting
                // only along an edge give no connection.
                if (!covered.IsEmpty() && covered.CalculateArea() > Tolerance)
                {
                    // The connection goes on this surface's main region; the matching one on the
                    // other surface is added when that surface takes its own turn in the loop.
                    main.Connections.Add(new ConnectionRegion { Area = covered, Surface = surface });
                }
            }
        }
    }
}
