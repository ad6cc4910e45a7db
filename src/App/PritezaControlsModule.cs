using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;

namespace App
{
    public partial class PritezaControlsModule : AbstractModule
    {
        public const string ProjectFilter = "Priteza project (*.prz)|*.prz";

        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            // Callers look these operations up by the exact signature strings, so the text must
            // not change.
            Get.OperationManager.Register(new Operation("void PritezaControls::AskUserToNameUntitledProjectIfNeeded(Form)", AskUserToNameUntitledProjectIfNeeded, "Asks to save an untitled project"));
            Get.OperationManager.Register(new Operation("DialogResult PritezaControls::SaveProjectAs(Form form)", SaveProjectAs, "Saves the project under a new name"));
            Get.OperationManager.Register(new Operation("void PritezaControls::ShowCurrentProjectMedia(string, Form)", ShowCurrentProjectMedia, "Shows a picture or movie of the project"));
            Get.OperationManager.Register(new Operation("void RefreshMainForm(void)", RefreshMainForm, "Redraws the main window"));
            Get.OperationManager.Register(new Operation("void ShowBaksetBrowser(object)", ShowBasketBrowser, "Shows the products of a filter"));
            // Both browser signatures share one handler, which picks its behaviour from the
            // argument's type.
            Get.OperationManager.Register(new Operation("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)", ShowBasketBrowser, "Shows the tiles of a filter"));
            Get.OperationManager.Register(new Operation("void ShowOnlineFileUploadingDialog(Form, List<object>)", ShowOnlineFileUploadingDialog, "Uploads files to the online service"));
        }

        private static object AskUserToNameUntitledProjectIfNeeded(params object[] args)
        {
            // An already named document returns true without a dialog. An untitled one returns
            // true only if the user confirms the save dialog.
            return !Get.DocumentManager.IsDocumentUntitled() || SaveProjectAs(args) as DialogResult? == DialogResult.OK;
        }

        private static object SaveProjectAs(params object[] args)
        {
            using (var dialog = new SaveFileDialog { Filter = ProjectFilter, InitialDirectory = Get.PritezaSettings.ProjectsPath })
            {
                // The first argument is used as the owner when it is a Form; with no arguments the
                // dialog has no owner.
                DialogResult result = dialog.ShowDialog(args.Length > 0 ? args[0] as Form : null);
                if (result == DialogResult.OK)
                {
                    // Set before serializing, so the saved document carries its own path.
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
            // At least one argument is required; a null or missing file returns null without
            // opening anything.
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

        private static object ShowBasketBrowser(params object[] args)
        {
            object filter = args.Length > 0 ? args[0] : null;
            var tiles = filter as TileDatabaseFilters;
            var sanitary = filter as SanitaryDatabaseFilters;
            // A tile filter lists its selected tiles, or nothing when none are selected. Any other
            // argument, including null, is passed to SelectEntries as a sanitary filter.
            IEnumerable items = tiles != null ? (IEnumerable)tiles.SelectedTiles ?? new object[0] : BasketBrowser.SelectEntries(sanitary);
            new BasketBrowser(tiles?.Name ?? sanitary?.Name, items).Show(Form.ActiveForm);
            return null;
        }
    }
}
