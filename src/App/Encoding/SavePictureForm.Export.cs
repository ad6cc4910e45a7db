/*
 * Runs the picture export dialog. InitForm fills the controls from the stored size, file type,
 * watermark setting and folder, and the handlers keep PictureSize, FileExtension and the file name
 * in step with the user's choices. CanExportPictures rejects choices that cannot be rendered.
 * ExportPictures makes each checked viewpoint current, renders it through RenderPicture, filters,
 * watermarks and saves it, and names the later pictures after the first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.ImageFilter;
using Priteza.View3D;

namespace App.Encoding
{
    public partial class SavePictureForm
    {
        /// <summary>
        /// The renderer operation, called with a width and height, for both the saved pictures and
        /// the watermark preview.
        /// </summary>
        private const string RenderOperation = "View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)";

        // The largest picture (in pixels, rendered size) the dialog asks the renderer for.
        private const long MaxRenderedPixels = 100000000;

        /// <summary>
        /// A new array on each read; presets are matched by the "W x H" their text holds.
        /// </summary>
        private RadioButton[] SizeButtons
        {
            get { return new RadioButton[] { m_radioButtonRes2, m_radioButtonRes3, m_radioButtonRes4, m_radioButtonRes5, m_radioButtonRes6, m_radioButtonRes7, m_radioButtonResA5, m_radioButtonResA4, m_radioButtonResA3 }; }
        }

        /// <summary>
        /// With 2x antialiasing the picture renders at twice its width and height and is then
        /// scaled down: 1920 by 1080 renders at 3840 by 2160.
        /// </summary>
        private int RenderScale
        {
            get { return m_radioButtonAA2x.Checked ? 2 : 1; }
        }

        protected override void InitForm()
        {
            base.InitForm();
            SetImageBorders();
            SetContextMenusText();

            m_comboBoxPictureEffect.Items.Clear();
            m_comboBoxPictureEffect.Items.AddRange(new object[] { "None", ViewerStrings.LINEDRAWING, ViewerStrings.GRAYSCALE, ViewerStrings.INVERT_COLOR, ViewerStrings.MEAN_REMOVAL });
            m_comboBoxPictureEffect.SelectedIndex = 0;
            m_comboBoxImageQuality.Items.Clear();
            m_comboBoxImageQuality.Items.AddRange(Enum.GetNames(typeof(VisualizationEffectsQuality)));
            // The index is taken as the enum value, which holds while VisualizationEffectsQuality
            // numbers its names 0, 1, 2 and onwards.
            m_comboBoxImageQuality.SelectedIndex = (int)GetEffectsQuality();

            // A preset whose size equals the stored size is checked; otherwise the stored size
            // goes into the custom fields.
            RadioButton sizeButton = SizeButtons.FirstOrDefault(b => ParseSize(b.Text) == PictureSize);
            if (sizeButton != null)
                sizeButton.Checked = true;
            else
            {
                // Clamped because NumericUpDown throws when Value is set outside Minimum to
                // Maximum.
                m_numericResWidth.Value = Math.Max(m_numericResWidth.Minimum, Math.Min(m_numericResWidth.Maximum, PictureSize.Width));
                m_numericResHeight.Value = Math.Max(m_numericResHeight.Minimum, Math.Min(m_numericResHeight.Maximum, PictureSize.Height));
                m_radioButtonResCustom.Checked = true;
            }
            m_numericResWidth.Enabled = m_numericResHeight.Enabled = m_radioButtonResCustom.Checked;

            m_radioButtonTypeBitmap.Checked = FileExtension == "bmp";
            m_radioButtonTypePng.Checked = FileExtension == "png";
            // Any extension other than bmp or png, including none, selects JPEG.
            m_radioButtonTypeJpeg.Checked = FileExtension != "bmp" && FileExtension != "png";
            m_checkBoxAddWatermark.Checked = ModuleProperties.Instance.AddWatermark;
            m_buttonConfigureWatermark.Enabled = m_checkBoxAddWatermark.Checked;
            m_progressBar.Value = 0;

            // The folder is the project's pictures folder if set, else the custom folder when the
            // settings ask for it, else the document's pictures folder.
            DestDirectory = CurrentProjectPicturesDir
                ?? (Get.PritezaSettings.UseCustomOutputPictureFolder ? Get.PritezaSettings.CustomOutputPictureFolder : DocumentUtils.PicturesFolder(Get.Document));
            CurFileName = Path.GetFileName(GetAvailableFileName(DestDirectory));
            SetFileName();
        }

        private static Size ParseSize(string text)
        {
            // Reads the first "digits x digits" in the text, with spaces allowed around a
            // lower-case x: "1024 x 768" gives 1024 by 768; no match gives an empty size, which
            // CanExportPictures rejects.
            Match match = Regex.Match(text ?? string.Empty, @"(\d+)\s*x\s*(\d+)");
            return match.Success ? new Size(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value)) : Size.Empty;
        }

        private void SetResolutionHandler(object sender, EventArgs e)
        {
            // The custom fields win; otherwise a button losing its check is ignored and only the
            // newly checked one sets the size.
            if (m_radioButtonResCustom.Checked)
                PictureSize = new Size((int)m_numericResWidth.Value, (int)m_numericResHeight.Value);
            else if (sender is RadioButton && ((RadioButton)sender).Checked)
                PictureSize = ParseSize(((RadioButton)sender).Text);
        }

        private void ExtensionHandler(object sender, EventArgs e)
        {
            // Only the button that became checked acts, so a switch changes the extension once.
            if (!((RadioButton)sender).Checked)
                return;
            FileExtension = GetExtension();
            if (m_textBoxFileName.Text.Length > 0)
                m_textBoxFileName.Text = Path.ChangeExtension(m_textBoxFileName.Text, FileExtension);
        }

        private void m_comboBoxImageQuality_ValueChanged(object sender, EventArgs e)
        {
            if (m_comboBoxImageQuality.SelectedIndex < 0)
                return;
            m_imageQuality = m_comboBoxImageQuality.SelectedIndex;
            Get.PritezaSettings.CurrentUserSettings.ImageQuality = (int)convertToEffectsQualityEnum(m_imageQuality);
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp";
                // FilterIndex counts from 1 in the filter's order: JPEG, PNG, Bitmap.
                dialog.FilterIndex = FileExtension == "png" ? 2 : FileExtension == "bmp" ? 3 : 1;
                dialog.InitialDirectory = DestDirectory;
                dialog.FileName = CurFileName;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                DestDirectory = Path.GetDirectoryName(dialog.FileName);
                CurFileName = Path.GetFileName(dialog.FileName);
                // The chosen name's extension decides the type; anything but png or bmp counts as
                // JPEG.
                string extension = Path.GetExtension(dialog.FileName).TrimStart('.').ToLowerInvariant();
                m_radioButtonTypePng.Checked = extension == "png";
                m_radioButtonTypeBitmap.Checked = extension == "bmp";
                m_radioButtonTypeJpeg.Checked = extension != "png" && extension != "bmp";
                SetFileName();
            }
        }

        private void m_buttonConfigureWatermark_Click(object sender, EventArgs e)
        {
            // The preview is 640 pixels wide with the picture's proportions: 1920 by 1080 gives
            // 640 * 1080 / 1920 = 360; a zero width falls back to 480.
            int height = PictureSize.Width > 0 ? 640 * PictureSize.Height / PictureSize.Width : 480;
            using (Bitmap preview = Get.OperationManager.Execute(RenderOperation, 640, Math.Max(1, height)) as Bitmap)
                Get.OperationManager.Execute("DialogResult View3D::ShowPictureWatermarkForm(Image)", preview);
        }

        private void SavePictureForm_Closing(object sender, FormClosingEventArgs e)
        {
            if (!m_exportInProgress)
                return;
            // Closing during the export cancels it; the dialog closes afterwards.
            m_cancelPressed = true;
            e.Cancel = true;
        }

        private bool CanExportPictures()
        {
            string problem = null;
            // The checks run in order and only the first problem is shown.
            if (!IsAnyViewpointChecked)
                problem = "Check at least one perspective.";
            else if (PictureSize.Width < 1 || PictureSize.Height < 1)
                problem = "Choose the size of the picture.";
            else if ((long)PictureSize.Width * PictureSize.Height * RenderScale * RenderScale > MaxRenderedPixels)
                problem = "The picture is too large to render. Choose a smaller size or switch the antialiasing off.";
            if (problem != null)
                PritezaMessageBox.Show(this, problem, PritezaMessageBoxTypes.Warning);
            return problem == null;
        }

        private void ExportPictures(CancelEventHandler checkCanceled)
        {
            Viewpoint[] viewpoints = m_checkedListBoxViewpoints.CheckedItems.Cast<Viewpoint>().ToArray();
            string extension = GetExtension();
            string first = m_textBoxFileName.Text.Trim();
            // A relative name is put under DestDirectory and given the current type's extension:
            // "kitchen-3.png" with JPEG chosen becomes "kitchen-3.jpg" there, and the stem below
            // drops the "-3" to give "kitchen".
            first = Path.ChangeExtension(Path.IsPathRooted(first) ? first : Path.Combine(DestDirectory, first), extension);
            string directory = Path.GetDirectoryName(first);
            string stem = Regex.Replace(Path.GetFileNameWithoutExtension(first), @"-\d+$", string.Empty);
            string saved = null;
            m_exportInProgress = true;
            m_progressBar.Maximum = viewpoints.Length;
            m_progressBar.Value = 0;
            try
            {
                Directory.CreateDirectory(directory);
                for (int i = 0; i < viewpoints.Length; i++)
                {
                    var cancel = new CancelEventArgs();
                    // Cancelling is checked before each viewpoint, so a picture under way is
                    // finished and files already saved stay.
                    checkCanceled(this, cancel);
                    if (cancel.Cancel)
                        break;
                    // The renderer draws the current 3D view, so the viewpoint is made current
                    // first.
                    ActivateViewpoint(viewpoints[i]);
                    using (Bitmap picture = RenderPicture())
                    {
                        // A failed render stops the run after the message; earlier pictures stay
                        // saved.
                        if (picture == null)
                        {
                            PritezaMessageBox.Show(this, FrameworkStrings.CAN_NOT_SAVE + " " + viewpoints[i].Name, PritezaMessageBoxTypes.Error);
                            break;
                        }
                        ApplyFilter(picture);
                        if (ModuleProperties.Instance.AddWatermark)
                        {
                            SetWatermarkProperties();
                            Watermarker.Instance.Apply(picture);
                        }
                        // The first picture takes the typed name; later ones are generated from
                        // the stem with '#' as the placeholder, as in "kitchen-##.jpg".
                        string file = i == 0 ? first : FileNameGenerator.GenerateNextFileName(Path.Combine(directory, stem + "-##." + extension), '#');
                        if (extension == "jpg")
                            ImageUtil.SaveJpeg(file, picture, 90);
                        else
                            picture.Save(file, extension == "png" ? ImageFormat.Png : ImageFormat.Bmp);
                        saved = file;
                    }
                    m_progressBar.Value = i + 1;
                }
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is System.Runtime.InteropServices.ExternalException)
            {
                // Only I/O, access and GDI+ errors reach here; the message names the first file
                // even when a later one failed, and pictures saved before it stay.
                PritezaMessageBox.Show(this, FrameworkStrings.CAN_NOT_SAVE + " " + first + "\n" + exception.Message, PritezaMessageBoxTypes.Error);
            }
            finally
            {
                m_exportInProgress = false;
            }
            if (saved == null)
                return;
            DestDirectory = directory;
            // The next free name in the folder just used is offered for another export.
            CurFileName = Path.GetFileName(GetAvailableFileName(directory));
            SetFileName();
            ShowCurrentProjectMedia(saved);
        }

        /// <summary>
        /// Renders at the antialiasing scale and, at 2x, shrinks the result to the picture size and
        /// disposes the large bitmap; it returns null when the renderer gives no Bitmap.
        /// </summary>
        private Bitmap RenderPicture()
        {
            int scale = RenderScale;
            var rendered = Get.OperationManager.Execute(RenderOperation, PictureSize.Width * scale, PictureSize.Height * scale) as Bitmap;
            if (rendered == null || scale == 1)
                return rendered;
            using (rendered)
                return (Bitmap)ImageUtil.ResizeImage(rendered, PictureSize.Width, PictureSize.Height);
        }
    }
}
