/*
 * Saves the open document as a named template file under the data path's Templates folder.
 * CheckValidInputData rejects the input when no document is open, or when the name is blank or
 * contains a character not allowed in file names. OkButton_Click then serializes the document to
 * the name plus ".prz".
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class SaveToTemplatesDialog : StandardDialog
    {
        private readonly TextBox m_textBoxName = new TextBox { Name = "m_textBoxName", Dock = DockStyle.Top };

        public SaveToTemplatesDialog()
        {
            Text = "Save to templates";
            ClientSize = new System.Drawing.Size(360, 140);
            Controls.Add(m_textBoxName);
            Controls.Add(new Label { Text = "Template name", Dock = DockStyle.Top });
        }

        public static string TemplatesFolder
        {
            get { return Path.Combine(Get.PritezaSettings.PritezaDataPath, "Templates"); }
        }

        protected override string CheckValidInputData()
        {
            if (Get.Document == null)
                return "No project is open.";
            // A name such as "Kitchen" passes, while "a/b" or "   " gives the error message; null
            // means the input is valid.
            return string.IsNullOrWhiteSpace(m_textBoxName.Text) || m_textBoxName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ? "Enter a valid name." : null;
        }

        protected override void OkButton_Click(object sender, System.EventArgs e)
        {
            // CreateDirectory does nothing if the folder already exists, and File.Create
            // overwrites an existing template with the same name.
            Directory.CreateDirectory(TemplatesFolder);
            using (FileStream stream = File.Create(Path.Combine(TemplatesFolder, m_textBoxName.Text + ".prz")))
                new BinaryFormatter().Serialize(stream, Get.Document);
            base.OkButton_Click(sender, e);
        }
    }
}
