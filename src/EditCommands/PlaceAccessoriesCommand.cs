/*
 * Replaces the objects attached to a sanitary object with fresh deep copies of an accessory set's
 * items. Execute records as ChangedObjects the room objects whose connector parent is the sanitary
 * object. It then builds one copy per accessory in the set, hung on the same parent at the
 * accessory's own location, and swaps the two lists in the room. It returns an ActionCommand whose
 * two actions swap the lists in either direction.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Commands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class PlaceAccessoriesCommand : Command
    {
        private readonly AccessorySet m_set;
        private readonly RoomObject m_sanitaryObject;

        public PlaceAccessoriesCommand(AccessorySet set, RoomObject sanitaryObject) : base(CommandsStrings.APPLY_ACCESSORY_SET)
        {
            m_set = set;
            m_sanitaryObject = sanitaryObject;
            PlacedObjects = new List<RoomObject>();
            ChangedObjects = new List<RoomObject>();
        }

        public List<RoomObject> PlacedObjects { get; private set; }

        public List<RoomObject> ChangedObjects { get; private set; }

        protected override Command Execute()
        {
            Room room = m_sanitaryObject.Room;
            // With no room or no set, both lists stay as they were and no follow-up command is
            // returned.
            if (room == null || m_set == null)
            {
                return null;
            }
            ChangedObjects.Clear();
            // Only objects whose connector parent is the sanitary object itself are collected.
            ChangedObjects.AddRange(room.RoomObjects.Where(o => o.Connector != null && o.Connector.Parent == m_sanitaryObject));
            PlacedObjects.Clear();
            foreach (RoomObject accessory in m_set.Accessories)
            {
                var copy = (RoomObject)accessory.DeepClone();
                // Copies are made with DeepClone, so the set's own accessories are never placed in
                // the room.
                copy.Connector = new DefaultConnector(accessory.Location) { Parent = m_sanitaryObject };
                PlacedObjects.Add(copy);
            }
            // Snapshots are taken so the returned actions keep working on these exact objects,
            // even though the public lists are cleared and refilled by a later Execute.
            var placed = PlacedObjects.ToList();
            var changed = ChangedObjects.ToList();
            Swap(room, changed, placed);
            return new ActionCommand(Name, () => Swap(room, placed, changed), () => Swap(room, changed, placed));
        }

        private static void Swap(Room room, List<RoomObject> remove, List<RoomObject> add)
        {
            foreach (RoomObject roomObject in remove)
            {
                room.RoomObjects.Remove(roomObject);
            }
            foreach (RoomObject roomObject in add)
            {
                room.AddElement(roomObject);
            }
            // One structure invalidation covers all removals and additions.
            ChangeManager.Invalidate(room, ChangeAspect.Structure);
        }
    }
}
