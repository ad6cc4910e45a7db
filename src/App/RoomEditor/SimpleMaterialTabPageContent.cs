/*
 * Edits the colour, transparency and reflectivity of the material given by
 * AdvancedMaterialTabPageContent.CurrentMaterial. UpdatePage pulls that material into the controls
 * whenever the current region changes. User edits go through Change, which applies them and
 * reports them through MaterialChanged for the current region. m_updating stops UpdatePage from
 * writing its own values back through the track bars' handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Framework;

namespace App.RoomEditor
{
    public class SimpleMaterialTabPageContent : UserControl
    {
        private readonly Button m_buttonColor = new Button { Name = "m_buttonColor", Text = "Colour...", Width = 120 };
        private readonly TrackBar m_trackTransparency = new TrackBar { Name = "m_trackTransparency", Maximum = 100, TickFrequency = 10, Width = 200 };
        private readonly TrackBar m_trackReflectivity = new TrackBar { Name = "m_trackReflectivity", Maximum = 100, TickFrequency = 10, Width = 200 };
        /// <summary>
        /// True only while UpdatePage is filling the controls.
        /// </summary>
        private bool m_updating;

        public SimpleMaterialTabPageContent()
        {
            Name = "SimpleMaterialTabPageContent";
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            panel.Controls.AddRange(new Control[]
            {
                m_buttonColor, new Label { Text = "Transparency", AutoSize = true }, m_trackTransparency,
                new Label { Text = "Reflectivity", AutoSize = true }, m_trackReflectivity
            });
            Controls.Add(panel);
            m_buttonColor.Click += OnColorClick;
            // Track bar values 0 to 100 map to 0 to 1, so 35 sets a transparency of 0.35.
            m_trackTransparency.ValueChanged += (sender, e) => Change(m => m.Transparency = m_trackTransparency.Value / 100f);
            m_trackReflectivity.ValueChanged += (sender, e) => Change(m => m.Reflectivity = m_trackReflectivity.Value / 100f);
            // The page follows later region changes through this event, and the direct call fills
            // it for the material current at construction.
            Updator.CurRegion.Change += UpdatePage;
            UpdatePage();
        }

        private void UpdatePage()
        {
            Material material = AdvancedMaterialTabPageContent.CurrentMaterial;
            m_updating = true;
            // The whole control is disabled when there is no material to edit.
            Enabled = material != null;
            m_buttonColor.BackColor = material?.Color ?? SystemColors.Control;
            // Clamping to 0 to 1 before scaling keeps the track bar in range, so a stored 1.2
            // shows as 100; with no material the value is 0.
            m_trackTransparency.Value = (int)Math.Round(Math.Max(0, Math.Min(1, material?.Transparency ?? 0)) * 100);
            m_trackReflectivity.Value = (int)Math.Round(Math.Max(0, Math.Min(1, material?.Reflectivity ?? 0)) * 100);
            m_updating = false;
        }

        private void Change(Action<Material> change)
        {
            Material material = AdvancedMaterialTabPageContent.CurrentMaterial;
            if (m_updating || material == null)
                return;
            change(material);
            AdvancedMaterialTabPageContent.MaterialChanged(Get.CurRegion);
        }

        private void OnColorClick(object sender, EventArgs e)
        {
            Material material = AdvancedMaterialTabPageContent.CurrentMaterial;
            if (material == null)
                return;
            using (var dialog = new ColorDialog { Color = material.Color })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // The button colour is set directly because changing the material does not
                    // call UpdatePage.
                    Change(m => m.Color = dialog.Color);
                    m_buttonColor.BackColor = dialog.Color;
                }
            }
        }
    }
}
