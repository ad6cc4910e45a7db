using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework
{
    /// <summary>Frees the objects that stand on a mural before the mural is moved.</summary>
    public static class FurnitureDetacher
    {
        /// <summary>
        /// Gives the room objects standing on <paramref name="mural"/> a connector of their own at their place, so
        /// they stay where they are (the accessories standing on them stay on them; without
        /// <paramref name="includeAccessories"/> only furniture on the mural's top is freed).
        /// <paramref name="joinedSurfaces"/> gets the surfaces joined to the mural's, whose connections are to be
        /// brought up to date once the mural has moved.
        /// </summary>
        public static void DetachFurnitureAndAccessories(Mural mural, bool includeAccessories, out List<Surface> joinedSurfaces)
        {
            joinedSurfaces = mural.GetSlaveConstructions().SelectMany(c => c.AllSurfaces).ToList();
            Room room = mural.Room;
            if (room == null)
            {
                return;
            }
            foreach (RoomObject roomObject in room.RoomObjects.ToList())
            {
                AbstractConnector connector = roomObject.Connector;
                if (connector == null || connector.Parent != mural || (!includeAccessories && !(connector is TopFaceConnector)))
                {
                    continue;
                }
                roomObject.Connector = ConnectorPlacer.CreateFreeConnector(roomObject.GlobalMatrix);
                ChangeManager.Invalidate(roomObject, ChangeAspect.Location);
            }
        }
    }
}
