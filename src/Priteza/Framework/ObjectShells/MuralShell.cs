/*
 * Presents a mural for display. It gives a name taken from the mural's Name or its type name, and
 * finds the room edges tied to the mural's surfaces for a given change aspect.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    public class MuralShell
    {
        private readonly Mural m_mural;

        public MuralShell(Mural mural)
        {
            m_mural = mural;
        }

        public string GetName()
        {
            if (!string.IsNullOrEmpty(m_mural.Name))
                return m_mural.Name;
            string type = m_mural.GetType().Name;
            // The type name is split before each capital, and letters after the first are
            // lower-cased, so "CornerShelf" becomes "Corner shelf".
            return type.Substring(0, 1) + string.Concat(type.Skip(1).Select(c => char.IsUpper(c) ? " " + char.ToLower(c) : c.ToString()));
        }

        public List<Edge> GetDependEdges(ChangeAspect aspect)
        {
            var result = new List<Edge>();
            Room room = m_mural.Room;
            if (room == null)
                return result;
            var own = new HashSet<Surface>(m_mural.AllSurfaces);
            foreach (Edge edge in room.EdgeManager.Edges)
            {
                // The surfaces met at both ends of the edge are merged without duplicates before
                // counting how many belong to the mural.
                List<Surface> surfaces = edge.Start.GetSurfaces().Concat(edge.End.GetSurfaces()).Distinct().ToList();
                int mine = surfaces.Count(own.Contains);
                if (mine == 0)
                    continue;
                // An edge whose surfaces all belong to the mural is inner. If 2 of 3 surfaces are
                // the mural's, the edge is outer and is included only with StructureOut.
                bool inner = mine == surfaces.Count;
                if ((inner && (aspect & ChangeAspect.StructureEx) != 0) || (!inner && (aspect & ChangeAspect.StructureOut) != 0))
                    result.Add(edge);
            }
            return result;
        }
    }
}
