/*
 * Shows the open document's Sun and Sky objects in two property grids, with a button that opens
 * the shared environment import dialog. Any grid edit invalidates the document's graphics and runs
 * an update. The grids are re-bound whenever a main document opens. SetEnvironment replaces the
 * sky, re-binds the grids and redraws.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace App.RoomEditor
{
    public class SunSkyTabPage : UserControl
    {
        private readonly PropertyGrid m_gridSun = new PropertyGrid { Name = "m_gridSun", Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private readonly PropertyGrid m_gridSky = new PropertyGrid { Name = "m_gridSky", Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public SunSkyTabPage()
        {
            Name = "SunSkyTabPage";
            // Five rows are used: label, sun grid, label, sky grid, button. Controls are added in
            // row order so each lands in its own row, and the two grids share the free height
            // equally.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 5, ColumnCount = 1 };
            var button = new Button { Text = "Import environment...", Width = 200 };
            // The import dialog is the single cached instance from View3DResources.
            button.Click += (sender, e) => View3DResources.ImportEnvironmentDialog.ShowDialog(FindForm());
            layout.Controls.Add(new Label { Text = "Sun", AutoSize = true });
            layout.Controls.Add(m_gridSun);
            layout.Controls.Add(new Label { Text = "Sky", AutoSize = true });
            layout.Controls.Add(m_gridSky);
            layout.Controls.Add(button);
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Controls.Add(layout);
            m_gridSun.PropertyValueChanged += (sender, e) => Redraw();
            m_gridSky.PropertyValueChanged += (sender, e) => Redraw();
            // Re-binds the grids when another document opens; the direct call covers a document
            // already open at construction.
            Get.DocumentManager.OnOpenMainDocument += UpdatePage;
            UpdatePage();
        }

        private void UpdatePage()
        {
            // With no open document both grids are cleared.
            m_gridSun.SelectedObject = Get.Document?.Sun;
            m_gridSky.SelectedObject = Get.Document?.Sky;
        }

        private static void Redraw()
        {
            ChangeManager.Invalidate(Get.Document, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        public void SetEnvironment(Sky sky)
        {
            // A missing document or a null sky leaves everything unchanged.
            if (Get.Document == null || sky == null)
                return;
            Get.Document.Sky = sky;
            UpdatePage();
            Redraw();
        }
    }
}
