/*
 * Dialog for choosing an environment picture and an intensity. Validation requires the file to
 * exist. On OK it builds an enabled Sky from the inputs and passes it to the SetEnvironment
 * operation.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class ImportEnvironmentDialog : StandardDialog
    {
        private readonly TextBox m_textBoxFile = new TextBox { Name = "m_textBoxFile", Dock = DockStyle.Fill };
        /// <summary>
        /// Intensity runs from 0 to 10 in steps of 0.1 and starts at 1.
        /// </summary>
        private readonly NumericUpDown m_numericIntensity = new NumericUpDown { Name = "m_numericIntensity", Dock = DockStyle.Top, DecimalPlaces = 2, Increment = 0.1m, Maximum = 10, Value = 1 };

        public ImportEnvironmentDialog()
        {
            Text = "Import environment";
            ClientSize = new System.Drawing.Size(420, 170);
            var browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 32 };
            browse.Click += OnBrowseClick;
            var row = new Panel { Dock = DockStyle.Top, Height = 24 };
            row.Controls.Add(m_textBoxFile);
            // The button is added after the Fill text box, so it keeps the right edge and the box
            // takes the rest of the row.
            row.Controls.Add(browse);
            Controls.Add(m_numericIntensity);
            Controls.Add(new Label { Text = "Intensity", Dock = DockStyle.Top });
            Controls.Add(row);
            // Later-added Top controls dock above earlier ones, so from top to bottom this reads
            // picture label, file row, intensity label, intensity box.
            Controls.Add(new Label { Text = "Environment picture", Dock = DockStyle.Top });
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Pictures (*.jpg;*.png;*.bmp;*.hdr)|*.jpg;*.jpeg;*.png;*.bmp;*.hdr" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_textBoxFile.Text = dialog.FileName;
            }
        }

        protected override string CheckValidInputData()
        {
            // Null when the file exists, otherwise the message shown for invalid input.
            return File.Exists(m_textBoxFile.Text) ? null : "Choose an existing picture file.";
        }

        protected override void OkButton_Click(object sender, EventArgs e)
        {
            Sky sky = new Sky { Enabled = true, TextureFileName = m_textBoxFile.Text, Intensity = (double)m_numericIntensity.Value };
            // This key has a Sky parameter in OperationArguments' table of undeclared parameters;
            // here the Sky is passed directly.
            Get.OperationManager.Execute("View3D.Controls::void SetEnvironment()", sky);
            // The base handler runs after the environment has been sent.
            base.OkButton_Click(sender, e);
        }
    }
}
