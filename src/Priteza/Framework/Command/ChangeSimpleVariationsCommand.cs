/*
 * Variation command with null VariedEquipments, so the base replaces the target's entire equipment
 * list with the chosen data's; it passes no connector.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Command
{
    public class ChangeSimpleVariationsCommand : ChangeVariationsCommand
    {
        public ChangeSimpleVariationsCommand(string name, RoomObject roomObject, IDMObjectData data) : base(name, roomObject, data, null)
        {
        }

        protected override IDMEquipmentTypes[] VariedEquipments
        {
            get { return null; }
        }
    }
}
