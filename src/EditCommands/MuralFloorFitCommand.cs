/*
 * Snaps a mural to the tile grid of its room's floor, using the current room when the mural has no
 * room.
 */
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace EditCommands
{
    public class MuralFloorFitCommand : Command
    {
        private readonly StandardMural m_mural;

        public MuralFloorFitCommand(StandardMural mural) : base("Fit to floor tile grid")
        {
            m_mural = mural;
        }

        protected override Command Execute()
        {
            TileGridFit.Fit(m_mural, (m_mural.Room ?? Get.CurRoom)?.Floor.Face.Surface, false);
            return null;
        }
    }
}
