/*
 * Variation command whose null VariedEquipments makes the base replace the whole equipment list.
 * It also copies the given connector's RotationZ onto the room object's own connector when both
 * have exactly the same type and their angles differ. The returned undo reverts the equipments
 * first, then the rotation. The done callback runs after every Execute, even when nothing changed.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Command
{
    public class ChangeConnectorVariationsCommand : ChangeVariationsCommand
    {
        private readonly Action m_done;

        public ChangeConnectorVariationsCommand(string name, RoomObject roomObject, IDMObjectData data, AbstractConnector connector, Action done) : base(name, roomObject, data, connector)
        {
            m_done = done;
        }

        protected override IDMEquipmentTypes[] VariedEquipments
        {
            get { return null; }
        }

        protected override Command Execute()
        {
            Command undo = base.Execute();
            AbstractConnector own = RoomObject?.Connector;
            // GetType equality demands the exact runtime type; a subclass of the other connector's
            // type does not qualify.
            if (own != null && Connector != null && own.GetType() == Connector.GetType() && own.RotationZ != Connector.RotationZ)
            {
                double oldRotationZ = own.RotationZ;
                Command undoEquipments = undo;
                own.RotationZ = Connector.RotationZ;
                ChangeManager.Invalidate(this, RoomObject, ChangeAspect.Location);
                undo = new ActionCommand(Name, () =>
                {
                    undoEquipments?.Invoke(false);
                    own.RotationZ = oldRotationZ;
                    ChangeManager.Invalidate(this, RoomObject, ChangeAspect.Location);
                });
            }
            m_done?.Invoke();
            return undo;
        }
    }
}
