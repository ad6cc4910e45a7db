/*
 * Lays out 3D view options in one top-down column: visualization effects, shadows, reflection,
 * rendering style, shadow density and clipping. The only behaviour wired up here is that the
 * clipping distance box is disabled while clipping at the room's height is checked.
 */
using System.Windows.Forms;
using Priteza.Framework.Document.Thumbnails;

namespace App.RoomEditor
{
    public class Properties3DControl : UserControl, IView3DPropertiesControl
    {
        private readonly CheckBox m_checkEffects = new CheckBox { Name = "m_checkEffects", Text = "Visualization effects", AutoSize = true };
        private readonly CheckBox m_checkShadows = new CheckBox { Name = "m_checkShadows", Text = "Shadows", AutoSize = true };
        private readonly CheckBox m_checkReflection = new CheckBox { Name = "m_checkReflection", Text = "Reflection", AutoSize = true };
        private readonly CheckBox m_checkRenderingStyle = new CheckBox { Name = "m_checkRenderingStyle", Text = "Rendering style", AutoSize = true };
        /// <summary>
        /// Shadow density runs from 0 to 100.
        /// </summary>
        private readonly NumericUpDown m_numericShadowDensity = new NumericUpDown { Name = "m_numericShadowDensity", Maximum = 100 };
        private readonly CheckBox m_checkAutoClipping = new CheckBox { Name = "m_checkAutoClipping", Text = "Clip at the room's height", AutoSize = true };
        /// <summary>
        /// Clipping distance runs from 0 to 100000 mm and the arrows step by 100.
        /// </summary>
        private readonly NumericUpDown m_numericClipping = new NumericUpDown { Name = "m_numericClipping", Maximum = 100000, Increment = 100 };

        public Properties3DControl()
        {
            Name = "Properties3DControl";
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            panel.Controls.AddRange(new Control[]
            {
                m_checkEffects, m_checkShadows, m_checkReflection, m_checkRenderingStyle, new Label { Text = "Shadow density", AutoSize = true },
                m_numericShadowDensity, m_checkAutoClipping, new Label { Text = "Clipping distance (mm)", AutoSize = true }, m_numericClipping
            });
            Controls.Add(panel);
            // Automatic clipping makes a manual distance meaningless, so the box is disabled while
            // the check box is ticked; both controls start unchecked and enabled, which already
            // agree before the first change.
            m_checkAutoClipping.CheckedChanged += (sender, e) => m_numericClipping.Enabled = !m_checkAutoClipping.Checked;
        }
    }
}
