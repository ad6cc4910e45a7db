/*
 * The base for elements placed in a room, covering size, naming, grouping and placement. Placement
 * goes through an optional connector; without one, a stored location is used instead. GlobalMatrix
 * either translates by that location or combines the connector matrix with the connector parent's
 * global matrix. Bounding box, ground shape and mounting heights all derive from GlobalMatrix.
 * DeepClone detaches parent, group and supports, serializes a copy, then restores the original and
 * lets the copy take over the supports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using DocumentModel = Priteza.Datamodel.Document.Document;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class RoomElement : AbstractChild
    {
        public enum UserLocationTypes
        {
            Bottom,
            BottomCenter,
            BottomRight,
            CenterBottom,
            TopLeft,
            TopRight
        }

        /// <summary>
        /// Used directly by the support methods, while other code goes through the overridable
        /// Connector property.
        /// </summary>
        private AbstractConnector connector;
        /// <summary>
        /// Position used only while no connector is set; Location reads and writes whichever of the
        /// two applies.
        /// </summary>
        private Point3D location;
        /// <summary>
        /// Null means no custom default, and GetDefaultMountingHeight then returns 0.
        /// </summary>
        private double? customDefaultMountingHeight;

        public string Name { get; set; }

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }

        public virtual double Thickness { get; set; }

        public bool Hidden { get; set; }

        public bool DisabledAutohide { get; set; }

        public virtual GroupObject Group { get; set; }

        /// <summary>
        /// Changed only through SetUserLocationType.
        /// </summary>
        public UserLocationTypes UserLocationType { get; private set; }

        public virtual AbstractConnector Connector
        {
            get { return connector; }
            set { connector = value; }
        }

        public Point3D Location
        {
            get { return Connector != null ? Connector.Location : location; }
            // With a connector set, this moves the connector and leaves the stored location as it
            // was.
            set
            {
                AbstractConnector current = Connector;
                if (current != null)
                {
                    current.Location = value;
                }
                else
                {
                    location = value;
                }
            }
        }

        public virtual double MountingHeight
        {
            get { return Location.Z; }
            // Changes only Z and keeps X and Y.
            set { Location = new Point3D(Location.X, Location.Y, value); }
        }

        public double GlobalMountingHeight
        {
            get
            {
                BoundingBox box = GetBoundingBox();
                // Lowest Z of the world box, or the world Z of the origin when the box is null or
                // empty.
                return box == null || box.IsEmpty ? GlobalMatrix.Transform(Point3D.Zero).Z : box.MinZ;
            }
        }

        public virtual Matrix4D GlobalMatrix
        {
            get
            {
                AbstractConnector current = Connector;
                if (current == null)
                {
                    // Without a connector the matrix is a pure translation, with no rotation.
                    return Matrix4D.BuildTranslation(location.X, location.Y, location.Z);
                }
                Matrix4D local = current.Matrix;
                // The connector's matrix is applied first, then the parent's global matrix. A
                // parent that is this element itself is skipped, because otherwise GlobalMatrix
                // would call itself without end.
                return current.Parent != null && current.Parent != this ? local * current.Parent.GlobalMatrix : local;
            }
        }

        public AbstractConnector GlobalConnector
        {
            get { return Connector?.ToGlobal(); }
        }

        public Room Room
        {
            get
            {
                // Nearest Room among the ancestors; if there is none, the group's room, or null
                // when there is no group.
                for (AbstractChild item = Parent; item != null; item = item.Parent)
                {
                    if (item is Room room)
                    {
                        return room;
                    }
                }
                return Group?.Room;
            }
        }

        public DocumentModel Document
        {
            get { return Room?.Document; }
        }

        public void SetUserLocationType(UserLocationTypes type)
        {
            UserLocationType = type;
        }

        /// <summary>
        /// Corners and midpoints in the element's local plan frame, with width along X and
        /// thickness along Y. For example, width 800 and thickness 600 with CenterBottom give (400,
        /// 300). Bottom and any unmatched value give the origin.
        /// </summary>
        public virtual Point2D GetUserLocationPoint(UserLocationTypes type)
        {
            switch (type)
            {
                case UserLocationTypes.BottomCenter:
                    return new Point2D(Width / 2, 0);
                case UserLocationTypes.BottomRight:
                    return new Point2D(Width, 0);
                case UserLocationTypes.CenterBottom:
                    return new Point2D(Width / 2, Thickness / 2);
                case UserLocationTypes.TopLeft:
                    return new Point2D(0, Thickness);
                case UserLocationTypes.TopRight:
                    return new Point2D(Width, Thickness);
                default:
                    return Point2D.Zero;
            }
        }

        public virtual double GetDefaultMountingHeight()
        {
            return customDefaultMountingHeight ?? 0;
        }

        public void SetCustomDefaultMountingHeight(double height)
        {
            customDefaultMountingHeight = height;
        }

        /// <summary>
        /// How far a height lies below the room floor's mounting height, or 0 otherwise. For
        /// example, a floor at 50 and a height of 20 give 30. When there is no room or floor, or
        /// the floor is this element, the floor height counts as 0.
        /// </summary>
        public double GetOverFloorHeight(double height)
        {
            RoomElement floor = Room?.Floor;
            double floorHeight = floor != null && floor != this ? floor.MountingHeight : 0;
            return height < floorHeight ? floorHeight - height : 0;
        }

        public GroupObject GetRootParentGroup()
        {
            GroupObject group = Group;
            // Climbs to the outermost group; the result is null when the element has no group.
            while (group != null && group.Group != null)
            {
                group = group.Group;
            }
            return group;
        }

        public virtual BoundingBox GetBoundingBox()
        {
            // A local box of Width by Thickness by Height, transformed by GlobalMatrix.
            return new BoundingBox(Width, Thickness, Height).Transform(GlobalMatrix);
        }

        public virtual Area GetShapeOnGround()
        {
            Matrix4D matrix = GlobalMatrix;
            // The base rectangle's corners at Z = 0, in order, so the path is a closed
            // quadrilateral even when the element is rotated.
            Point2D[] corners =
            {
                matrix.Transform(new Point3D(0, 0, 0)).ToPointXY(),
                matrix.Transform(new Point3D(Width, 0, 0)).ToPointXY(),
                matrix.Transform(new Point3D(Width, Thickness, 0)).ToPointXY(),
                matrix.Transform(new Point3D(0, Thickness, 0)).ToPointXY()
            };
            GeneralPath path = new GeneralPath();
            path.MoveTo(corners[0]);
            foreach (Point2D corner in corners.Skip(1))
            {
                path.LineTo(corner);
            }
            path.ClosePath();
            return new Area(path);
        }

        public virtual RoomElement DeepClone()
        {
            List<Action> restore = new List<Action>();
            AbstractChild parent = Parent;
            GroupObject group = Group;
            // Parent and group are cleared so the serialization copy does not follow them into the
            // surrounding model.
            Parent = null;
            Group = null;
            RoomElement clone;
            try
            {
                DetachSupports(restore);
                clone = Copier.SerializationClone(this);
            }
            finally
            {
                // Restored even when cloning throws; the support undo steps run in the order they
                // were added.
                Parent = parent;
                Group = group;
                foreach (Action action in restore)
                {
                    action();
                }
            }
            // Runs after the restore, so the copy reads the original's supports in their restored
            // state.
            clone.CopySupportsFrom(this);
            return clone;
        }

        protected internal virtual void DetachSupports(List<Action> restore)
        {
            // Adds undo steps to restore; does nothing when there is no connector.
            connector?.DetachSupport(restore);
        }

        protected internal virtual void CopySupportsFrom(RoomElement original)
        {
            // Support is copied only when both elements have a connector.
            if (connector != null && original.connector != null)
            {
                connector.CopySupportFrom(original.connector);
            }
        }

        public override string ToString()
        {
            // Falls back to the type name when Name is null or empty.
            return string.IsNullOrEmpty(Name) ? GetType().Name : Name;
        }
    }
}
