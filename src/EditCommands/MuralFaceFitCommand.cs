/*
 * Snaps the mural built on a construction face to the tile grid of its supporting surface. That
 * surface is the face its side-face connector is attached to, or else the room floor.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;

namespace EditCommands
{
    public class MuralFaceFitCommand : Command
    {
        private readonly ConstructionFace m_face;

        public MuralFaceFitCommand(ConstructionFace face) : base("Fit to tile grid")
        {
            m_face = face;
        }

        protected override Command Execute()
        {
            Mural mural = m_face?.Construction as Mural;
            Surface support = (mural?.Connector as SideFaceConnector)?.Face?.Surface ?? mural?.Room?.Floor.Face.Surface;
            TileGridFit.Fit(mural, support, false);
            return null;
        }
    }
}
