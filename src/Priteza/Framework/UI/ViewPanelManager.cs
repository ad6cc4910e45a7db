/*
 * Keeps view panels by path, remembers the order in which paths were first registered, and tracks
 * which path is current. Changing the current path clears the flag on the old panel and sets it on
 * the new one. Controls that are not ViewPanel are stored and returned, but they never get the
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class ViewPanelManager
    {
        private readonly List<string> m_paths = new List<string>();
        private readonly Dictionary<string, Control> m_panels = new Dictionary<string, Control>();
        private string m_currentPath;

        public event EventHandler ViewPanelsChanged;

        public void RegisterViewPanel(string path, Control panel)
        {
            if (string.IsNullOrEmpty(path) || panel == null)
                return;
            // Registering a path again replaces its panel but keeps its original place in the
            // order; ViewPanelsChanged fires either way.
            if (!m_panels.ContainsKey(path))
                m_paths.Add(path);
            m_panels[path] = panel;
            ViewPanelsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetCurrentViewPanel(string path)
        {
            if (m_currentPath == path)
                return;
            // The old panel is looked up before the path changes. A null or unknown path yields no
            // panel, so no flag changes for it.
            ViewPanel previous = GetViewPanel(m_currentPath) as ViewPanel;
            m_currentPath = path;
            if (previous != null)
                previous.IsCurrent = false;
            ViewPanel current = GetViewPanel(path) as ViewPanel;
            if (current != null)
                current.IsCurrent = true;
        }

        public Control GetViewPanel(string path)
        {
            Control panel;
            return path != null && m_panels.TryGetValue(path, out panel) ? panel : null;
        }

        /// <summary>
        /// Lazily yields registered paths, in registration order, whose start matches prefix
        /// exactly and case-sensitively.
        /// </summary>
        public IEnumerable<string> GetPaths(string prefix)
        {
            foreach (string path in m_paths)
            {
                if (path.StartsWith(prefix, StringComparison.Ordinal))
                    yield return path;
            }
        }
    }
}
