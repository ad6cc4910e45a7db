using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;

namespace App
{
    /// <summary>
    /// The main program's own operations that the 3D module runs by key: naming and saving the project, showing
    /// its media, refreshing the main window, the basket browser and the online upload.
    /// </summary>
    public partial class PritezaControlsModule : AbstractModule
    {
        public const string ProjectFilter = "Priteza project (*.prz)|*.prz";

        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            Get.OperationManager.Register(new Operation("void PritezaControls::AskUserToNameUntitledProjectIfNeeded(Form)", AskUserToNameUntitledProjectIfNeeded, "Asks to save an untitled project"));
            Get.OperationManager.Register(new Operation("DialogResult PritezaControls::SaveProjectAs(Form form)", SaveProjectAs, "Saves the project under a new name"));
            Get.OperationManager.Register(new Operation("void PritezaControls::ShowCurrentProjectMedia(string, Form)", ShowCurrentProjectMedia, "Shows a picture or movie of the project"));
            Get.OperationManager.Register(new Operation("void RefreshMainForm(void)", RefreshMainForm, "Redraws the main window"));
            Get.OperationManager.Register(new Operation("void ShowBaksetBrowser(object)", ShowBasketBrowser, "Shows the products of a filter"));
            Get.OperationManager.Register(new Operation("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)", ShowBasketBrowser, "Shows the tiles of a filter"));
            Get.OperationManager.Register(new Operation("void ShowOnlineFileUploadingDialog(Form, List<object>)", ShowOnlineFileUploadingDialog, "Uploads files to the online service"));
        }

        private static object AskUserToNameUntitledProjectIfNeeded(params object[] args)
        {
            return !Get.DocumentManager.IsDocumentUntitled() || SaveProjectAs(args) as DialogResult? == DialogResult.OK;
        }

        private static object SaveProjectAs(params object[] args)
        {
            using (var dialog = new SaveFileDialog { Filter = ProjectFilter, InitialDirectory = Get.PritezaSettings.ProjectsPath })
            {
                DialogResult result = dialog.ShowDialog(args.Length > 0 ? args[0] as Form : null);
                if (result == DialogResult.OK)
                {
                    Get.Document.FileName = dialog.FileName;
                    using (FileStream stream = File.Create(dialog.FileName))
                    {
                        new BinaryFormatter().Serialize(stream, Get.Document);
                    }
                }
                return result;
            }
        }

        private static object ShowCurrentProjectMedia(params object[] args)
        {
            string fileName = args[0] as string;
            Form owner = args.Length > 1 ? args[1] as Form : null;
            if (fileName == null || !File.Exists(fileName))
            {
                return null;
            }
            var form = new Form { Text = Path.GetFileName(fileName), ClientSize = new Size(800, 600), StartPosition = FormStartPosition.CenterParent };
            try
            {
                form.Controls.Add(new PictureBox { Image = Image.FromFile(fileName), Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
            }
            catch (OutOfMemoryException)
            {
                form.Controls.Add(new Label { Text = fileName, Dock = DockStyle.Fill });
            }
            form.Show(owner);
            return null;
        }

        private static object RefreshMainForm(params object[] args)
        {
            foreach (MainPritezaForm form in Application.OpenForms.OfType<MainPritezaForm>())
            {
                form.Refresh();
            }
            return null;
        }

        /// <summary>Lists the products a tile or sanitary filter selects, under the filter's name.</summary>
        private static object ShowBasketBrowser(params object[] args)
        {
            var tiles = args[0] as TileDatabaseFilters;
            var sanitary = args[0] as SanitaryDatabaseFilters;
            IEnumerable items = (IEnumerable)tiles?.SelectedTiles ?? sanitary?.SelectedSanitaryObjects;
            var list = new ListBox { Dock = DockStyle.Fill };
            foreach (object item in items ?? new object[0])
            {
                list.Items.Add(item);
            }
            var form = new Form { Text = tiles?.Name ?? sanitary?.Name, ClientSize = new Size(400, 300), StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(list);
            form.Show(Form.ActiveForm);
            return null;
        }
    }
}
