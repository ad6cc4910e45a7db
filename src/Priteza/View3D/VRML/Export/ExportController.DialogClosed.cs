using System.Windows.Forms;
using Priteza.View3D.VRML.Properties;

namespace Priteza.View3D.VRML.Export
{
	public partial class ExportController
	{
		private void OnShown()
		{
			Dialog.FormClosed += OnDialogClosed;
		}

		private void OnDialogClosed(object sender, FormClosedEventArgs e)
		{
			// Unhook first, because the dialog is one shared static instance and a handler left
			// attached would run again on every later close.
			Dialog.FormClosed -= OnDialogClosed;
			if (Dialog.DialogResult != DialogResult.OK || string.IsNullOrEmpty(ExportFileName))
				return;
			Settings.Default.FileFormat = Dialog.Format;
			Settings.Default.LastPathOfWRLFile = System.IO.Path.GetDirectoryName(ExportFileName);
			Export(ExportFileName, Dialog.Format);
		}
	}
}
