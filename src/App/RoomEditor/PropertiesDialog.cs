using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace App.RoomEditor
{
    /// <summary>
    /// Shows the properties of an element in a property grid. The grid edits a copy; OK writes the changed values back
    /// and redraws what the element belongs to, Cancel leaves the element as it was.
    /// </summary>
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

        /// <summary>Edits <paramref name="target"/>; on OK <paramref name="changed"/> (the target when null) is redrawn. Returns whether OK was pressed.</summary>
        public bool Edit(object target, object changed)
        {
            if (target == null)
                return false;
            object copy = target.GetType().IsSerializable ? Copier.SerializationClone(target) : target;
            m_propertyGrid.SelectedObject = copy;
            bool ok = ShowDialog() == DialogResult.OK;
            m_propertyGrid.SelectedObject = null;
            if (!ok)
                return false;
            if (copy != target)
            {
                foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                        property.SetValue(target, property.GetValue(copy));
                }
            }
            ChangeManager.Invalidate(this, changed ?? target, ChangeAspect.Construction | ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
            return true;
        }

        public static bool Edit(string title, object target, object changed)
        {
            using (var dialog = new PropertiesDialog { Text = title })
                return dialog.Edit(target, changed);
        }
    }
}
