/*
 * Puts the current room's selected elements that are not yet grouped into a new group object, but
 * only when at least two such elements exist. The group's location is computed from its members,
 * and each member then gets a free connector parented to the group. Finally the group is added to
 * the room, made the current group, and the room's structure is invalidated.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class GroupRule : ClickCommand
    {
        public override string DisplayName()
        {
            return "Group";
        }

        protected override void Run()
        {
            Room room = Get.CurRoom;
            List<RoomElement> elements = room?.GetSelectedElements().Where(e => e.Group == null).ToList();
            if (elements == null || elements.Count < 2)
                return;
            var group = new GroupObject { Name = "Group" };
            foreach (RoomElement element in elements)
                group.Add(element);
            // the members hang on the group (where they stand now), so that they follow it when it moves or turns
            group.Connector = new DefaultConnector();
            // This must run before the member loop, because each member's new connector matrix is
            // its global matrix times the inverse of group.GlobalMatrix.
            group.SetupLocation(true);
            foreach (RoomElement element in elements)
            {
                // Multiplying the global matrix by the group's inverse gives the member's matrix
                // relative to the group, so parent times relative reproduces the current world
                // placement.
                element.Connector = ConnectorPlacer.CreateFreeConnector(element.GlobalMatrix * group.GlobalMatrix.Inverse);
                element.Connector.Parent = group;
            }
            room.AddElement(group);
            room.GroupObjects.Current = group;
            ChangeManager.Invalidate(this, room, ChangeAspect.Structure);
        }
    }
}
