/*
 * Temporarily strips region links from a construction's surfaces and puts them back later. Hide
 * and Restore pair up through a dictionary the caller holds: Hide saves each main region's
 * connection list into it and clears the region, and Restore adds the lists back and sets the
 * dictionary to null. DetachForCopy instead clears each face's room, plus its region's
 * connections, slaves and master, queuing a restore action for each into a list the caller runs
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect
{
    internal static class ConstructionConnections
    {
        public static void Hide(Construction construction, ref Dictionary<MainRegion, List<Region>> store)
        {
            if (store == null)
            {
                store = new Dictionary<MainRegion, List<Region>>();
            }
            foreach (Surface surface in construction.AllSurfaces)
            {
                MainRegion region = surface?.MainRegion;
                // Regions without connections are not stored. A region that is already stored
                // keeps the list saved the first time.
                if (region == null || region.Connections.Count == 0 || store.ContainsKey(region))
                {
                    continue;
                }
                store[region] = new List<Region>(region.Connections);
                region.Connections.Clear();
            }
        }

        public static void Restore(ref Dictionary<MainRegion, List<Region>> store)
        {
            if (store == null)
            {
                return;
            }
            foreach (KeyValuePair<MainRegion, List<Region>> pair in store)
            {
                foreach (Region connection in pair.Value)
                {
                    // Connections added after Hide stay in place, and the Contains check keeps
                    // restored ones from being duplicated.
                    if (!pair.Key.Connections.Contains(connection))
                    {
                        pair.Key.Connections.Add(connection);
                    }
                }
            }
            store = null;
        }

        public static void DetachForCopy(Construction construction, List<Action> restore)
        {
            foreach (ConstructionFace face in construction.AllFaces)
            {
                Room room = face.Room;
                face.Room = null;
                // Each closure captures its own face, room and region, so one queued action
                // restores exactly what its step cleared.
                restore.Add(() => face.Room = room);
                MainRegion region = face.Surface?.MainRegion;
                if (region == null)
                {
                    continue;
                }
                List<Region> connections = region.Connections.ToList();
                List<MainRegion> slaves = region.Slaves.ToList();
                MainRegion master = region.Master;
                region.Connections.Clear();
                region.Slaves.Clear();
                region.Master = null;
                restore.Add(() =>
                {
                    region.Connections.AddRange(connections);
                    region.Slaves.AddRange(slaves);
                    region.Master = master;
                });
            }
        }
    }
}
