/*
 * Lists catalogue entries in a dialog and starts the placing tool that suits the chosen one.
 * SelectEntries filters the catalogue into a list of the kind the constructor takes. Place, Enter
 * or a double-click pass the selected entry to Choose, which sets the matching selector or
 * manager, switches the work mode for room objects and restarts the tool.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace App
{
    public class BasketBrowser : Form
    {
        private ListBox m_listBoxProducts;
        private Button m_buttonUse;
        private FlowLayoutPanel m_buttonsPanel;

        public BasketBrowser(string title, IEnumerable items)
        {
            InitializeComponent();
            // A null title falls back to "Browser".
            Text = title ?? "Browser";
            foreach (object item in items)
                m_listBoxProducts.Items.Add(item);
        }

        private void InitializeComponent()
        {
            m_listBoxProducts = new ListBox();
            m_buttonUse = new Button();
            m_buttonsPanel = new FlowLayoutPanel();
            m_buttonsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_listBoxProducts
            // 
            m_listBoxProducts.Dock = DockStyle.Fill;
            m_listBoxProducts.DisplayMember = "Name";
            m_listBoxProducts.Name = "m_listBoxProducts";
            m_listBoxProducts.DoubleClick += new EventHandler(m_buttonUse_Click);
            // 
            // m_buttonUse
            // 
            m_buttonUse.Name = "m_buttonUse";
            m_buttonUse.Text = "Place";
            m_buttonUse.Click += new EventHandler(m_buttonUse_Click);
            // 
            // m_buttonsPanel
            // 
            m_buttonsPanel.AutoSize = true;
            m_buttonsPanel.Controls.Add(m_buttonUse);
            m_buttonsPanel.Dock = DockStyle.Bottom;
            m_buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            m_buttonsPanel.Name = "m_buttonsPanel";
            // 
            // BasketBrowser
            // 
            AcceptButton = m_buttonUse;
            ClientSize = new Size(400, 300);
            Controls.Add(m_listBoxProducts);
            Controls.Add(m_buttonsPanel);
            Name = "BasketBrowser";
            StartPosition = FormStartPosition.CenterParent;
            m_buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public static IEnumerable SelectEntries(SanitaryDatabaseFilters filter)
        {
            // With no filter every entry is returned; otherwise only room objects whose sanitary
            // object is ISanitary and that match each criterion the filter sets, compared by name,
            // series name and brand. ToList returns a snapshot rather than a live query.
            return ProductCatalogue.Instance.Entries.Where(entry => filter == null || (entry as RoomObject)?.SanitaryObject is ISanitary sanitary
                && (filter.SelectedSanitaryObjects == null || filter.SelectedSanitaryObjects.Any(s => s.Name == sanitary.Name))
                && (filter.Series == null || filter.Series.Name == sanitary.Series?.Name)
                && (filter.Brand == null || filter.Brand == sanitary.Series?.Brand)).ToList();
        }

        public static void Choose(object entry)
        {
            ToolTypes tool;
            var group = entry as GroupObject;
            if (entry is RoomObject roomObject)
            {
                SanitaryDatabaseTypes type = roomObject.SanitaryObject?.DatabaseType ?? SanitaryDatabaseTypes.General;
                Get.SaniSelector.SetRoomObject(type, roomObject);
                // A general object sets the Sanitary mode; any other type leaves Sanitary for
                // SELECT_WORK_MODE and keeps any other current mode.
                Get.UIManager.SwitchWorkMode(type == SanitaryDatabaseTypes.General ? WorkModes.Sanitary
                    : Get.UIManager.WorkMode == WorkModes.Sanitary ? WorkModes.SELECT_WORK_MODE : Get.UIManager.WorkMode);
                tool = ToolTypes.PlaceSanitary;
            }
            else if (group != null && group.RoomObjects.Any(o => SanitaryObjectTypeManager.Instance.GetObjectSubcategory(o.SanitaryObject) == SanitarySubCategoryTypes.Shower))
            {
                Get.GroupObjectSelector.ShowerGroup = group;
                tool = ToolTypes.PlaceShowerPanel;
            }
            else if (group != null)
            {
                Get.GroupObjectSelector.Current = group;
                tool = ToolTypes.PlaceGroup;
            }
            else if (entry is AccessorySet set)
            {
                ObjectSetSelector.Instance.CurrentAccessorySet = set;
                tool = ToolTypes.PlaceAccessorySet;
            }
            else if (entry is Material material)
            {
                Get.MaterialsManager.CurrentTexture = material;
                tool = ToolTypes.TexturingRegion;
            }
            else
                return;
            // The tool starts again with the new entry even when it is current already.
            Get.UIManager.SetDefaultToolType();
            Get.UIManager.SetCurrentToolType(tool);
        }

        private void m_buttonUse_Click(object sender, EventArgs e)
        {
            // With nothing selected the dialog stays open.
            if (m_listBoxProducts.SelectedItem == null)
                return;
            Choose(m_listBoxProducts.SelectedItem);
            Close();
        }
    }
}
