/*
 * One storey. It owns walls, rooms, apertures and roof dormers, plus floor and ceiling bounds
 * whose mounting heights set the elevation and the top. Adding a wall mounts it at the elevation,
 * adding a room first adds any missing walls, and every aperture change rebuilds all wall faces.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Level : AbstractChild
    {
        public Level(string name, double elevation, double height)
        {
            Name = name;
            Rooms = new ElementCollection<Room>();
            Walls = new ElementCollection<Wall>();
            Apertures = new ElementCollection<Aperture>();
            RoofDormers = new ElementCollection<RoofDormer>();
            Floor = new LevelBounds { Parent = this, MountingHeight = elevation };
            // Elevation is read back from the floor's mounting height, and the ceiling starts at
            // elevation plus height, so 3000 and 2700 put it at 5700.
            Ceil = new LevelCeil { Parent = this, MountingHeight = elevation + height };
            Height = height;
            Apertures.CollectionChanged += (sender, e) => UpdateWalls();
            // Changing the current room fires the document's CurRoom update.
            Rooms.CurrentChanged += (sender, e) => Document.Updator.CurRoom.Fire();
        }

        public string Name { get; set; }

        public double Height { get; set; }

        public double Elevation
        {
            get { return Floor.MountingHeight; }
        }

        public Building Building
        {
            get { return Parent as Building; }
        }

        public ElementCollection<Room> Rooms { get; private set; }

        public ElementCollection<Wall> Walls { get; private set; }

        public ElementCollection<Aperture> Apertures { get; private set; }

        public ElementCollection<RoofDormer> RoofDormers { get; private set; }

        public LevelBounds Floor { get; private set; }

        public LevelCeil Ceil { get; private set; }

        public Room CurrentRoom
        {
            get { return Rooms.Current; }
            set { Rooms.Current = value; }
        }

        public Aperture CurrentAperture
        {
            get { return Apertures.Current; }
            set { Apertures.Current = value; }
        }

        public Rectangle2D BoundingRectangle
        {
            get
            {
                Area all = new Area();
                foreach (Wall wall in Walls)
                {
                    // The bounds cover only wall footprints; rooms and apertures do not count.
                    all.Add(wall.GetShapeOnGround());
                }
                return all.GetBounds();
            }
        }

        public Wall AddWall(Wall wall)
        {
            wall.Parent = this;
            wall.MountingHeight = Elevation;
            Walls.Add(wall);
            return wall;
        }

        public Room AddRoom(string name, IList<Wall> walls)
        {
            foreach (Wall wall in walls)
            {
                // Walls already on this level are shared, not added again.
                if (!Walls.Contains(wall))
                {
                    AddWall(wall);
                }
            }
            Room room = new Room(name) { Parent = this };
            Rooms.Add(room);
            room.SetWalls(walls);
            // The first room added becomes current if no room is current.
            if (Rooms.Current == null)
            {
                Rooms.Current = room;
            }
            return room;
        }

        public void UpdateWalls()
        {
            foreach (Wall wall in Walls)
            {
                wall.UpdateFaces();
            }
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            foreach (Wall wall in Walls)
            {
                yield return wall;
            }
            foreach (Room room in Rooms)
            {
                yield return room;
            }
            foreach (Aperture aperture in Apertures)
            {
                yield return aperture;
            }
            // Children come in this order: walls, rooms, apertures, then floor and ceiling. Roof
            // dormers are not listed.
            yield return Floor;
            yield return Ceil;
        }
    }
}
