/*
 * Frees room objects attached to a mural by giving each a free connector at its current placement.
 * It also reports the surfaces of the constructions joined to the mural.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework
{
    public static class FurnitureDetacher
    {
        public static void DetachFurnitureAndAccessories(Mural mural, bool includeAccessories, out List<Surface> joinedSurfaces)
        {
            // Filled before the room check, so callers get the joined surfaces even when the mural
            // has no room.
            joinedSurfaces = mural.GetSlaveConstructions().SelectMany(c => c.AllSurfaces).ToList();
            Room room = mural.Room;
            if (room == null)
            {
                return;
            }
            foreach (RoomObject roomObject in room.RoomObjects.ToList())
            {
                AbstractConnector connector = roomObject.Connector;
                // Only objects connected to this mural are moved; when includeAccessories is
                // false, only those on a TopFaceConnector are detached.
                if (connector == null || connector.Parent != mural || (!includeAccessories && !(connector is TopFaceConnector)))
                {
                    continue;
                }
                // The free connector is built from the object's global matrix, so the object keeps
                // its world position.
                roomObject.Connector = ConnectorPlacer.CreateFreeConnector(roomObject.GlobalMatrix);
                // This only marks the change; the caller must call ChangeManager.PerformUpdate for
                // the views to refresh.
                ChangeManager.Invalidate(roomObject, ChangeAspect.Location);
            }
        }
    }
}
