/*
 * Base command that copies equipments from chosen IDM data onto the IDM object of a room object's
 * sanitary object. The copy is limited to the kinds VariedEquipments names, and null there means
 * every kind. Execute returns an ActionCommand that restores a snapshot of the old list, or null
 * when either IDM object is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Command
{
    public abstract class ChangeVariationsCommand : Command
    {
        protected ChangeVariationsCommand(string name, RoomObject roomObject, IDMObjectData data, AbstractConnector connector) : base(name)
        {
            RoomObject = roomObject;
            Data = data;
            Connector = connector;
        }

        protected RoomObject RoomObject { get; private set; }

        protected IDMObjectData Data { get; private set; }

        protected AbstractConnector Connector { get; private set; }

        protected abstract IDMEquipmentTypes[] VariedEquipments { get; }

        protected override Command Execute()
        {
            IDMObject target = RoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            if (target == null || Data?.IDMObject == null)
                return null;
            List<IDMEquipmentTypes> old = target.Equipments.ToList();
            IDMEquipmentTypes[] kinds = VariedEquipments;
            // Example: target [BakeOven, Microwave, Grill], kinds {BakeOven, Grill}, data [Grill].
            // Removal leaves [Microwave], then Grill is added, giving [Microwave, Grill].
            target.Equipments.RemoveAll(e => kinds == null || kinds.Contains(e));
            target.Equipments.AddRange(Data.IDMObject.Equipments.Where(e => (kinds == null || kinds.Contains(e)) && !target.Equipments.Contains(e)));
            ChangeManager.Invalidate(this, RoomObject, ChangeAspect.Geometry);
            return new ActionCommand(Name, () =>
            {
                // Clearing and re-adding restores the snapshot's order as well as its members.
                target.Equipments.Clear();
                target.Equipments.AddRange(old);
                ChangeManager.Invalidate(this, RoomObject, ChangeAspect.Geometry);
            });
        }
    }
}
