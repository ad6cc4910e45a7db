/*
 * A room element that holds other room elements as a group. Add and Remove keep each child's Group
 * in step and set its Parent only when the child has no other parent, so a child resting on
 * another support keeps it. The box and ground shape come from the children when there are any.
 * Copying pairs DetachSupports, which clears outside parents and queues restore actions, with
 * CopySupportsFrom, which rebinds children by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [Serializable]
    public class GroupObject : RoomElement
    {
        public GroupObject()
        {
            Children = new List<RoomElement>();
        }

        public List<RoomElement> Children { get; private set; }

        /// <summary>
        /// RoomObjects and Murals build a new list, filtered by runtime type, on every call.
        /// </summary>
        public List<RoomObject> RoomObjects
        {
            get { return Children.OfType<RoomObject>().ToList(); }
        }

        public List<Mural> Murals
        {
            get { return Children.OfType<Mural>().ToList(); }
        }

        public override bool Visible
        {
            get { return base.Visible; }
            // The value reaches each direct child, and a child group passes it further down
            // through this same setter.
            set
            {
                base.Visible = value;
                foreach (RoomElement child in Children)
                {
                    child.Visible = value;
                }
            }
        }

        public void SetParent(Room room)
        {
            Parent = room;
        }

        public void Add(RoomElement child)
        {
            // Null and duplicate children are ignored.
            if (child == null || Children.Contains(child))
            {
                return;
            }
            Children.Add(child);
            child.Group = this;
            if (child.Parent == null)
            {
                child.Parent = this;
            }
        }

        public bool Remove(RoomElement child)
        {
            if (!Children.Remove(child))
            {
                return false;
            }
            child.Group = null;
            // A child parented to this group is handed to the group's own parent; any other parent
            // is left alone.
            if (child.Parent == this)
            {
                child.Parent = Parent;
            }
            return true;
        }

        public List<RoomElement> GetAllSubgroupsChildren()
        {
            List<RoomElement> result = new List<RoomElement>();
            foreach (RoomElement child in Children)
            {
                result.Add(child);
                // Depth first, so a subgroup comes right before its own children: A, G(B, C) gives
                // A, G, B, C.
                if (child is GroupObject subgroup)
                {
                    result.AddRange(subgroup.GetAllSubgroupsChildren());
                }
            }
            return result;
        }

        public BoundingBox CalculateBoundingBox()
        {
            BoundingBox box = new BoundingBox();
            foreach (RoomElement child in Children)
            {
                BoundingBox childBox = child.GetBoundingBox();
                // Children with a null or empty box are skipped so they cannot stretch the union.
                if (childBox != null && !childBox.IsEmpty)
                {
                    box.Add(childBox);
                }
            }
            return box;
        }

        public override BoundingBox GetBoundingBox()
        {
            // An empty group falls back to the base box, since the union of no children is empty.
            return Children.Count > 0 ? CalculateBoundingBox() : base.GetBoundingBox();
        }

        public override Area GetShapeOnGround()
        {
            if (Children.Count == 0)
            {
                return base.GetShapeOnGround();
            }
            Area result = new Area();
            foreach (RoomElement child in Children)
            {
                Area shape = child.GetShapeOnGround();
                if (shape != null)
                {
                    result.Add(shape);
                }
            }
            return result;
        }

        public void SetupLocation(bool fitSize)
        {
            BoundingBox box = CalculateBoundingBox();
            if (box.IsEmpty)
            {
                return;
            }
            if (fitSize)
            {
                // The box extents are copied across: X to Width, Y to Thickness and Z to Height.
                Width = box.SizeX;
                Thickness = box.SizeY;
                Height = box.SizeZ;
            }
            AbstractConnector connector = Connector;
            if (connector == null)
            {
                Location = box.Min;
                return;
            }
            Matrix4D frame = connector.BaseMatrix;
            if (connector.Parent != null)
            {
                frame = frame * connector.Parent.GlobalMatrix;
            }
            // With a connector, its base matrix, chained with the parent's global matrix when
            // there is a parent, maps local space to global. Its inverse turns the box minimum
            // into a location in the connector's frame.
            Location = frame.Inverse.Transform(box.Min);
        }

        // The direction (degrees from the level's X axis) the group's X axis gets on the connector.
        public double CalculateGlobalAngle(AbstractConnector connector)
        {
            if (connector == null)
            {
                return 0;
            }
            // Only the connector's X axis counts. A frame mapping OrtX to (0, 1, 0) gives atan2(1,
            // 0) = 90, and results range from −180 to 180.
            Vector3D ortX = connector.Matrix.Transform(Vector3D.OrtX);
            if (connector.Parent != null)
            {
                ortX = connector.Parent.GlobalMatrix.Transform(ortX);
            }
            return Math.Atan2(ortX.Y, ortX.X) * 180 / Math.PI;
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            return Children;
        }

        protected internal override void DetachSupports(List<Action> restore)
        {
            base.DetachSupports(restore);
            foreach (RoomElement child in Children)
            {
                AbstractChild parent = child.Parent;
                // Children parented to this group keep that link; any other parent is cleared and
                // a restore action is queued for it.
                if (parent != this)
                {
                    child.Parent = null;
                    restore.Add(() => child.Parent = parent);
                }
                child.DetachSupports(restore);
            }
        }

        protected internal override void CopySupportsFrom(RoomElement original)
        {
            base.CopySupportsFrom(original);
            GroupObject source = original as GroupObject;
            // Children are paired by index with the original's, up to the shorter list. A
            // non-group original skips the loop.
            for (int i = 0; source != null && i < Children.Count && i < source.Children.Count; i++)
            {
                if (Children[i].Parent == null)
                {
                    Children[i].Parent = this;
                }
                Children[i].CopySupportsFrom(source.Children[i]);
                // A child connector still pointing at the original group is repointed to this
                // copy.
                if (Children[i].Connector?.Parent == source)
                {
                    Children[i].Connector.Parent = this;
                }
            }
        }
    }
}
