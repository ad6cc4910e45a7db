/*
 * Exports the open project as a single viewer file and can launch the viewer on it. The dialog
 * proposes a default path, and Browse can replace it. ExportScene copies the project's data
 * folder, thumbnail and project file into a fresh temporary folder, zips that folder to the chosen
 * file and then deletes the temporary folder. OnLoad clears FileWasExported and each export sets
 * it to the export's result. OnRunViewer kills any running viewer instances, then starts a new
 * one, passing the exported path only when the flag is set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.View3D;

namespace App.Encoding
{
    ///<summary>"Project Viewer"-export dialog.</summary>
    public class ViewerExportForm : Priteza.Framework.UI.PritezaDialog
    {
        private System.ComponentModel.IContainer components;
        private Priteza.Framework.Skin.Controls.AdvancedGroupBox m_groupBoxFileExport;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonExport;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBrowse;
        private Label m_labelFileName;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxFileName;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRunViewer;
        private SaveFileDialog m_saveFileDialog;

        /// <summary>
        /// True only while the most recent export in this dialog session succeeded, because a
        /// failed export sets it back to false.
        /// </summary>
        private bool FileWasExported { get; set; }

        public ViewerExportForm()
        {
            this.InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();
            // FillFileNames both fills the text box and returns the same path, so the dialog's
            // starting directory matches the suggested file.
            string initialDirectory = this.FillFileNames();
            // This filter replaces the one set in InitializeComponent, because InitForm runs after
            // the designer code.
            this.m_saveFileDialog.Filter = "PriteZa Scene Viewer file (*.vprz)|*.vprz";
            this.m_saveFileDialog.InitialDirectory = Path.GetDirectoryName(initialDirectory);
        }

        private string FillFileNames()
        {
            string extension = ".vprz";
            // For example, a ProjectsPath of C:\Projects and a project name of Room give
            // C:\Projects\Viewer\Room.vprz.
            string path =
                Path.Combine(Path.Combine(Get.PritezaSettings.ProjectsPath, "Viewer"), DocumentUtils.ProjectName(Get.Document)) +
                extension;
            m_textBoxFileName.Text = path;
            return path;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.FileWasExported = false;
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            // The starting folder follows the text box only when that file already exists;
            // otherwise the folder from the last setting is kept.
            if (File.Exists(this.m_textBoxFileName.Text))
            {
                this.m_saveFileDialog.InitialDirectory = Path.GetDirectoryName(m_textBoxFileName.Text);
            }

            if (this.m_saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.m_textBoxFileName.Text = this.m_saveFileDialog.FileName;
            }
        }

        private void OnExport(object sender, EventArgs e)
        {
            this.FileWasExported = ExportScene(
                this.m_textBoxFileName.Text,
                this);
            // Runs whether or not the export succeeded, so the next Browse opens in the folder
            // just typed.
            m_saveFileDialog.InitialDirectory = Path.GetDirectoryName(m_textBoxFileName.Text);
        }

        internal static bool ConfirmSaveProject(System.Windows.Forms.Form parentForm)
        {
            if (PritezaMessageBox.Show(ViewerStrings.YOU_NEED_TO_SAVE_YOUR_PROJECT_FIRST_SAVE_IT_NOW,
                PritezaMessageBoxTypes.Question, true) == DialogResult.Yes)
            {
                // The "as DialogResult?" cast yields null if the operation returns anything else,
                // and null never equals OK, so that case counts as not saved.
                DialogResult? rc = Get.OperationManager.Execute("DialogResult PritezaControls::SaveProjectAs(Form form)", new object[] { parentForm }) as DialogResult?;
                if (rc == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when an untitled project is not saved first or when any step throws;
        /// returns true only after the zip has been written.
        /// </summary>
        public static bool ExportScene(string fileName, Form parentForm)
        {
            // Verify that we aren't saving an untitled document.
            if (Get.DocumentManager.IsDocumentUntitled())
            {
                if (ConfirmSaveProject(parentForm) == false)
                    return false;
            }

            try
            {
                using (new WaitCursor())
                {
                    // This call sits outside the inner try, so a failure here skips the
                    // ErrorManager report and only the warning box is shown.
                    EnsureDirectoryCreated(Path.GetDirectoryName(fileName));

                    string tempFolder = null;
                    try
                    {
                        string name = Path.GetFileNameWithoutExtension(fileName);
                        // A new GUID subfolder per export keeps files from earlier runs out of
                        // this archive.
                        tempFolder = Path.Combine(Path.Combine(Get.PritezaSettings.TempPath, "ViewerExport"), Guid.NewGuid().ToString());
                        string tempDirectory = Path.Combine(tempFolder, name);

                        if (!Directory.Exists(tempDirectory))
                            Directory.CreateDirectory(tempDirectory);

                        // The data folder, thumbnail and project file paths are all derived by
                        // ProjectRecord from the current project folder.
                        ProjectRecord projectRecord = new ProjectRecord(Path.GetFileName(Get.DocumentManager.CurrentProjectFolder));
                        projectRecord.ProjectFolder = Get.DocumentManager.CurrentProjectFolder;

                        //. copy data folder
                        if (Directory.Exists(projectRecord.DataFolder))
                        {
                            new CopyDirectoryOperation(projectRecord.DataFolder,
                                Path.Combine(tempDirectory, "Data"),
                                ExistingFilesBehavior.Overwrite).Run();
                        }

                        //. copy thumbnail image.
                        if (File.Exists(projectRecord.ThumbnailFilename))
                        {
                            // The data folder and thumbnail are optional, but the project file
                            // below is copied unconditionally, so if it is missing the export
                            // fails.
                            File.Copy(projectRecord.ThumbnailFilename,
                                Path.Combine(tempDirectory, Path.GetFileName(projectRecord.ThumbnailFilename)), true);
                        }

                        //, copy the Project File
                        File.Copy(projectRecord.ProjectFileName,
                            Path.Combine(tempDirectory, Path.GetFileName(projectRecord.ProjectFileName)), true);

                        SaveZipFile(fileName, tempDirectory);
                        return true;
                    }
                    catch (Exception exc)
                    {
                        // The exception is reported and then rethrown, so the outer catch still
                        // shows the warning and returns false.
                        ErrorManager.Report("PriteZaViewerExportForm::SaveFile", String.Empty, exc,
                            string.Empty, true);
                        throw;
                    }
                    finally
                    {
                        // This runs after a successful return as well, so the temporary copy is
                        // removed once the zip exists.
                        if (tempFolder != null && Directory.Exists(tempFolder))
                            Directory.Delete(tempFolder, true);
                    }
                }
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(string.Format(FrameworkStrings.CAN_NOT_SAVE + " {0}.", fileName),
                    PritezaMessageBoxTypes.Warning);
                return false;
            }
        }

        private static void EnsureDirectoryCreated(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private void OnRunViewer(object sender, EventArgs e)
        {
            string viewerPath = Path.Combine(Get.PritezaSettings.PritezaPath, "PritezaViewer.exe");

            Process viewer = new Process();
            string args = string.Empty;
            // The path is quoted so that file names with spaces reach the viewer as one argument.
            if (this.FileWasExported)
                args = "\"" + m_textBoxFileName.Text + "\"";
            viewer.StartInfo = new ProcessStartInfo(viewerPath, args);


            // Check to see if there is a running instance of the viewer
            Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(viewerPath));

            // If there is a running processes, stop all of them.
            if (processes.Length != 0)
            {
                // Every process with the viewer's executable name is killed, so only the instance
                // started below remains.
                foreach (Process process in processes)
                {
                    process.Kill();
                    process.Dispose();
                }
            }

            try
            {
                // A Win32Exception, such as a missing executable, is shown with the path; other
                // exceptions propagate to the caller.
                viewer.Start();
            }
            catch (System.ComponentModel.Win32Exception exception)
            {
                PritezaMessageBox.Show(exception.Message + " " + viewerPath, PritezaMessageBoxTypes.Error);
            }
            finally
            {
                // Disposing the Process object frees its handle but does not end the started
                // viewer.
                viewer.Dispose();
            }
        }

        private static void SaveZipFile(string fileName, string folder)
        {
            // CreateEmptyDirectories keeps empty folders from the copied data tree in the archive.
            new ZipCompressionHelper { CreateEmptyDirectories = true }.CreateZip(fileName, folder, true,
                string.Empty, string.Empty, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires Export to OnExport, "..." to OnBrowse and the large button to OnRunViewer.
        /// OverwritePrompt is false, so picking an existing file raises no confirmation.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupBoxFileExport = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
            this.m_buttonExport = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBrowse = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelFileName = new System.Windows.Forms.Label();
            this.m_textBoxFileName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_buttonRunViewer = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_groupBoxFileExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxFileExport
            // 
            this.m_groupBoxFileExport.BackColorGradient = System.Drawing.Color.White;
            this.m_groupBoxFileExport.Controls.Add(this.m_buttonExport);
            this.m_groupBoxFileExport.Controls.Add(this.m_buttonBrowse);
            this.m_groupBoxFileExport.Controls.Add(this.m_labelFileName);
            this.m_groupBoxFileExport.Controls.Add(this.m_textBoxFileName);
            this.m_groupBoxFileExport.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_groupBoxFileExport.InverdedGradient = false;
            this.m_groupBoxFileExport.Location = new System.Drawing.Point(7, 10);
            this.m_groupBoxFileExport.Margin = new System.Windows.Forms.Padding(10);
            this.m_groupBoxFileExport.Name = "m_groupBoxFileExport";
            this.m_groupBoxFileExport.Padding = new System.Windows.Forms.Padding(10);
            this.m_groupBoxFileExport.Size = new System.Drawing.Size(374, 110);
            this.m_groupBoxFileExport.TabIndex = 1;
            this.m_groupBoxFileExport.TabStop = false;
            this.m_groupBoxFileExport.Text = "File Export";
            // 
            // m_buttonExport
            // 
            this.m_buttonExport.AdvancedMode = false;
            this.m_buttonExport.AutoCheck = false;
            this.m_buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonExport.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExport.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonExport.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonExport.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExport.Checked = false;
            this.m_buttonExport.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonExport.Description = "";
            this.m_buttonExport.DisabledIcon = null;
            this.m_buttonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonExport.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonExport.Icon = null;
            this.m_buttonExport.IconMouseDown = null;
            this.m_buttonExport.IconMouseOver = null;
            this.m_buttonExport.IgnoreSkin = false;
            this.m_buttonExport.Location = new System.Drawing.Point(8, 68);
            this.m_buttonExport.Name = "m_buttonExport";
            this.m_buttonExport.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExport.ShowDialogIndicator = false;
            this.m_buttonExport.ShowSettingsIndicator = false;
            this.m_buttonExport.Size = new System.Drawing.Size(358, 29);
            this.m_buttonExport.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Tools;
            this.m_buttonExport.TabIndex = 3;
            this.m_buttonExport.Text = "Export";
            this.m_buttonExport.TextAntiAlias = false;
            this.m_buttonExport.TextOffset = 0;
            this.m_buttonExport.UseVisualStyleBackColor = false;
            this.m_buttonExport.Click += new System.EventHandler(this.OnExport);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.AdvancedMode = false;
            this.m_buttonBrowse.AutoCheck = false;
            this.m_buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBrowse.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBrowse.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonBrowse.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonBrowse.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBrowse.Checked = false;
            this.m_buttonBrowse.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBrowse.Description = "Browse";
            this.m_buttonBrowse.DisabledIcon = null;
            this.m_buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonBrowse.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBrowse.Icon = null;
            this.m_buttonBrowse.IconMouseDown = null;
            this.m_buttonBrowse.IconMouseOver = null;
            this.m_buttonBrowse.IgnoreSkin = false;
            this.m_buttonBrowse.Location = new System.Drawing.Point(342, 36);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBrowse.ShowDialogIndicator = false;
            this.m_buttonBrowse.ShowSettingsIndicator = false;
            this.m_buttonBrowse.Size = new System.Drawing.Size(24, 20);
            this.m_buttonBrowse.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Tools;
            this.m_buttonBrowse.TabIndex = 2;
            this.m_buttonBrowse.Text = "...";
            this.m_buttonBrowse.TextAntiAlias = false;
            this.m_buttonBrowse.TextOffset = 0;
            this.m_buttonBrowse.UseVisualStyleBackColor = false;
            this.m_buttonBrowse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // m_labelFileName
            // 
            this.m_labelFileName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFileName.Location = new System.Drawing.Point(5, 20);
            this.m_labelFileName.Name = "m_labelFileName";
            this.m_labelFileName.Size = new System.Drawing.Size(335, 16);
            this.m_labelFileName.TabIndex = 0;
            this.m_labelFileName.Text = "File name:";
            // 
            // m_textBoxFileName
            // 
            this.m_textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFileName.Location = new System.Drawing.Point(8, 37);
            this.m_textBoxFileName.Name = "m_textBoxFileName";
            this.m_textBoxFileName.Size = new System.Drawing.Size(334, 20);
            this.m_textBoxFileName.TabIndex = 1;
            // 
            // m_buttonRunViewer
            // 
            this.m_buttonRunViewer.AdvancedMode = false;
            this.m_buttonRunViewer.AutoCheck = false;
            this.m_buttonRunViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRunViewer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRunViewer.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonRunViewer.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.ThreeD;
            this.m_buttonRunViewer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRunViewer.Checked = false;
            this.m_buttonRunViewer.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRunViewer.Description = "";
            this.m_buttonRunViewer.DisabledIcon = null;
            this.m_buttonRunViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonRunViewer.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRunViewer.Icon = null;
            this.m_buttonRunViewer.IconMouseDown = null;
            this.m_buttonRunViewer.IconMouseOver = null;
            this.m_buttonRunViewer.IgnoreSkin = false;
            this.m_buttonRunViewer.Location = new System.Drawing.Point(15, 135);
            this.m_buttonRunViewer.Name = "m_buttonRunViewer";
            this.m_buttonRunViewer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRunViewer.ShowDialogIndicator = false;
            this.m_buttonRunViewer.ShowSettingsIndicator = false;
            this.m_buttonRunViewer.Size = new System.Drawing.Size(358, 41);
            this.m_buttonRunViewer.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Tools;
            this.m_buttonRunViewer.TabIndex = 4;
            this.m_buttonRunViewer.Text = "Run PriteZa Viewer";
            this.m_buttonRunViewer.TextAntiAlias = false;
            this.m_buttonRunViewer.TextOffset = 0;
            this.m_buttonRunViewer.UseVisualStyleBackColor = false;
            this.m_buttonRunViewer.Click += new System.EventHandler(this.OnRunViewer);
            // 
            // m_saveFileDialog
            // 
            this.m_saveFileDialog.DefaultExt = "vprz";
            this.m_saveFileDialog.Filter = "PriteZa Scene Viewer file (*.scnx)|*.scnx";
            this.m_saveFileDialog.OverwritePrompt = false;
            this.m_saveFileDialog.Title = "Save File";
            // 
            // PriteZaViewerExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 201);
            this.Controls.Add(this.m_buttonRunViewer);
            this.Controls.Add(this.m_groupBoxFileExport);
            this.Name = "PriteZaViewerExportForm";
            this.Text = "PriteZa Viewer Export ";
            this.m_groupBoxFileExport.ResumeLayout(false);
            this.m_groupBoxFileExport.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
