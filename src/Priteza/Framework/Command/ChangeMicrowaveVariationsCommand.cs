/*
 * Variation command that swaps only the SteamOven and Microwave equipments for those in the chosen
 * data and keeps all others; the base class stores the connector.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Command
{
    public class ChangeMicrowaveVariationsCommand : ChangeVariationsCommand
    {
        public ChangeMicrowaveVariationsCommand(string name, RoomObject roomObject, IDMObjectData data, AbstractConnector connector) : base(name, roomObject, data, connector)
        {
        }

        protected override IDMEquipmentTypes[] VariedEquipments
        {
            get { return new[] { IDMEquipmentTypes.SteamOven, IDMEquipmentTypes.Microwave }; }
        }
    }
}
