/*
 * Edits the watermark settings held in ModuleProperties.Instance and previews them live on a copy
 * of OriginalImage. InitForm loads the stored settings into the controls. After that, every change
 * to the check box, file, position, offsets, scale or transparency rebuilds the preview through
 * UpdatePreview. CreateWatermarker is the single place that turns control values into a
 * Watermarker. Both the preview and OkButton_Click use it, so the settings written back are the
 * ones that were previewed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.ImageFilter;
using Priteza.View3D;

namespace App.RoomEditor
{
    public class PictureWatermarkForm : StandardDialog
    {
        /// <summary>
        /// Zoom scales the preview to fit the pane while keeping the whole picture visible; the
        /// image shown here is a copy owned by this form and is disposed when replaced.
        /// </summary>
        private readonly PictureBox m_pictureBoxPreview = new PictureBox { Name = "m_pictureBoxPreview", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly CheckBox m_checkBoxAdd = new CheckBox { Name = "m_checkBoxAdd", Text = "Add watermark", AutoSize = true };
        private readonly TextBox m_textBoxFile = new TextBox { Name = "m_textBoxFile", Width = 180 };
        private readonly ComboBox m_comboBoxPosition = new ComboBox { Name = "m_comboBoxPosition", DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        /// <summary>
        /// Offsets go from 0 to 2000 pixels; InitForm clamps stored offsets to this Maximum because
        /// NumericUpDown throws when Value is set outside its range.
        /// </summary>
        private readonly NumericUpDown m_numericOffsetX = new NumericUpDown { Name = "m_numericOffsetX", Maximum = 2000 };
        private readonly NumericUpDown m_numericOffsetY = new NumericUpDown { Name = "m_numericOffsetY", Maximum = 2000 };
        /// <summary>
        /// Scale is a whole percent of the picture width from 1 to 100; it is stored as a ratio, so
        /// 25 here becomes 0.25.
        /// </summary>
        private readonly NumericUpDown m_numericScale = new NumericUpDown { Name = "m_numericScale", Minimum = 1, Maximum = 100 };
        private readonly NumericUpDown m_numericTransparency = new NumericUpDown { Name = "m_numericTransparency", Maximum = 100 };

        public PictureWatermarkForm()
        {
            Text = "Picture watermark";
            ClientSize = new Size(720, 480);
            FormBorderStyle = FormBorderStyle.Sizable;
            // The combo box holds the ContentAlignment values themselves rather than strings, so
            // SelectedItem can be set from the stored position and pattern-matched back in
            // CreateWatermarker.
            m_comboBoxPosition.Items.AddRange(Enum.GetValues(typeof(ContentAlignment)).Cast<object>().ToArray());
            var browse = new Button { Text = "Browse...", Width = 180 };
            browse.Click += OnBrowseClick;
            var options = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 200, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            options.Controls.AddRange(new Control[]
            {
                m_checkBoxAdd, new Label { Text = "Watermark picture", AutoSize = true }, m_textBoxFile, browse, new Label { Text = "Position", AutoSize = true },
                m_comboBoxPosition, new Label { Text = "Offset X / Y (pixels)", AutoSize = true }, m_numericOffsetX, m_numericOffsetY,
                new Label { Text = "Width (% of the picture)", AutoSize = true }, m_numericScale, new Label { Text = "Transparency (%)", AutoSize = true }, m_numericTransparency
            });
            Controls.Add(m_pictureBoxPreview);
            Controls.Add(options);
            // The fill-docked preview is brought to the front so it is docked after the
            // left-docked options panel and fills only the space that remains.
            m_pictureBoxPreview.BringToFront();
            // Only the NumericUpDown controls of the options panel are hooked in this loop; the
            // text box, combo box and check box get their own handlers below.
            foreach (NumericUpDown numeric in options.Controls.OfType<NumericUpDown>())
                numeric.ValueChanged += (sender, e) => UpdatePreview();
            m_textBoxFile.TextChanged += (sender, e) => UpdatePreview();
            m_comboBoxPosition.SelectedIndexChanged += (sender, e) => UpdatePreview();
            m_checkBoxAdd.CheckedChanged += (sender, e) => UpdatePreview();
        }

        public Image OriginalImage { get; set; }

        protected override void InitForm()
        {
            ModuleProperties properties = ModuleProperties.Instance;
            m_checkBoxAdd.Checked = properties.AddWatermark;
            m_textBoxFile.Text = properties.WatermarkFilename;
            m_comboBoxPosition.SelectedItem = properties.WatermarkPosition;
            // Only the upper bound is applied, so a stored offset of 3000 shows as 2000 instead of
            // throwing.
            m_numericOffsetX.Value = Math.Min(m_numericOffsetX.Maximum, properties.WatermarkOffsetX);
            m_numericOffsetY.Value = Math.Min(m_numericOffsetY.Maximum, properties.WatermarkOffsetY);
            // The stored scale is a ratio: 0.257 becomes 25.7 and rounds to 26, 0 becomes 1, and
            // 1.5 becomes 100.
            m_numericScale.Value = Math.Max(1, Math.Min(100, (int)Math.Round(properties.WatermarkScale * 100)));
            m_numericTransparency.Value = Math.Max(0, Math.Min(100, properties.WatermarkTransparency));
            // Setting a control to the value it already holds raises no change event, so this call
            // makes sure the preview is built even when nothing changed.
            UpdatePreview();
        }

        /// <summary>
        /// When no position is selected, SelectedItem is null and fails the pattern match, so
        /// BottomRight is used.
        /// </summary>
        private Watermarker CreateWatermarker()
        {
            return new Watermarker
            {
                WatermarkFilename = m_textBoxFile.Text,
                Position = m_comboBoxPosition.SelectedItem is ContentAlignment position ? position : ContentAlignment.BottomRight,
                OffsetX = (int)m_numericOffsetX.Value,
                OffsetY = (int)m_numericOffsetY.Value,
                ScaleRatio = (float)m_numericScale.Value / 100f,
                Transparency = (int)m_numericTransparency.Value
            };
        }

        /// <summary>
        /// Each preview starts from a fresh copy of OriginalImage so repeated changes never stack
        /// watermarks. With no OriginalImage the preview is cleared.
        /// </summary>
        private void UpdatePreview()
        {
            Image old = m_pictureBoxPreview.Image;
            Bitmap preview = OriginalImage == null ? null : new Bitmap(OriginalImage);
            if (preview != null && m_checkBoxAdd.Checked)
                CreateWatermarker().Apply(preview);
            m_pictureBoxPreview.Image = preview;
            // The old image is disposed only after the new one is assigned, so the PictureBox
            // never paints a disposed image.
            old?.Dispose();
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Pictures (*.png;*.jpg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_textBoxFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Stores the values read back from the same Watermarker used for the preview, so a scale
        /// of 40 is saved as 0.4; the base handler runs only after every property is written.
        /// </summary>
        protected override void OkButton_Click(object sender, EventArgs e)
        {
            ModuleProperties properties = ModuleProperties.Instance;
            Watermarker watermarker = CreateWatermarker();
            properties.AddWatermark = m_checkBoxAdd.Checked;
            properties.WatermarkFilename = watermarker.WatermarkFilename;
            properties.WatermarkPosition = watermarker.Position;
            properties.WatermarkOffsetX = watermarker.OffsetX;
            properties.WatermarkOffsetY = watermarker.OffsetY;
            properties.WatermarkScale = watermarker.ScaleRatio;
            properties.WatermarkTransparency = watermarker.Transparency;
            base.OkButton_Click(sender, e);
        }
    }
}
