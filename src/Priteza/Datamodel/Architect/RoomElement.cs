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
    /// <summary>
    /// An element placed in a room: a box of Width (local X) x Thickness (local Y) x Height (local Z) whose
    /// Connector places it on its support (a wall face, the floor, another element). Without a connector the
    /// element stands at Location in the level's coordinates.
    /// </summary>
    [Serializable]
    public class RoomElement : AbstractChild
    {
        /// <summary>Which point of the element's footprint the user's coordinates refer to.</summary>
        public enum UserLocationTypes
        {
            Bottom,
            BottomCenter,
            BottomRight,
            CenterBottom,
            TopLeft,
            TopRight
        }

        private AbstractConnector connector;
        private Point3D location;
        private double? customDefaultMountingHeight;

        public string Name { get; set; }

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }

        public virtual double Thickness { get; set; }

        /// <summary>Hidden by the user ("hide object"); Visible is the current display state.</summary>
        public bool Hidden { get; set; }

        /// <summary>The element is not hidden automatically when it stands between the camera and the room.</summary>
        public bool DisabledAutohide { get; set; }

        /// <summary>The group the element belongs to (null when ungrouped).</summary>
        public virtual GroupObject Group { get; set; }

        public UserLocationTypes UserLocationType { get; private set; }

        public virtual AbstractConnector Connector
        {
            get { return connector; }
            set { connector = value; }
        }

        /// <summary>The element's position in its connector's frame (in the level's coordinates without a connector).</summary>
        public Point3D Location
        {
            get { return Connector != null ? Connector.Location : location; }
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

        /// <summary>The height of the element's bottom above its support.</summary>
        public virtual double MountingHeight
        {
            get { return Location.Z; }
            set { Location = new Point3D(Location.X, Location.Y, value); }
        }

        /// <summary>The height of the element's bottom in the level's coordinates.</summary>
        public double GlobalMountingHeight
        {
            get
            {
                BoundingBox box = GetBoundingBox();
                return box == null || box.IsEmpty ? GlobalMatrix.Transform(Point3D.Zero).Z : box.MinZ;
            }
        }

        /// <summary>From the element's own coordinates to the level's.</summary>
        public virtual Matrix4D GlobalMatrix
        {
            get
            {
                AbstractConnector current = Connector;
                if (current == null)
                {
                    return Matrix4D.BuildTranslation(location.X, location.Y, location.Z);
                }
                Matrix4D local = current.Matrix;
                return current.Parent != null && current.Parent != this ? local * current.Parent.GlobalMatrix : local;
            }
        }

        /// <summary>A copy of the connector expressed in the level's coordinates (null without a connector).</summary>
        public AbstractConnector GlobalConnector
        {
            get { return Connector?.ToGlobal(); }
        }

        /// <summary>The room the element lies in (through its parents).</summary>
        public Room Room
        {
            get
            {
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

        /// <summary>The document the element belongs to (null once it was removed).</summary>
        public DocumentModel Document
        {
            get { return Room?.Document; }
        }

        public void SetUserLocationType(UserLocationTypes type)
        {
            UserLocationType = type;
        }

        /// <summary>The point of the footprint (x along the width, y along the thickness) the location type names.</summary>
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

        /// <summary>The mounting height a newly placed element of this kind gets.</summary>
        public virtual double GetDefaultMountingHeight()
        {
            return customDefaultMountingHeight ?? 0;
        }

        public void SetCustomDefaultMountingHeight(double height)
        {
            customDefaultMountingHeight = height;
        }

        /// <summary>How far an element mounted at <paramref name="height"/> must be raised to stand on the room's floor.</summary>
        public double GetOverFloorHeight(double height)
        {
            RoomElement floor = Room?.Floor;
            double floorHeight = floor != null && floor != this ? floor.MountingHeight : 0;
            return height < floorHeight ? floorHeight - height : 0;
        }

        /// <summary>The outermost group that contains the element (null when it is not grouped).</summary>
        public GroupObject GetRootParentGroup()
        {
            GroupObject group = Group;
            while (group != null && group.Group != null)
            {
                group = group.Group;
            }
            return group;
        }

        /// <summary>The element's box in the level's coordinates.</summary>
        public virtual BoundingBox GetBoundingBox()
        {
            return new BoundingBox(Width, Thickness, Height).Transform(GlobalMatrix);
        }

        /// <summary>The footprint of the element on the floor, in the level's coordinates.</summary>
        public virtual Area GetShapeOnGround()
        {
            Matrix4D matrix = GlobalMatrix;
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

        /// <summary>
        /// A detached copy made through serialization: the copy keeps the supports of its connectors, but not the
        /// room or group of the original.
        /// </summary>
        public virtual RoomElement DeepClone()
        {
            List<Action> restore = new List<Action>();
            AbstractChild parent = Parent;
            GroupObject group = Group;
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
                Parent = parent;
                Group = group;
                foreach (Action action in restore)
                {
                    action();
                }
            }
            clone.CopySupportsFrom(this);
            return clone;
        }

        /// <summary>Takes out (and remembers how to put back) the links to things outside the element.</summary>
        protected internal virtual void DetachSupports(List<Action> restore)
        {
            connector?.DetachSupport(restore);
        }

        /// <summary>Gives a fresh copy the supports of the original it was copied from.</summary>
        protected internal virtual void CopySupportsFrom(RoomElement original)
        {
            if (connector != null && original.connector != null)
            {
                connector.CopySupportFrom(original.connector);
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? GetType().Name : Name;
        }
    }
}
