using System;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// A stored camera position of the document: location, pan, tilt, angle of view and projection, with its
    /// names and the elements that were hidden when it was taken. Lengths in millimetres; Pan and Tilt in radians
    /// and the angle of view in degrees, as the Camera has them.
    /// </summary>
    [Serializable]
    public class Viewpoint
    {
        public const double DefaultAngleOfView = 60;

        private ArrayList invisibleObjects = new ArrayList();

        public Viewpoint() : this(string.Empty)
        {
        }

        public Viewpoint(string innerName)
        {
            InnerName = innerName;
            AngleOfView = DefaultAngleOfView;
            Projection = Camera.ProjectionType.Perspective;
        }

        /// <summary>The name the program knows the viewpoint by (CheckedViewpoints holds these).</summary>
        public string InnerName { get; set; }

        /// <summary>The (translated) name shown to the user.</summary>
        public string Description { get; set; }

        /// <summary>The name the user gave the viewpoint, if any.</summary>
        public string CustomName { get; set; }

        public bool IsChecked { get; set; }

        public bool Favorite { get; set; }

        public Point3D Location { get; set; }

        public double X
        {
            get { return Location.X; }
        }

        public double Y
        {
            get { return Location.Y; }
        }

        public double Z
        {
            get { return Location.Z; }
        }

        /// <summary>Rotation around the world Z axis (see Camera).</summary>
        public double Pan { get; set; }

        /// <summary>Rotation from the horizontal (see Camera).</summary>
        public double Tilt { get; set; }

        /// <summary>The distance to the point looked at.</summary>
        public double Offset { get; set; }

        public double AngleOfView { get; set; }

        public Camera.ProjectionType Projection { get; set; }

        /// <summary>The name to show: the custom name, else the description, else the inner name.</summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(CustomName))
                {
                    return CustomName;
                }
                return string.IsNullOrEmpty(Description) ? InnerName : Description;
            }
        }

        /// <summary>Puts the camera where this viewpoint stands.</summary>
        public virtual void Apply(Camera camera)
        {
            if (camera == null)
            {
                return;
            }
            camera.Location = Location;
            camera.Pan = Pan;
            camera.Tilt = Tilt;
            camera.AngleOfView = AngleOfView;
            camera.Offset = Offset;
            camera.Projection = Projection;
        }

        /// <summary>Takes the camera's position into this viewpoint.</summary>
        public virtual void Assign(Camera camera)
        {
            if (camera == null)
            {
                return;
            }
            Location = camera.Location;
            Pan = camera.Pan;
            Tilt = camera.Tilt;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
            Projection = camera.Projection;
        }

        /// <summary>Computes the position anew for the room. A stored viewpoint keeps its position.</summary>
        public virtual void Recreate(Room room)
        {
        }

        /// <summary>Remembers the elements of the level that are hidden now (ceilings, walls, objects, murals).</summary>
        public void SaveInvisibleObjects(Level level)
        {
            invisibleObjects = new ArrayList();
            if (level == null)
            {
                return;
            }
            AddIfInvisible(level.Ceil);
            foreach (object wall in level.Walls)
            {
                AddIfInvisible(wall);
            }
            foreach (Room room in level.Rooms)
            {
                AddIfInvisible(room.Ceil);
                foreach (object element in room.RoomObjects)
                {
                    AddIfInvisible(element);
                }
                foreach (object element in room.Murals)
                {
                    AddIfInvisible(element);
                }
            }
        }

        /// <summary>The remembered hidden elements that belong to the room or its level (a new list).</summary>
        public ArrayList GetInvisibleObjects(Room room)
        {
            ArrayList result = new ArrayList();
            foreach (object item in invisibleObjects)
            {
                if (room == null || item is Wall || ReferenceEquals(item, room.Ceil) || ReferenceEquals(item, room.Level?.Ceil)
                    || ContainsItem(room.RoomObjects, item) || ContainsItem(room.Murals, item))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        private void AddIfInvisible(object item)
        {
            RoomElement element = item as RoomElement;
            if (element != null && (!element.Visible || element.Hidden))
            {
                invisibleObjects.Add(item);
            }
        }

        private static bool ContainsItem(IEnumerable items, object item)
        {
            foreach (object element in items)
            {
                if (ReferenceEquals(element, item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
