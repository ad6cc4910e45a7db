/*
 * Places an accessory set on the current room object through an undoable PlaceAccessoriesCommand.
 * With no current room object it returns null and changes nothing.
 */
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace EditCommands
{
    public class ApplyAccessorySetCommand : Command
    {
        private readonly AccessorySet m_set;

        public ApplyAccessorySetCommand(string name, AccessorySet set) : base(name)
        {
            m_set = set;
        }

        protected override Command Execute()
        {
            return Get.CurRoomObject == null ? null : new PlaceAccessoriesCommand(m_set, Get.CurRoomObject).InvokeWithUndo(false);
        }
    }
}
