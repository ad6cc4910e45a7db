/*
 * Keeps a stack-like history of hidden walls so they can be restored newest first.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.HiddenElements
{
    public class HiddenWallsManager
    {
        private readonly List<Wall> m_walls = new List<Wall>();

        public static HiddenWallsManager Instance { get; } = new HiddenWallsManager();

        public void AddHiddenWall(Wall wall)
        {
            // Removing then adding moves an already listed wall to the end; null is never stored.
            m_walls.Remove(wall);
            if (wall != null)
                m_walls.Add(wall);
        }

        public Wall TakeLastHiddenWall()
        {
            // Walls that were shown again elsewhere are pruned before taking or counting, so only
            // walls still hidden are considered.
            m_walls.RemoveAll(w => !w.Hidden);
            Wall last = m_walls.LastOrDefault();
            // A taken wall leaves the history; an empty history returns null.
            m_walls.Remove(last);
            return last;
        }

        public int HiddenWallsCount()
        {
            m_walls.RemoveAll(w => !w.Hidden);
            return m_walls.Count;
        }
    }
}
