/*
 * Shows any object in a PropertyGrid and either keeps or rolls back the edits. Edit snapshots each
 * public, readable, settable, non-indexed instance property before showing the dialog. On cancel
 * it restores the properties that differ, and in both cases it invalidates the construction and
 * graphics of the edited object and runs an update.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class PropertiesDialog : StandardDialog
    {
        protected readonly PropertyGrid m_propertyGrid;

        public PropertiesDialog()
        {
            m_propertyGrid = new PropertyGrid { Name = "m_propertyGrid", Dock = DockStyle.Fill, ToolbarVisible = false };
            Controls.Add(m_propertyGrid);
            m_propertyGrid.BringToFront();
            ClientSize = new Size(420, 520);
            FormBorderStyle = FormBorderStyle.Sizable;
        }

        /// <summary>
        /// Returns false without showing anything when target is null; changed names a different
        /// object to invalidate, and null means the target itself.
        /// </summary>
        public bool Edit(object target, object changed)
        {
            if (target == null)
                return false;
            // Only properties the grid could have changed and that can be set back are
            // snapshotted; indexers are excluded because GetValue would need index arguments.
            PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0).ToArray();
            object[] before = properties.Select(p => p.GetValue(target)).ToArray();
            m_propertyGrid.SelectedObject = target;
            bool ok = ShowDialog() == DialogResult.OK;
            // The grid is detached so the dialog, which may be reused, no longer holds the edited
            // object.
            m_propertyGrid.SelectedObject = null;
            // The loop runs only when the dialog was not confirmed, and it calls a setter only
            // where Equals shows the value changed.
            for (int index = 0; !ok && index < properties.Length; index++)
            {
                if (!Equals(properties[index].GetValue(target), before[index]))
                    properties[index].SetValue(target, before[index]);
            }
            // The invalidation also runs after a cancel, so views redraw with the restored values.
            ChangeManager.Invalidate(this, changed ?? target, ChangeAspect.Construction | ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
            return ok;
        }

        /// <summary>
        /// Creates a dialog for this one call and disposes it afterwards.
        /// </summary>
        public static bool Edit(string title, object target, object changed)
        {
            using (var dialog = new PropertiesDialog { Text = title })
                return dialog.Edit(target, changed);
        }
    }
}
