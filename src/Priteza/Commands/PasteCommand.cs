using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace Priteza.Commands
{
    /// <summary>
    /// Command that pastes a copy of a group's children into the current room, placed at a given
    /// connector. The group is cloned and its placement moved to the connector. Each child is then
    /// carried by that same move, detached and added to the room as a free element, so the group
    /// itself is never added. Execute returns an action command that removes the pasted elements
    /// again.
    /// </summary>
    public class PasteCommand : Command
    {
        private readonly GroupObject m_group;
        private readonly AbstractConnector m_connector;
        private readonly bool m_select;

        public PasteCommand(string name, GroupObject group, AbstractConnector connector, bool select) : base(name)
        {
            m_group = group;
            m_connector = connector;
            m_select = select;
        }

        protected override Command Execute()
        {
            Room room = Get.CurRoom;
            if (room == null)
            {
                // Without a current room nothing is pasted, and null is returned.
                return null;
            }
            // A deep clone leaves the source group and its children unchanged.
            var copy = (GroupObject)m_group.DeepClone();
            Matrix4D oldInverse = copy.GlobalMatrix.Inverse;
            copy.Connector = m_connector.Copy();
            // This matrix undoes the clone's old placement and applies the connector's placement,
            // so the difference between the two placements can be applied to each child.
            Matrix4D move = oldInverse * copy.GlobalMatrix;
            var pasted = new List<RoomElement>();
            // ToList snapshots the children because the loop removes them from the group.
            foreach (RoomElement child in copy.Children.ToList())
            {
                // The global matrix is read while the child is still in the group, because
                // detaching it would change its global placement.
                Matrix4D global = child.GlobalMatrix * move;
                copy.Remove(child);
                child.Parent = null;
                // Each child gets a free connector at its moved global position, so it stays where
                // it would have been inside the moved group.
                child.Connector = ConnectorPlacer.CreateFreeConnector(global);
                room.AddElement(child);
                pasted.Add(child);
                ChangeManager.Invalidate(child, ChangeAspect.Structure);
            }
            if (m_select && pasted.OfType<RoomObject>().Any())
            {
                // When selection is requested, the last pasted room object becomes current.
                room.RoomObjects.Current = pasted.OfType<RoomObject>().Last();
            }
            ChangeManager.Invalidate(room, ChangeAspect.Structure);
            // The returned action removes each pasted element from the room list for its type.
            // Elements that are not room objects, murals or groups stay in the room.
            return new ActionCommand(Name, () =>
            {
                foreach (RoomElement element in pasted)
                {
                    if (element is RoomObject roomObject)
                        room.RoomObjects.Remove(roomObject);
                    else if (element is Priteza.Datamodel.Architect.Murals.Mural mural)
                        room.Murals.Remove(mural);
                    else if (element is GroupObject group)
                        room.GroupObjects.Remove(group);
                }
                ChangeManager.Invalidate(room, ChangeAspect.Structure);
            });
        }
    }
}
