using System;
using System.IO;
using System.Windows.Forms;
using Priteza.View3D.VRML.Properties;

namespace Priteza.View3D.VRML.Export
{
	public partial class ExportDialog
	{
		private void m_buttonBrowse_Click(object sender, EventArgs e)
		{
			using (var dialog = new SaveFileDialog())
			{
				dialog.Filter = "VRML97 files (*.wrl)|*.wrl";
				dialog.InitialDirectory = FolderFromFilePath;
				// Prefers the name in the text box, keeping only its file part; otherwise it
				// suggests the current selection.
				dialog.FileName = m_textBoxFilePath.Text.Length > 0 ? Path.GetFileName(m_textBoxFilePath.Text) : SelectedFile;
				if (dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
					return;
				m_textBoxFilePath.Text = dialog.FileName;
				SetSelectedFile(dialog.FileName);
				// Remembered so the next browse opens in the same folder.
				Settings.Default.LastPathOfWRLFile = Path.GetDirectoryName(dialog.FileName);
			}
		}
	}
}
