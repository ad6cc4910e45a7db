/*
 * Models a room on a level: its walls, the inner outline they enclose, its floor and ceiling, its
 * wall faces, and the objects, murals and groups placed in it. SetWalls replaces the wall list and
 * calls UpdateGeometry. UpdateGeometry finds which way the wall loop turns and shifts each wall
 * line half its thickness toward the room. It then intersects neighbouring lines to get the
 * outline corners, hands each wall's room-side face to the room, and gives the floor and ceiling
 * that outline. Walls must be ordered so that each one follows the previous one around the loop.
 * The Current properties forward to each collection's current item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using DocumentModel = Priteza.Datamodel.Document.Document;
using Updator = Priteza.Datamodel.Document.Updator;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Room : AbstractChild
    {
        /// <summary>
        /// Walls exposes this list only as a read-only view, so only SetWalls changes it, and every
        /// change is followed by UpdateGeometry.
        /// </summary>
        private readonly List<Wall> walls = new List<Wall>();
        /// <summary>
        /// Inner corner points, one per wall: corner i is where the room-side line of wall i-1
        /// meets that of wall i.
        /// </summary>
        private readonly List<Point2D> outline = new List<Point2D>();
        private Region currentRegion;

        public Room(string name)
        {
            Name = name;
            // Floor and ceiling get this room as Parent, and their faces point back to it, before
            // any geometry exists; UpdateGeometry supplies their area and heights later.
            Floor = new RoomFloor { Parent = this };
            Ceil = new RoomCeil { Parent = this };
            Floor.Face.Room = this;
            Ceil.Face.Room = this;
            WallFaces = new ElementCollection<WallFace>();
            // These two collections are built with the room as owner, so each object or mural
            // inserted gets the room as Parent; WallFaces and GroupObjects get no owner.
            RoomObjects = new RoomObjectCollection(this);
            Murals = new MuralCollection(this);
            GroupObjects = new ElementCollection<GroupObject>();
            EdgeManager = new EdgeManager();
        }

        public string Name { get; set; }

        public Level Level
        {
            get { return Parent as Level; }
        }

        public DocumentModel Document
        {
            // Null when the parent is not a Level or the level has no building; otherwise it is
            // the building's document.
            get { return Level?.Building?.Document; }
        }

        public IList<Wall> Walls
        {
            // A read-only wrapper over the live list: it reflects later SetWalls calls, but
            // callers can't add or remove walls through it.
            get { return walls.AsReadOnly(); }
        }

        public RoomFloor Floor { get; private set; }

        public RoomCeil Ceil { get; private set; }

        public ElementCollection<WallFace> WallFaces { get; private set; }

        public List<ConstructionFace> Faces
        {
            get
            {
                // A new list on every read, holding the wall faces in wall order, then the floor
                // face, then the ceiling face; changing it leaves the room unchanged.
                List<ConstructionFace> faces = new List<ConstructionFace>(WallFaces);
                faces.Add(Floor.Face);
                faces.Add(Ceil.Face);
                return faces;
            }
        }

        /// <summary>
        /// This is an iterator, so nothing is gathered until enumeration starts. It yields the
        /// surfaces of the room's faces, then those of each mural, then those of each aperture half
        /// whose owner face on that side is one of this room's wall faces. An aperture in a wall
        /// shared with another room therefore gives here only the halves that face belongs to.
        /// </summary>
        public IEnumerable<Surface> AllSurfaces
        {
            get
            {
                List<Construction> constructions = new List<Construction>(Murals);
                if (Level != null)
                {
                    foreach (Aperture aperture in Level.Apertures)
                    {
                        if (aperture.FrontHalf != null && WallFaces.Contains(aperture.FindOwnerFace(true) as WallFace))
                        {
                            constructions.Add(aperture.FrontHalf);
                        }
                        if (aperture.BackHalf != null && WallFaces.Contains(aperture.FindOwnerFace(false) as WallFace))
                        {
                            constructions.Add(aperture.BackHalf);
                        }
                    }
                }
                foreach (ConstructionFace face in Faces)
                {
                    yield return face.Surface;
                }
                foreach (Construction construction in constructions)
                {
                    foreach (ConstructionFace face in construction.AllFaces)
                    {
                        yield return face.Surface;
                    }
                }
            }
        }

        public RoomObjectCollection RoomObjects { get; private set; }

        public MuralCollection Murals { get; private set; }

        public ElementCollection<GroupObject> GroupObjects { get; private set; }

        public EdgeManager EdgeManager { get; private set; }

        public Region CurrentRegion
        {
            get { return currentRegion; }
            set
            {
                // Setting the region already held returns before the event, so Updator.CurRegion
                // fires only when == finds the new value different.
                if (currentRegion == value)
                {
                    return;
                }
                currentRegion = value;
                Updator.CurRegion.Fire();
            }
        }

        public WallFace CurrentWallFace
        {
            get { return WallFaces.Current; }
            set { WallFaces.Current = value; }
        }

        public RoomObject CurrentRoomObject
        {
            get { return RoomObjects.Current; }
            set { RoomObjects.Current = value; }
        }

        public Mural CurrentMural
        {
            get { return Murals.Current; }
            set { Murals.Current = value; }
        }

        public Area GetShape()
        {
            return Floor.Area.Clone();
        }

        /// <summary>
        /// Sets the room as parent and files the element into the collection matching its type; any
        /// other RoomElement kind only gets the parent.
        /// </summary>
        public void AddElement(RoomElement element)
        {
            element.Parent = this;
            if (element is RoomObject roomObject)
            {
                RoomObjects.Add(roomObject);
            }
            else if (element is Mural mural)
            {
                Murals.Add(mural);
            }
            else if (element is GroupObject group)
            {
                GroupObjects.Add(group);
                // a placed or pasted group brings its members (they stay the group's children)
                foreach (RoomElement member in group.GetAllSubgroupsChildren().Where(m => !GetAllChildElements().Contains(m)))
                {
                    // The parent is saved first because AddElement overwrites it with the room;
                    // afterwards it is restored, or set to the group when it had none.
                    AbstractChild parent = member.Parent;
                    AddElement(member);
                    member.Parent = parent ?? group;
                }
            }
        }

        /// <summary>
        /// Selected items in a fixed order: objects, then murals, then groups.
        /// </summary>
        public List<RoomElement> GetSelectedElements()
        {
            List<RoomElement> result = new List<RoomElement>();
            result.AddRange(RoomObjects.Selected);
            result.AddRange(Murals.Selected);
            result.AddRange(GroupObjects.Selected);
            return result;
        }

        public List<RoomElement> GetAllChildElements()
        {
            // Group members placed through AddElement show up both here and inside their group.
            List<RoomElement> result = new List<RoomElement>();
            result.AddRange(RoomObjects);
            result.AddRange(Murals);
            result.AddRange(GroupObjects);
            return result;
        }

        public void SetWalls(IList<Wall> roomWalls)
        {
            walls.Clear();
            walls.AddRange(roomWalls);
            UpdateGeometry();
        }

        public void UpdateGeometry()
        {
            int n = walls.Count;
            outline.Clear();
            // Clearing happens before the count check, so with fewer than three walls the room has
            // no outline and no wall faces, while floor and ceiling keep their last area and
            // heights.
            WallFaces.Clear();
            if (n < 3)
            {
                return;
            }
            // Shoelace sum over the wall end points, giving twice the signed area. For example,
            // walls (0,0)→(4,0)→(4,3)→(0,3)→(0,0) give 0+12+12+0 = 24 > 0, a counter-clockwise
            // loop.
            double signedArea = 0;
            for (int i = 0; i < n; i++)
            {
                Point2D a = walls[i].StartPoint, b = walls[i].EndPoint;
                signedArea += a.X * b.Y - b.X * a.Y;
            }
            // Walls running counter-clockwise have the room on their left.
            bool roomOnLeft = signedArea > 0;
            Point2D[] lineStart = new Point2D[n];
            Vector2D[] lineDirection = new Vector2D[n];
            for (int i = 0; i < n; i++)
            {
                Wall wall = walls[i];
                Vector2D d = wall.Direction;
                // Wall direction turned 90° toward the room: (-y, x) when the room is on the left,
                // (y, -x) otherwise. For a 4000 × 3000 counter-clockwise box with 200 thick walls,
                // wall 0 has d = (1,0) and inward = (0,1), and its line starts at (0,100).
                Vector2D inward = roomOnLeft ? new Vector2D(-d.Y, d.X) : new Vector2D(d.Y, -d.X);
                lineStart[i] = wall.StartPoint + inward * (wall.Thickness / 2);
                lineDirection[i] = d;
            }
            for (int i = 0; i < n; i++)
            {
                // Wraps to n-1 when i is 0, so corner 0 joins the last wall to the first.
                int previous = (i + n - 1) % n;
                // In the box above, wall 3 runs (0,3000)→(0,0) and its line starts at (100,3000)
                // going (0,-1); it meets wall 0's line at corner (100,100).
                outline.Add(Intersect(lineStart[previous], lineDirection[previous], lineStart[i], lineDirection[i]));
            }
            for (int i = 0; i < n; i++)
            {
                Wall wall = walls[i];
                WallFace face = wall.GetFace(roomOnLeft);
                // Face i spans corners i and i+1, the two ends of wall i's room-side line.
                Point2D first = outline[i], second = outline[(i + 1) % n];
                // A face runs with the room on its right.
                face.GlobalStartPoint = roomOnLeft ? second : first;
                face.GlobalEndPoint = roomOnLeft ? first : second;
                face.Room = this;
                // UpdateFaces is called only after the face's global end points and room are set.
                wall.UpdateFaces();
                WallFaces.Add(face);
            }
            GeneralPath path = new GeneralPath();
            path.MoveTo(outline[0]);
            for (int i = 1; i < n; i++)
            {
                path.LineTo(outline[i]);
            }
            path.ClosePath();
            Area area = new Area(path);
            // The floor sits at the level's elevation, or 0 without a level. The ceiling is one
            // level height above the floor, or the first wall's height when there is no level.
            Floor.MountingHeight = Level != null ? Level.Elevation : 0;
            Ceil.MountingHeight = Floor.MountingHeight + (Level != null ? Level.Height : walls[0].Height);
            Floor.SetArea(area);
            Ceil.SetArea(area);
        }

        /// <summary>
        /// Intersects the line through p along u with the line through q along v using Cramer's
        /// rule, where t is the parameter on the first line. Lines that are nearly parallel (cross
        /// product under 1e-9), such as two collinear walls in a row, return q, the start of the
        /// second line.
        /// </summary>
        private static Point2D Intersect(Point2D p, Vector2D u, Point2D q, Vector2D v)
        {
            double denominator = u.X * v.Y - u.Y * v.X;
            if (Math.Abs(denominator) < 1e-9)
            {
                return q;
            }
            double t = ((q.X - p.X) * v.Y - (q.Y - p.Y) * v.X) / denominator;
            return p + u * t;
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            // Children are yielded as floor, ceiling, then objects, murals and groups.
            yield return Floor;
            yield return Ceil;
            foreach (RoomElement element in GetAllChildElements())
            {
                yield return element;
            }
        }
    }
}
