using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Keeps the view panels the modules register, by path ("MAINVIEW/3DVIEW", "FUNCPANEL/VIEW/VIEW" ...),
    /// in the order of registration; the main window shows them.
    /// </summary>
    public class ViewPanelManager
    {
        private readonly List<string> m_paths = new List<string>();
        private readonly Dictionary<string, Control> m_panels = new Dictionary<string, Control>();
        private string m_currentPath;

        /// <summary>Raised after a panel has been registered; the sender is the manager.</summary>
        public event EventHandler ViewPanelsChanged;

        /// <summary>The registered paths in the order of registration.</summary>
        public IList<string> Paths
        {
            get { return m_paths.AsReadOnly(); }
        }

        /// <summary>Registers the panel under the path (a later registration replaces it); a null panel is not kept.</summary>
        public void RegisterViewPanel(string path, Control panel)
        {
            if (string.IsNullOrEmpty(path) || panel == null)
                return;
            if (!m_panels.ContainsKey(path))
                m_paths.Add(path);
            m_panels[path] = panel;
            ViewPanelsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The path of the panel shown as the current view, or null.</summary>
        public string CurrentPath
        {
            get { return m_currentPath; }
        }

        /// <summary>Makes the panel under the path the current view: a <see cref="ViewPanel"/> is told it is current, the previous one that it is not.</summary>
        public void SetCurrentViewPanel(string path)
        {
            if (m_currentPath == path)
                return;
            ViewPanel previous = GetViewPanel(m_currentPath) as ViewPanel;
            m_currentPath = path;
            if (previous != null)
                previous.IsCurrent = false;
            ViewPanel current = GetViewPanel(path) as ViewPanel;
            if (current != null)
                current.IsCurrent = true;
        }

        /// <summary>The panel registered under the path, or null.</summary>
        public Control GetViewPanel(string path)
        {
            Control panel;
            return path != null && m_panels.TryGetValue(path, out panel) ? panel : null;
        }

        /// <summary>The paths that start with the prefix ("FUNCPANEL/"), in the order of registration.</summary>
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
