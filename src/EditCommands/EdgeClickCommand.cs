/*
 * Switches which surface each given edge overlaps. For every edge that has an overlap, it looks at
 * the surfaces of its start and end vertices for one other than the currently overlapped surface,
 * then points the overlap at that surface's main region.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class EdgeClickCommand : ClickCommand
    {
        private readonly List<Edge> m_edges;

        public EdgeClickCommand(List<Edge> edges)
        {
            m_edges = edges;
        }

        public override string DisplayName()
        {
            return "Change overlap type";
        }

        protected override void Run()
        {
            foreach (Edge edge in m_edges.Where(e => e.Overlap != null))
            {
                // Start-vertex surfaces are searched before end-vertex ones and the first mismatch
                // wins. An edge whose vertices touch only the current surface is skipped.
                Surface other = edge.Start.GetSurfaces().Concat(edge.End.GetSurfaces()).FirstOrDefault(s => s != edge.Overlap.Surface);
                if (other == null)
                    continue;
                Surface previous = edge.Overlap.Surface;
                edge.Overlap = other.MainRegion;
                // Both constructions are invalidated: the one losing the overlap and the one
                // gaining it.
                ChangeManager.Invalidate(this, previous.Construction, ChangeAspect.Construction);
                ChangeManager.Invalidate(this, other.Construction, ChangeAspect.Construction);
            }
        }
    }
}
