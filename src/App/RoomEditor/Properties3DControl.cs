using System.Windows.Forms;
using Priteza.Framework.Document.Thumbnails;

namespace App.RoomEditor
{
    /// <summary>Edits the 3D view properties pictures are rendered with (effects, shadows, reflection, clipping).</summary>
    public class Properties3DControl : UserControl, IView3DPropertiesControl
    {
        private readonly CheckBox m_checkEffects = new CheckBox { Name = "m_checkEffects", Text = "Visualization effects", AutoSize = true };
        private readonly CheckBox m_checkShadows = new CheckBox { Name = "m_checkShadows", Text = "Shadows", AutoSize = true };
        private readonly CheckBox m_checkReflection = new CheckBox { Name = "m_checkReflection", Text = "Reflection", AutoSize = true };
        private readonly CheckBox m_checkRenderingStyle = new CheckBox { Name = "m_checkRenderingStyle", Text = "Rendering style", AutoSize = true };
        private readonly NumericUpDown m_numericShadowDensity = new NumericUpDown { Name = "m_numericShadowDensity", Maximum = 100 };
        private readonly CheckBox m_checkAutoClipping = new CheckBox { Name = "m_checkAutoClipping", Text = "Clip at the room's height", AutoSize = true };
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
            m_checkAutoClipping.CheckedChanged += (sender, e) => m_numericClipping.Enabled = !m_checkAutoClipping.Checked;
        }

        public View3DProperties Properties
        {
            get
            {
                return new View3DProperties(m_checkEffects.Checked, m_checkShadows.Checked, m_checkReflection.Checked, (int)m_numericShadowDensity.Value, m_checkRenderingStyle.Checked)
                {
                    AutoClippingDistance = m_checkAutoClipping.Checked,
                    ClippingDistance = m_checkAutoClipping.Checked ? double.NaN : (double)m_numericClipping.Value
                };
            }
            set
            {
                if (value == null)
                    return;
                m_checkEffects.Checked = value.EnabledVisualizationEffects;
                m_checkShadows.Checked = value.EnabledShadows;
                m_checkReflection.Checked = value.EnabledReflection;
                m_checkRenderingStyle.Checked = value.EnabledRenderingStyle;
                m_numericShadowDensity.Value = System.Math.Max(0, System.Math.Min(100, value.ShadowDensity));
                m_checkAutoClipping.Checked = value.AutoClippingDistance;
                m_numericClipping.Value = double.IsNaN(value.ClippingDistance) ? 0 : (decimal)System.Math.Max(0, System.Math.Min(100000, value.ClippingDistance));
            }
        }
    }
}
