/*
 * Edits two of the current user's settings: whether the rendering style is enabled and the picture
 * quality. InitForm copies them into the controls. OkButton_Click writes them back and then
 * invalidates and redraws the document's graphics.
 */
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class RenderingStyleDialog : StandardDialog
    {
        private readonly CheckBox m_checkBoxStyle = new CheckBox { Name = "m_checkBoxStyle", Text = "Use the rendering style", AutoSize = true, Dock = DockStyle.Top };
        private readonly ComboBox m_comboBoxQuality = new ComboBox { Name = "m_comboBoxQuality", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public RenderingStyleDialog()
        {
            Text = "Rendering style";
            ClientSize = new System.Drawing.Size(360, 180);
            // The combo box holds ImageQuality names as strings; loading and saving convert
            // between the stored int and the name.
            m_comboBoxQuality.Items.AddRange(System.Enum.GetNames(typeof(ImageQuality)));
            // With top docking the control added last sits highest, so the visual order is check
            // box, label, then quality list.
            Controls.Add(m_comboBoxQuality);
            Controls.Add(new Label { Text = "Picture quality", Dock = DockStyle.Top });
            Controls.Add(m_checkBoxStyle);
        }

        protected override void InitForm()
        {
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            m_checkBoxStyle.Checked = user.IsRenderingStyleEnabled;
            // When the stored number is not a defined ImageQuality value, GetName returns null and
            // no item is selected.
            m_comboBoxQuality.SelectedItem = System.Enum.GetName(typeof(ImageQuality), user.ImageQuality);
        }

        protected override void OkButton_Click(object sender, System.EventArgs e)
        {
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            user.IsRenderingStyleEnabled = m_checkBoxStyle.Checked;
            // Quality is written only when an item is selected; the name is parsed back to the
            // enum and stored as its int value.
            if (m_comboBoxQuality.SelectedItem is string quality)
                user.ImageQuality = (int)System.Enum.Parse(typeof(ImageQuality), quality);
            // The rendering settings affect the whole picture, so the entire document's graphics
            // are invalidated.
            ChangeManager.Invalidate(Get.Document, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
            base.OkButton_Click(sender, e);
        }
    }
}
