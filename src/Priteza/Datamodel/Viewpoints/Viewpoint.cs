/*
 * Stores a camera setup that Assign copies from a Camera and Apply copies back onto one, plus a
 * record of which level elements were hidden. Name picks the shown label from three string
 * properties. SaveInvisibleObjects snapshots the hidden elements of a whole level, and
 * GetInvisibleObjects later filters that snapshot down to one room. Recreate is the hook
 * subclasses use to recompute the values before Apply.
 */
using System;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    // A stored camera position of the document: location, pan, tilt, angle of view and projection, with its names and
    // the elements that were hidden when it was taken. Lengths in millimetres; Pan and Tilt in radians and the angle of
    // view in degrees, as the Camera has them.
    [Serializable]
    public class Viewpoint
    {
        public const double DefaultAngleOfView = 60;

        /// <summary>
        /// SaveInvisibleObjects writes this snapshot; its entries are the element objects
        /// themselves, compared by reference when filtered.
        /// </summary>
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

        public string InnerName { get; set; }

        public string Description { get; set; }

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

        public double Pan { get; set; }

        public double Tilt { get; set; }

        public double Offset { get; set; }

        public double AngleOfView { get; set; }

        public Camera.ProjectionType Projection { get; set; }

        public string Name
        {
            get
            {
                // CustomName wins over Description, which wins over InnerName; empty strings count
                // as unset, so a CustomName of "" and a Description of "Bath" give "Bath".
                if (!string.IsNullOrEmpty(CustomName))
                {
                    return CustomName;
                }
                return string.IsNullOrEmpty(Description) ? InnerName : Description;
            }
        }

        /// <summary>
        /// Copies all six camera values, and a null camera is ignored; Assign is the exact reverse,
        /// so Assign followed by Apply reproduces the camera.
        /// </summary>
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

        /// <summary>
        /// Does nothing here, so a plain viewpoint keeps the values last assigned;
        /// ViewpointActivator calls it right before Apply.
        /// </summary>
        public virtual void Recreate(Room room)
        {
        }

        public void SaveInvisibleObjects(Level level)
        {
            // The old snapshot is dropped first, so a null level leaves it empty rather than
            // stale.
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

        public ArrayList GetInvisibleObjects(Room room)
        {
            ArrayList result = new ArrayList();
            foreach (object item in invisibleObjects)
            {
                // Walls are kept for any room; ceilings, room objects and murals are kept only
                // when they belong to this room or its level; a null room returns the whole
                // snapshot.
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
            // Items that are not RoomElements are never recorded; an element counts as invisible
            // when it is not Visible or is Hidden.
            RoomElement element = item as RoomElement;
            if (element != null && (!element.Visible || element.Hidden))
            {
                invisibleObjects.Add(item);
            }
        }

        /// <summary>
        /// This uses reference equality, so an equal but distinct object does not match.
        /// </summary>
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
