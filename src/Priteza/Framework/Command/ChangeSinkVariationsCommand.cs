/*
 * Variation command that varies every equipment, since null VariedEquipments makes the base
 * replace the whole list; unlike the simple variant, it hands a connector to the base.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Command
{
    public class ChangeSinkVariationsCommand : ChangeVariationsCommand
    {
        public ChangeSinkVariationsCommand(string name, RoomObject roomObject, IDMObjectData data, AbstractConnector connector) : base(name, roomObject, data, connector)
        {
        }

        protected override IDMEquipmentTypes[] VariedEquipments
        {
            get { return null; }
        }
    }
}
