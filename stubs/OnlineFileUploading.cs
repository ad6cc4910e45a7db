// Stands in for the online upload service behind "void ShowOnlineFileUploadingDialog(Form, List<object>)": the
// server can't be had, so the files are received into the local folder the setting OnlineUploadFolder names
// (under the user's program folder by default) and the user is told where they went.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace App
{
    public partial class PritezaControlsModule
    {
        private static object ShowOnlineFileUploadingDialog(params object[] args)
        {
            string folder = Directory.CreateDirectory(Get.PritezaSettings.OnlineUploadFolder).FullName;
            var received = new List<string>();
            foreach (string file in args.Skip(1).SelectMany(a => a as IEnumerable<object> ?? new[] { a }).OfType<string>().Where(File.Exists))
            {
                string target = Path.Combine(folder, Path.GetFileName(file));
                File.Copy(file, target, true);
                received.Add(target);
            }
            PritezaMessageBox.Show(args[0] as Form, received.Count == 0 ? "No file to upload." : "Uploaded to " + folder + ":\n" + string.Join("\n", received.Select(Path.GetFileName)), PritezaMessageBoxTypes.Information);
            return received;
        }
    }
}
