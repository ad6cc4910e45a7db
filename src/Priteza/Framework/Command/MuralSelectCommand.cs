/*
 * Undoable selection of a mural within its own room, or within the current room when the mural has
 * none.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.Command
{
    public class MuralSelectCommand : Command
    {
        private readonly Mural m_mural;
        private readonly bool m_multiselection;

        public MuralSelectCommand(Mural mural, bool multiselection) : base("Select mural")
        {
            m_mural = mural;
            m_multiselection = multiselection;
        }

        protected override Command Execute()
        {
            Room room = m_mural.Room ?? Get.CurRoom;
            // With no room, this returns null, which InvokeWithUndo turns into a no-op undo.
            return room == null ? null : Select(room.Murals, m_mural, m_multiselection, room);
        }
    }
}
