using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.HiddenElements
{
    /// <summary>The walls the user hid in the 3D view ("hide wall"), in the order they were hidden.</summary>
    public class HiddenWallsManager
    {
        private readonly List<Wall> m_walls = new List<Wall>();

        public static HiddenWallsManager Instance { get; } = new HiddenWallsManager();

        public void AddHiddenWall(Wall wall)
        {
            m_walls.Remove(wall);
            if (wall != null)
                m_walls.Add(wall);
        }

        /// <summary>The wall hidden last that is still hidden (taken off the list), or null.</summary>
        public Wall TakeLastHiddenWall()
        {
            m_walls.RemoveAll(w => !w.Hidden);
            Wall last = m_walls.LastOrDefault();
            m_walls.Remove(last);
            return last;
        }

        /// <summary>How many of the walls the user hid are still hidden.</summary>
        public int HiddenWallsCount()
        {
            m_walls.RemoveAll(w => !w.Hidden);
            return m_walls.Count;
        }
    }
}
