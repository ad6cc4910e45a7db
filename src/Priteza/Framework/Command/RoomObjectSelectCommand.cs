/*
 * Undoable selection of a room object within its own room, or within the current room when the
 * object has none.
 */
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.Command
{
    public class RoomObjectSelectCommand : Command
    {
        private readonly RoomObject m_roomObject;
        private readonly bool m_multiselection;

        public RoomObjectSelectCommand(RoomObject roomObject, bool multiselection) : base("Select room object")
        {
            m_roomObject = roomObject;
            m_multiselection = multiselection;
        }

        protected override Command Execute()
        {
            Room room = m_roomObject.Room ?? Get.CurRoom;
            // With no room, this returns null, which InvokeWithUndo turns into a no-op undo.
            return room == null ? null : Select(room.RoomObjects, m_roomObject, m_multiselection, room);
        }
    }
}
