/*
 * ConnectorUtil holds helpers that search a room's objects for connection targets. One picks the
 * object under a drain connector, preferring showers and then the highest top. The other lists
 * sockets of a pin's kind that no room object's socket connector is already using.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Architect.Connectors
{
    public static class ConnectorUtil
    {
        public static TopFaceConnector GetShowerTopConnector(Room room, ShowerDrainGroup group, DefaultConnector connector)
        {
            if (room == null || connector == null)
            {
                return null;
            }
            // Members of the group are excluded so the drain never attaches to its own group.
            List<RoomElement> members = group != null ? group.GetAllSubgroupsChildren() : new List<RoomElement>();
            RoomObject best = null;
            int bestRank = -1;
            double bestTop = double.MinValue;
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                // Only objects whose ground shape contains the connector's XY position are
                // considered.
                if (members.Contains(roomObject) || !roomObject.GetShapeOnGround().Contains(connector.Location.ToPointXY()))
                {
                    continue;
                }
                double top = roomObject.GetBoundingBox().MaxZ;
                int rank = roomObject.SanitaryObject?.GetObjectType()?.SubCategory == SanitarySubCategoryTypes.Shower ? 1 : 0;
                // Showers always beat non-showers, and the higher top breaks ties. For example, a
                // shower tray with top 150 wins over a cabinet with top 900.
                if (rank > bestRank || rank == bestRank && top > bestTop)
                {
                    best = roomObject;
                    bestRank = rank;
                    bestTop = top;
                }
            }
            return best != null ? new TopFaceConnector(best) : null;
        }

        public static List<Socket> GetAvailableSockets(Room room, Pin pin)
        {
            List<Socket> result = new List<Socket>();
            if (room == null || pin == null)
            {
                return result;
            }
            // Collects every socket that is already taken by a room object's socket connector.
            List<Socket> used = room.RoomObjects.Select(o => (o.Connector as SocketConnector)?.Socket).Where(s => s != null).ToList();
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                // Keeps sockets whose kind matches the pin and that are not in the used list.
                result.AddRange(roomObject.Sockets.Where(s => s.Kind == pin.Kind && !used.Contains(s)));
            }
            return result;
        }
    }
}
