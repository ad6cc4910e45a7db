/*
 * A Windows Forms dialog for saving pictures of the document. The user checks viewpoints and
 * chooses a picture size, a file type, a quality, an effect and an optional watermark. On load the
 * list is filled with the current viewpoint first and checked, followed by the document's other
 * usable viewpoints. Check marks change only while m_authorizeCheck is set, so every toggle sets
 * it, calls SetItemChecked and clears it again. Saving disables the inputs, collects garbage and
 * runs ExportPictures with a cancel callback that pumps messages, then calls the base OK or Cancel
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.ImageFilter;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.View3D;
using Priteza3D.Exporter;

namespace App.Encoding
{
    public partial class SavePictureForm : PritezaDialog
    {
        #region Attributes

        private AdvancedRadioButton m_radioButtonRes6;
        private AdvancedRadioButton m_radioButtonResCustom;
        private AdvancedRadioButton m_radioButtonRes4;
        private AdvancedRadioButton m_radioButtonRes5;
        private AdvancedRadioButton m_radioButtonRes2;
        private AdvancedRadioButton m_radioButtonRes3;
        private NumericUpDownEx m_numericResHeight;
        private NumericUpDownEx m_numericResWidth;
        private Label m_labelX;
        private SeparatedGroupBox m_groupBoxPictureSize;
        private AdvancedRadioButton m_radioButtonRes7;
        private SeparatedGroupBox m_groupBoxAA;
        private AdvancedRadioButton m_radioButtonAA2x;
        private AdvancedRadioButton m_radioButtonAANo;
        private AdvancedButton m_buttonBrowse;
        private AdvancedTextBox m_textBoxFileName;
        private Label m_labelFileName;
        private AdvancedButton m_buttonSavePicture;
        private AdvancedButton m_buttonCancel;
        private AdvancedProgressBar m_progressBar;
        private AdvancedCheckedListBox m_checkedListBoxViewpoints;
        private SeparatedGroupBox m_groupBoxViewpoints;
        private AdvancedPanel m_panelBottom;
        private IContainer components;
        /// <summary>
        /// Cleared when each save starts and set by Close while m_exportInProgress is true. The
        /// cancel callbacks poll it, and after the export it decides between the base cancel and OK
        /// handlers.
        /// </summary>
        private bool m_cancelPressed;
        private ContextMenuStrip m_contextMenuStripViewpointsList;
        private ToolStripMenuItem m_toolStripMenuItemCheckAllFavorites;
        private ToolStripMenuItem m_toolStripMenuItemUncheckFavorites;
        private LinkLabel m_labelCheckAllFavorites;
        private LinkLabel m_labelUncheckFavorites;
        private AdvancedRadioButton m_radioButtonResA4;
        private AdvancedRadioButton m_radioButtonResA5;
        private AdvancedRadioButton m_radioButtonResA3;
        private Panel m_panelRight;
        private SeparatedGroupBox m_groupBoxPictureEffect;
        private AdvancedComboBox m_comboBoxPictureEffect;
        private SeparatedGroupBox m_groupBoxType;
        private AdvancedRadioButton m_radioButtonTypePng;
        private AdvancedRadioButton m_radioButtonTypeJpeg;
        private AdvancedRadioButton m_radioButtonTypeBitmap;
        private SeparatedGroupBox m_groupBoxImageQuality;
        private AdvancedComboBox m_comboBoxImageQuality;
        private SeparatedGroupBox m_groupBoxWatermark;
        private AdvancedButton m_buttonConfigureWatermark;
        private CheckBox m_checkBoxAddWatermark;
        /// <summary>
        /// While true, Close only raises m_cancelPressed instead of closing, and selecting a
        /// viewpoint does not activate it.
        /// </summary>
        private bool m_exportInProgress;
        /// <summary>
        /// Filled from the current user settings in OnLoad.
        /// </summary>
        private int m_imageQuality;
        private bool m_busy;
        /// <summary>
        /// Starts at 1024 x 768, matching the 1024 x 768 preset button, and is read and written
        /// through PictureSize.
        /// </summary>
        private Size m_pictureSize = new Size(1024, 768);
        /// <summary>
        /// Written only by the ScaleFactor setter.
        /// </summary>
        private int m_aa = 1;
        /// <summary>
        /// Starts as "jpg", in step with the Jpeg type button, which the designer checks by
        /// default.
        /// </summary>
        private string m_fileExtension = "jpg";
        /// <summary>
        /// Starts true. LoadViewpoints holds it false while filling the list. An accepted ItemCheck
        /// clears it, and the next SelectedIndexChanged then sets it back and skips the
        /// viewpoints-update event once.
        /// </summary>
        private bool m_loadingViewpoint = true;

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SavePictureForm class.
        /// </summary>
        public SavePictureForm()
        {
            // FileName stays null until a caller assigns it.
            FileName = null;
            
            InitializeComponent();

            // KeyPreview lets the form's KeyDown see Space before the focused list box, which is
            // what SavePictureForm_KeyDown relies on.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            KeyPreview = true;
        }

        #endregion

        public string FileName { get; set; }

        public Size PictureSize
        {
            get { return m_pictureSize; }
            set { m_pictureSize = value; }
        }

        /// <summary>
        /// The getter yields 1 whatever value was stored; the setter only updates m_aa.
        /// </summary>
        public int ScaleFactor
        {
            get { return 1; }
            set { m_aa = value; }
        }

        public string FileExtension
        {
            get { return m_fileExtension; }
            set { m_fileExtension = value; }
        }

        public string CurrentProjectPicturesDir { get; set; }

        #region methods
        /// <summary>
        /// Path.Combine rejects null, so DestDirectory and CurFileName must both be set before this
        /// runs.
        /// </summary>
        private void SetFileName()
        {
            m_textBoxFileName.Text = Path.Combine(DestDirectory, CurFileName);
        }

        /// <summary>
        /// Builds a numbered name pattern in destDir. Example: document "My House.prj" with two
        /// variations, the current one named "Day", and Jpeg checked gives "My_House-Day-##.jpg",
        /// with '#' passed as the placeholder character. GetExtension throws if no type button is
        /// checked.
        /// </summary>
        private string GetAvailableFileName(string destDir)
        {
            string ext = GetExtension();
            string baseName = "pic";

            // Without a document or a document file name, the base name stays "pic".
            if (Get.Document != null && Get.Document.FileName != "")
            {
                baseName = Path.GetFileNameWithoutExtension(Get.Document.FileName);
                if (Get.Document.VariationsCount > 1)
                {
                    baseName += "-" + Get.Document.CurrentProjectVariationInfo.Name;
                }
                baseName = baseName.Replace(' ', '_');
            }

            string fileName = FileNameGenerator.GenerateNextFileName(Path.Combine(destDir, baseName + "-##." + ext), '#');
            return fileName;
        }
        
        /// <summary>
        /// Puts the current viewpoint first and checks it, then appends the document's viewpoints.
        /// EmptyViewpoint entries are skipped, as are AutoViewpointEx entries that are not enabled
        /// for the current room.
        /// </summary>
        private void LoadViewpoints()
        {
            // While false, ItemCheck leaves the flag alone, so filling the list does not arm the
            // skip in SelectedIndexChanged.
            m_loadingViewpoint = false;
            m_checkedListBoxViewpoints.Items.Clear();
            Viewpoint vpCurrent = ViewpointsUtil.GetCurrentViewpoint();
            vpCurrent.IsChecked = true;
            m_checkedListBoxViewpoints.Items.Add(vpCurrent);
            // Without this, ItemCheck would put the item back to unchecked.
            m_authorizeCheck = true;
            m_checkedListBoxViewpoints.SetItemChecked(0, true);
            m_authorizeCheck = false;

            foreach (Viewpoint vp in Get.Document.Viewpoints)
            {
                if (!(vp is EmptyViewpoint))
                {
                    AutoViewpointEx avp = vp as AutoViewpointEx;
                    if (avp == null || avp.IsEnabled(Get.CurRoom))
                    {
                        m_checkedListBoxViewpoints.Items.Add(vp);
                    }
                }
            }

            m_loadingViewpoint = true;
        }


        /// <summary>
        /// Returns the extension string based on the current picture file format selected.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Dialog extension not initialised</exception>
        private string GetExtension()
        {
            // The first checked button wins, tested in the order jpg, bmp, png. With none checked
            // the method throws rather than guess a format.
            if (m_radioButtonTypeJpeg.Checked) return "jpg";
            if (m_radioButtonTypeBitmap.Checked) return "bmp";
            if (m_radioButtonTypePng.Checked) return "png";
            throw new InvalidOperationException("dialog extension not initialised");
        }

        private bool m_isExporting = true;
        private bool IsExporting
        {
            get { return m_isExporting; }
            set { m_isExporting = value; }
        }

        private string DestDirectory { get; set; }
        private string CurFileName { get; set; }

        /// <summary>
        /// Frees the designer container, which owns the group boxes and the context menu, before
        /// the base form disposes.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_radioButtonRes6 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonResCustom = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonRes4 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonRes5 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonRes2 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonRes3 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_numericResHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_numericResWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelX = new System.Windows.Forms.Label();
            m_groupBoxPictureSize = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_radioButtonResA3 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonResA5 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonResA4 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonRes7 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_groupBoxAA = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_radioButtonAA2x = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonAANo = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_buttonBrowse = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_textBoxFileName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_labelFileName = new System.Windows.Forms.Label();
            m_buttonSavePicture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_progressBar = new AdvancedProgressBar();
            m_checkedListBoxViewpoints = new AdvancedCheckedListBox();
            m_contextMenuStripViewpointsList = new System.Windows.Forms.ContextMenuStrip(components);
            m_toolStripMenuItemCheckAllFavorites = new AdvancedToolStripMenuItem();
            m_toolStripMenuItemUncheckFavorites = new AdvancedToolStripMenuItem();
            m_groupBoxViewpoints = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_labelUncheckFavorites = new System.Windows.Forms.LinkLabel();
            m_labelCheckAllFavorites = new System.Windows.Forms.LinkLabel();
            m_panelBottom = new AdvancedPanel();
            m_panelRight = new System.Windows.Forms.Panel();
            m_groupBoxWatermark = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_buttonConfigureWatermark = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_checkBoxAddWatermark = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            m_groupBoxPictureEffect = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_comboBoxPictureEffect = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            m_groupBoxType = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_radioButtonTypePng = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonTypeJpeg = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_radioButtonTypeBitmap = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            m_groupBoxImageQuality = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            m_comboBoxImageQuality = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            m_groupBoxPictureSize.SuspendLayout();
            m_groupBoxAA.SuspendLayout();
            m_contextMenuStripViewpointsList.SuspendLayout();
            m_groupBoxViewpoints.SuspendLayout();
            m_panelBottom.SuspendLayout();
            m_panelRight.SuspendLayout();
            m_groupBoxWatermark.SuspendLayout();
            m_groupBoxPictureEffect.SuspendLayout();
            m_groupBoxType.SuspendLayout();
            m_groupBoxImageQuality.SuspendLayout();
            SuspendLayout();
            // 
            // m_radioButtonRes6
            // 
            m_radioButtonRes6.BackColor = Color.Transparent;
            m_radioButtonRes6.Location = new Point(33, 154);
            m_radioButtonRes6.Name = "m_radioButtonRes6";
            m_radioButtonRes6.Size = new Size(138, 24);
            m_radioButtonRes6.AutoSize = false;
            m_radioButtonRes6.TabIndex = 3;
            m_radioButtonRes6.Text = "1920 x 1200";
            m_radioButtonRes6.UseVisualStyleBackColor = false;
            m_radioButtonRes6.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonResCustom
            // 
            m_radioButtonResCustom.BackColor = Color.Transparent;
            m_radioButtonResCustom.Location = new Point(33, 331);
            m_radioButtonResCustom.Name = "m_radioButtonResCustom";
            m_radioButtonResCustom.Size = new Size(128, 24);
            m_radioButtonResCustom.AutoSize = false;
            m_radioButtonResCustom.TabIndex = 7;
            m_radioButtonResCustom.Text = "Custom";
            m_radioButtonResCustom.UseVisualStyleBackColor = false;
            m_radioButtonResCustom.CheckedChanged += new EventHandler(m_radioButtonResCustom_CheckedChanged);
            // 
            // m_radioButtonRes4
            // 
            m_radioButtonRes4.BackColor = Color.Transparent;
            m_radioButtonRes4.Location = new Point(33, 94);
            m_radioButtonRes4.Name = "m_radioButtonRes4";
            m_radioButtonRes4.Size = new Size(87, 24);
            m_radioButtonRes4.AutoSize = false;
            m_radioButtonRes4.TabIndex = 6;
            m_radioButtonRes4.Text = "1280 x 720";
            m_radioButtonRes4.UseVisualStyleBackColor = false;
            m_radioButtonRes4.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonRes5
            // 
            m_radioButtonRes5.BackColor = Color.Transparent;
            m_radioButtonRes5.Checked = true;
            m_radioButtonRes5.Location = new Point(33, 124);
            m_radioButtonRes5.Name = "m_radioButtonRes5";
            m_radioButtonRes5.Size = new Size(138, 24);
            m_radioButtonRes5.AutoSize = false;
            m_radioButtonRes5.TabIndex = 1;
            m_radioButtonRes5.TabStop = true;
            m_radioButtonRes5.Text = "1920 x 1080 (HD)";
            m_radioButtonRes5.UseVisualStyleBackColor = false;
            m_radioButtonRes5.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonRes2
            // 
            m_radioButtonRes2.BackColor = Color.Transparent;
            m_radioButtonRes2.Location = new Point(33, 37);
            m_radioButtonRes2.Name = "m_radioButtonRes2";
            m_radioButtonRes2.Size = new Size(87, 24);
            m_radioButtonRes2.AutoSize = false;
            m_radioButtonRes2.TabIndex = 2;
            m_radioButtonRes2.Text = "1024 x 768";
            m_radioButtonRes2.UseVisualStyleBackColor = false;
            m_radioButtonRes2.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonRes3
            // 
            m_radioButtonRes3.BackColor = Color.Transparent;
            m_radioButtonRes3.Location = new Point(33, 67);
            m_radioButtonRes3.Name = "m_radioButtonRes3";
            m_radioButtonRes3.Size = new Size(87, 24);
            m_radioButtonRes3.AutoSize = false;
            m_radioButtonRes3.TabIndex = 4;
            m_radioButtonRes3.Text = "1600 x 1200";
            m_radioButtonRes3.UseVisualStyleBackColor = false;
            m_radioButtonRes3.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_numericResHeight
            // 
            m_numericResHeight.BackColor = Color.White;
            m_numericResHeight.BorderStyle = BorderStyle.Fixed3D;
            m_numericResHeight.DecimalPlaces = 2;
            m_numericResHeight.Empty = false;
            m_numericResHeight.Increment = new decimal(new int[] {100,
                                                                     0,
                                                                     0,
                                                                     0});
            m_numericResHeight.IncrementImperial = new decimal(new int[] {1,
                                                                     0,
                                                                     0,
                                                                     0});
            m_numericResHeight.IsIncrementOnMouseWheel = true;
            m_numericResHeight.ListIncrement = new decimal[] {
            new decimal(new int[] {1, 0, 0, 65536}),
            new decimal(new int[] {5, 0, 0, 65536}),
            new decimal(new int[] {1, 0, 0, 0}),
            new decimal(new int[] {5, 0, 0, 0}),
            new decimal(new int[] {10, 0, 0, 0}),
            new decimal(new int[] {50, 0, 0, 0}),
            new decimal(new int[] {100, 0, 0, 0})};
            m_numericResHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericResHeight.Location = new Point(119, 355);
            m_numericResHeight.Maximum = new decimal(new int[] {100000,
                                                                     0,
                                                                     0,
                                                                     0});
            m_numericResHeight.MeasurementSystem = MeasurementSystem.Imperial;
            m_numericResHeight.Minimum = new decimal(new int[] {100,
                                                                     0,
                                                                     0,
                                                                     0});
            m_numericResHeight.MinimumSize = new Size(0, 20);
            m_numericResHeight.Name = "m_numericResHeight";
            m_numericResHeight.QuickMode = false;
            m_numericResHeight.ReadOnly = false;
            m_numericResHeight.Size = new Size(52, 20);
            m_numericResHeight.SizeButtons = new Size(20, 18);
            m_numericResHeight.TabIndex = 10;
            m_numericResHeight.TextAlign = HorizontalAlignment.Center;
            m_numericResHeight.UnitID = UnitID.Document;
            m_numericResHeight.UseUnitsFromSettings = false;
            m_numericResHeight.Value = new decimal(new int[] {2000,
                                                                     0,
                                                                     0,
                                                                     0});
            m_numericResHeight.ValueHidden = false;
            m_numericResHeight.VisibleButtons = false;
            m_numericResHeight.VisibleIncrementButton = true;
            m_numericResHeight.VisibleUnit = false;
            m_numericResHeight.ValueChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_numericResWidth
            // 
            m_numericResWidth.BackColor = Color.White;
            m_numericResWidth.BorderStyle = BorderStyle.Fixed3D;
            m_numericResWidth.DecimalPlaces = 2;
            m_numericResWidth.Empty = false;
            m_numericResWidth.Increment = new decimal(new int[] {
                                                                    100,
                                                                    0,
                                                                    0,
                                                                    0});
            m_numericResWidth.IncrementImperial = new decimal(new int[] {
                                                                            1,
                                                                            0,
                                                                            0,
                                                                            0});
            m_numericResWidth.IsIncrementOnMouseWheel = true;
            m_numericResWidth.ListIncrement = new decimal[] {
            new decimal(new int[] {1, 0, 0, 65536}), 
            new decimal(new int[] {5, 0, 0, 65536}), 
            new decimal(new int[] {1, 0, 0, 0}), 
            new decimal(new int[] {5, 0, 0, 0}), 
            new decimal(new int[] {10, 0, 0, 0}), 
            new decimal(new int[] {50, 0, 0, 0}), 
            new decimal(new int[] {100, 0, 0, 0})};
            m_numericResWidth.ListIncrementForImperialSystem = new string[] {
                                                                                "1/16\"", 
                                                                                "1/4\"", 
                                                                                "3/8\"", 
                                                                                "1/2\"", 
                                                                                "1\"", 
                                                                                "5\"", 
                                                                                "25\"", 
                                                                                "50\""};
            m_numericResWidth.Location = new Point(53, 355);
            m_numericResWidth.Maximum = new decimal(new int[] {
                                                                  100000,
                                                                  0,
                                                                  0,
                                                                  0});
            m_numericResWidth.MeasurementSystem = MeasurementSystem.Imperial;
            m_numericResWidth.Minimum = new decimal(new int[] {
                                                                  100,
                                                                  0,
                                                                  0,
                                                                  0});
            m_numericResWidth.MinimumSize = new Size(0, 20);
            m_numericResWidth.Name = "m_numericResWidth";
            m_numericResWidth.QuickMode = false;
            m_numericResWidth.ReadOnly = false;
            m_numericResWidth.Size = new Size(52, 20);
            m_numericResWidth.SizeButtons = new Size(20, 18);
            m_numericResWidth.TabIndex = 8;
            m_numericResWidth.TextAlign = HorizontalAlignment.Center;
            m_numericResWidth.UnitID = UnitID.Document;
            m_numericResWidth.UseUnitsFromSettings = false;
            m_numericResWidth.Value = new decimal(new int[] {
                                                                2000,
                                                                0,
                                                                0,
                                                                0});
            m_numericResWidth.ValueHidden = false;
            m_numericResWidth.VisibleButtons = false;
            m_numericResWidth.VisibleIncrementButton = true;
            m_numericResWidth.VisibleUnit = false;
            m_numericResWidth.ValueChanged += new EventHandler(SetResolutionHandler);
            m_numericResWidth.TextChanged += new EventHandler(m_numericResWidth_TextChanged);
            // 
            // m_labelX
            // 
            m_labelX.BackColor = Color.Transparent;
            m_labelX.Location = new Point(107, 358);
            m_labelX.Name = "m_labelX";
            m_labelX.Size = new Size(8, 12);
            m_labelX.TabIndex = 9;
            m_labelX.Text = "x";
            // 
            // m_groupBoxPictureSize
            // 
            m_groupBoxPictureSize.BoldHeader = true;
            m_groupBoxPictureSize.BottomBorderImage = null;
            m_groupBoxPictureSize.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxPictureSize.Controls.Add(m_radioButtonResA3);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonResA5);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonResA4);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes6);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonResCustom);
            m_groupBoxPictureSize.Controls.Add(m_numericResWidth);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes5);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes4);
            m_groupBoxPictureSize.Controls.Add(m_labelX);
            m_groupBoxPictureSize.Controls.Add(m_numericResHeight);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes3);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes2);
            m_groupBoxPictureSize.Controls.Add(m_radioButtonRes7);
            m_groupBoxPictureSize.DrawLeftLine = true;
            m_groupBoxPictureSize.Location = new Point(219, 0);
            m_groupBoxPictureSize.Name = "m_groupBoxPictureSize";
            m_groupBoxPictureSize.Size = new Size(193, 414);
            m_groupBoxPictureSize.TabIndex = 0;
            m_groupBoxPictureSize.TabStop = false;
            m_groupBoxPictureSize.Text = "Picture Size";
            m_groupBoxPictureSize.TextLocationX = 16;
            m_groupBoxPictureSize.TopBorderImage = null;
            m_groupBoxPictureSize.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_radioButtonResA3
            // 
            m_radioButtonResA3.BackColor = Color.Transparent;
            m_radioButtonResA3.Location = new Point(33, 274);
            m_radioButtonResA3.Name = "m_radioButtonResA3";
            m_radioButtonResA3.Size = new Size(155, 24);
            m_radioButtonResA3.AutoSize = false;
            m_radioButtonResA3.TabIndex = 13;
            m_radioButtonResA3.Text = "4960 x 3508 (A3)";
            m_radioButtonResA3.UseVisualStyleBackColor = false;
            m_radioButtonResA3.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonResA5
            // 
            m_radioButtonResA5.BackColor = Color.Transparent;
            m_radioButtonResA5.Location = new Point(33, 184);
            m_radioButtonResA5.Name = "m_radioButtonResA5";
            m_radioButtonResA5.Size = new Size(155, 24);
            m_radioButtonResA5.AutoSize = false;
            m_radioButtonResA5.TabIndex = 12;
            m_radioButtonResA5.Text = "2480 x 1754 (A5)";
            m_radioButtonResA5.UseVisualStyleBackColor = false;
            m_radioButtonResA5.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonResA4
            // 
            m_radioButtonResA4.BackColor = Color.Transparent;
            m_radioButtonResA4.Location = new Point(33, 214);
            m_radioButtonResA4.Name = "m_radioButtonResA4";
            m_radioButtonResA4.Size = new Size(155, 24);
            m_radioButtonResA4.AutoSize = false;
            m_radioButtonResA4.TabIndex = 11;
            m_radioButtonResA4.Text = "3508 x 2480 (A4)";
            m_radioButtonResA4.UseVisualStyleBackColor = false;
            m_radioButtonResA4.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_radioButtonRes7
            // 
            m_radioButtonRes7.BackColor = Color.Transparent;
            m_radioButtonRes7.Location = new Point(33, 244);
            m_radioButtonRes7.Name = "m_radioButtonRes7";
            m_radioButtonRes7.Size = new Size(155, 24);
            m_radioButtonRes7.AutoSize = false;
            m_radioButtonRes7.TabIndex = 5;
            m_radioButtonRes7.Text = "3840 x 2160 (4K UHD)";
            m_radioButtonRes7.UseVisualStyleBackColor = false;
            m_radioButtonRes7.CheckedChanged += new EventHandler(SetResolutionHandler);
            // 
            // m_groupBoxAA
            // 
            m_groupBoxAA.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_groupBoxAA.BoldHeader = true;
            m_groupBoxAA.BottomBorderImage = null;
            m_groupBoxAA.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxAA.Controls.Add(m_radioButtonAA2x);
            m_groupBoxAA.Controls.Add(m_radioButtonAANo);
            m_groupBoxAA.DrawLeftLine = true;
            m_groupBoxAA.Location = new Point(12, 8);
            m_groupBoxAA.Name = "m_groupBoxAA";
            m_groupBoxAA.Size = new Size(207, 65);
            m_groupBoxAA.TabIndex = 2;
            m_groupBoxAA.TabStop = false;
            m_groupBoxAA.Text = "Antialiasing";
            m_groupBoxAA.TextLocationX = 16;
            m_groupBoxAA.TopBorderImage = null;
            m_groupBoxAA.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxAA.Visible = false;
            // 
            // m_radioButtonAA2x
            // 
            m_radioButtonAA2x.BackColor = Color.Transparent;
            m_radioButtonAA2x.Checked = true;
            m_radioButtonAA2x.Location = new Point(32, 41);
            m_radioButtonAA2x.Name = "m_radioButtonAA2x";
            m_radioButtonAA2x.Size = new Size(187, 16);
            m_radioButtonAA2x.TabIndex = 1;
            m_radioButtonAA2x.TabStop = true;
            m_radioButtonAA2x.Text = "Graphics adapter AA*2";
            m_radioButtonAA2x.UseVisualStyleBackColor = false;
            // 
            // m_radioButtonAANo
            // 
            m_radioButtonAANo.BackColor = Color.Transparent;
            m_radioButtonAANo.Location = new Point(32, 16);
            m_radioButtonAANo.Name = "m_radioButtonAANo";
            m_radioButtonAANo.Size = new Size(191, 32);
            m_radioButtonAANo.TabIndex = 0;
            m_radioButtonAANo.Text = "Graphics adapter AA";
            m_radioButtonAANo.UseVisualStyleBackColor = false;
            // 
            // m_buttonBrowse
            // 
            m_buttonBrowse.AdvancedMode = false;
            m_buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonBrowse.AutoCheck = false;
            m_buttonBrowse.BackColor = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224))))); ;
            m_buttonBrowse.BackColorGradient = Color.White;
            m_buttonBrowse.BorderStyleLeft = BorderStyles.None;
            m_buttonBrowse.BorderStyleRight = BorderStyles.None;
            m_buttonBrowse.BottomColorGradient = Color.Empty;
            m_buttonBrowse.Checked = false;
            m_buttonBrowse.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));;
            m_buttonBrowse.Description = "";
            m_buttonBrowse.DisabledIcon = null;
            m_buttonBrowse.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_buttonBrowse.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonBrowse.Icon = null;
            m_buttonBrowse.IconMouseDown = null;
            m_buttonBrowse.IconMouseOver = null;
            m_buttonBrowse.IgnoreSkin = false;
            m_buttonBrowse.Location = new Point(588, 439);
            m_buttonBrowse.Name = "m_buttonBrowse";
            m_buttonBrowse.Orientation = Orientation.Horizontal;
            m_buttonBrowse.ShowDialogIndicator = false;
            m_buttonBrowse.ShowSettingsIndicator = false;
            m_buttonBrowse.Size = new Size(80, 22);
            m_buttonBrowse.Style = ButtonStyles.Advanced;
            m_buttonBrowse.TabIndex = 9;
            m_buttonBrowse.Text = "Browse...";
            m_buttonBrowse.TextAntiAlias = false;
            m_buttonBrowse.TextOffset = 0;
            m_buttonBrowse.UseVisualStyleBackColor = false;
            m_buttonBrowse.Click += new EventHandler(m_buttonBrowse_Click);
            // 
            // m_textBoxFileName
            // 
            m_textBoxFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_textBoxFileName.AutoSize = false;
            m_textBoxFileName.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_textBoxFileName.Location = new Point(25, 439);
            m_textBoxFileName.MinimumSize = new Size(557, 22);
            m_textBoxFileName.MaximumSize = new Size(557, 22);
            m_textBoxFileName.Name = "m_textBoxFileName";
            m_textBoxFileName.Size = new Size(557, 22);
            m_textBoxFileName.TabIndex = 8;
            m_textBoxFileName.Validating += new CancelEventHandler(this.m_textBoxFileName_Validating);
            // 
            // m_labelFileName
            // 
            m_labelFileName.Location = new Point(22, 420);
            m_labelFileName.Name = "m_labelFileName";
            m_labelFileName.Size = new Size(200, 16);
            m_labelFileName.TabIndex = 7;
            m_labelFileName.Text = "File name:";
            m_labelFileName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_buttonSavePicture
            // 
            m_buttonSavePicture.AdvancedMode = false;
            m_buttonSavePicture.Dock = DockStyle.Right;
            m_buttonSavePicture.AutoCheck = false;
            m_buttonSavePicture.BackColor = Color.Transparent;
            m_buttonSavePicture.BackColorGradient = Color.White;
            m_buttonSavePicture.BorderStyleLeft = BorderStyles.None;
            m_buttonSavePicture.BorderStyleRight = BorderStyles.None;
            m_buttonSavePicture.BottomColorGradient = Color.Empty;
            m_buttonSavePicture.Checked = false;
            m_buttonSavePicture.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));;
            m_buttonSavePicture.Description = "";
            m_buttonSavePicture.DialogResult = DialogResult.Cancel;
            m_buttonSavePicture.DisabledIcon = null;
            m_buttonSavePicture.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_buttonSavePicture.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonSavePicture.Icon = null;
            m_buttonSavePicture.IconMouseDown = null;
            m_buttonSavePicture.IconMouseOver = null;
            m_buttonSavePicture.IgnoreSkin = false;
            m_buttonSavePicture.Location = new Point(600, 6);
            m_buttonSavePicture.Name = "m_buttonSavePicture";
            m_buttonSavePicture.Orientation = Orientation.Horizontal;
            m_buttonSavePicture.ShowDialogIndicator = false;
            m_buttonSavePicture.ShowSettingsIndicator = false;
            m_buttonSavePicture.Size = new Size(80, 72);
            m_buttonSavePicture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            m_buttonSavePicture.TabIndex = 0;
            m_buttonSavePicture.Text = "Save Picture";
            m_buttonSavePicture.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSavePicture.TextAntiAlias = false;
            m_buttonSavePicture.TextOffset = 0;
            m_buttonSavePicture.UseVisualStyleBackColor = false;
            m_buttonSavePicture.Click += new EventHandler(m_buttonSavePicture_Click);
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));;
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_buttonCancel.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.Location = new Point(518, 6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(80, 72);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            m_buttonCancel.TabIndex = 1;
            m_buttonCancel.Text = "Close";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseVisualStyleBackColor = false;
            m_buttonCancel.Click += new EventHandler(m_buttonCancel_Click);
            // 
            // m_progressBar
            // 
            m_progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBar.Location = new Point(25, 472);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new Size(643, 14);
            m_progressBar.TabIndex = 6;
            // 
            // m_checkedListBoxViewpoints
            // 
            m_checkedListBoxViewpoints.BackColor = SystemColors.Window;
            m_checkedListBoxViewpoints.ContextMenuStrip = m_contextMenuStripViewpointsList;
            m_checkedListBoxViewpoints.FormattingEnabled = true;
            m_checkedListBoxViewpoints.CheckOnClick = true;
            m_checkedListBoxViewpoints.Location = new Point(25, 26);
            m_checkedListBoxViewpoints.Margin = new Padding(0);
            m_checkedListBoxViewpoints.Name = "m_checkedListBoxViewpoints";
            m_checkedListBoxViewpoints.Size = new Size(181, 349);
            m_checkedListBoxViewpoints.TabIndex = 0;
            m_checkedListBoxViewpoints.ItemCheck += new ItemCheckEventHandler(m_checkedListBoxViewpoints_ItemCheck);
            m_checkedListBoxViewpoints.SelectedIndexChanged += new EventHandler(m_checkedListBoxViewpoints_SelectedIndexChanged);
            m_checkedListBoxViewpoints.MouseDown += new MouseEventHandler(m_checkedListBoxViewpoints_MouseDown);
            // 
            // m_contextMenuStripViewpointsList
            // 
            m_contextMenuStripViewpointsList.Items.AddRange(new ToolStripItem[] {
            m_toolStripMenuItemCheckAllFavorites,
            m_toolStripMenuItemUncheckFavorites});
            m_contextMenuStripViewpointsList.Name = "m_contextMenuStripViewpointsList";
            m_contextMenuStripViewpointsList.Size = new Size(171, 48);
            m_contextMenuStripViewpointsList.Opening += new CancelEventHandler(m_contextMenuStripViewpointsList_Opening);
            // 
            // m_toolStripMenuItemCheckAllFavorites
            // 
            m_toolStripMenuItemCheckAllFavorites.Name = "m_toolStripMenuItemCheckAllFavorites";
            m_toolStripMenuItemCheckAllFavorites.Size = new Size(170, 22);
            m_toolStripMenuItemCheckAllFavorites.Text = "Check Favorites";
            m_toolStripMenuItemCheckAllFavorites.Click += new EventHandler(m_toolStripMenuItemCheckAllFavorites_Click);
            // 
            // m_toolStripMenuItemUncheckFavorites
            // 
            m_toolStripMenuItemUncheckFavorites.Name = "m_toolStripMenuItemUncheckFavorites";
            m_toolStripMenuItemUncheckFavorites.Size = new Size(170, 22);
            m_toolStripMenuItemUncheckFavorites.Text = "Uncheck Favorites";
            m_toolStripMenuItemUncheckFavorites.Click += new EventHandler(m_toolStripMenuItemUncheckFavorites_Click);
            // 
            // m_groupBoxViewpoints
            // 
            m_groupBoxViewpoints.BoldHeader = true;
            m_groupBoxViewpoints.BottomBorderImage = null;
            m_groupBoxViewpoints.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxViewpoints.Controls.Add(m_checkedListBoxViewpoints);
            m_groupBoxViewpoints.Controls.Add(m_labelUncheckFavorites);
            m_groupBoxViewpoints.Controls.Add(m_labelCheckAllFavorites);
            m_groupBoxViewpoints.DrawLeftLine = false;
            m_groupBoxViewpoints.Location = new Point(0, 0);
            m_groupBoxViewpoints.Name = "m_groupBoxViewpoints";
            m_groupBoxViewpoints.Size = new Size(219, 414);
            m_groupBoxViewpoints.TabIndex = 1;
            m_groupBoxViewpoints.TabStop = false;
            m_groupBoxViewpoints.Text = "Perspectives";
            m_groupBoxViewpoints.TextLocationX = 16;
            m_groupBoxViewpoints.TopBorderImage = null;
            m_groupBoxViewpoints.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_labelUncheckFavorites
            // 
            m_labelUncheckFavorites.ActiveLinkColor = Color.Blue;
            m_labelUncheckFavorites.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_labelUncheckFavorites.LinkColor = Color.Black;
            m_labelUncheckFavorites.Location = new Point(112, 375);
            m_labelUncheckFavorites.Name = "m_labelUncheckFavorites";
            m_labelUncheckFavorites.Size = new Size(101, 37);
            m_labelUncheckFavorites.TabIndex = 62;
            m_labelUncheckFavorites.TabStop = true;
            m_labelUncheckFavorites.Text = "Uncheck Favorites";
            m_labelUncheckFavorites.TextAlign = ContentAlignment.MiddleCenter;
            m_labelUncheckFavorites.VisitedLinkColor = Color.Blue;
            m_labelUncheckFavorites.Click += new EventHandler(m_labelUncheckFavorites_Click);
            // 
            // m_labelCheckAllFavorites
            // 
            m_labelCheckAllFavorites.ActiveLinkColor = Color.Blue;
            m_labelCheckAllFavorites.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_labelCheckAllFavorites.LinkColor = Color.Black;
            m_labelCheckAllFavorites.Location = new Point(12, 375);
            m_labelCheckAllFavorites.Name = "m_labelCheckAllFavorites";
            m_labelCheckAllFavorites.Size = new Size(94, 37);
            m_labelCheckAllFavorites.TabIndex = 61;
            m_labelCheckAllFavorites.TabStop = true;
            m_labelCheckAllFavorites.Text = "Check Favorites";
            m_labelCheckAllFavorites.TextAlign = ContentAlignment.MiddleCenter;
            m_labelCheckAllFavorites.VisitedLinkColor = Color.Blue;
            m_labelCheckAllFavorites.Click += new EventHandler(m_labelCheckAllFavorites_Click);
            // 
            // m_panelBottom
            // 
            m_panelBottom.Advanced3DBorder = false;
            m_panelBottom.BackColorGradient = Color.White;
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonSavePicture);
            m_panelBottom.Controls.Add(m_groupBoxAA);
            m_panelBottom.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));;
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_panelBottom.IgnoreSkin = false;
            m_panelBottom.IsCurrent = false;
            m_panelBottom.Location = new Point(0, 501);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.NeedPaintDeepness = false;
            m_panelBottom.Size = new Size(690, 84);
            m_panelBottom.TabIndex = 10;
            m_panelBottom.UseGradient = false;
            // 
            // m_panelRight
            // 
            m_panelRight.Controls.Add(m_groupBoxWatermark);
            m_panelRight.Controls.Add(m_groupBoxPictureEffect);
            m_panelRight.Controls.Add(m_groupBoxType);
            m_panelRight.Controls.Add(m_groupBoxImageQuality);
            m_panelRight.Location = new Point(410, 0);
            m_panelRight.Name = "m_panelRight";
            m_panelRight.Size = new Size(280, 414);
            m_panelRight.TabIndex = 11;
            // 
            // m_groupBoxWatermark
            // 
            m_groupBoxWatermark.BoldHeader = true;
            m_groupBoxWatermark.BottomBorderImage = null;
            m_groupBoxWatermark.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxWatermark.Controls.Add(m_buttonConfigureWatermark);
            m_groupBoxWatermark.Controls.Add(m_checkBoxAddWatermark);
            m_groupBoxWatermark.Dock = DockStyle.Top;
            m_groupBoxWatermark.DrawLeftLine = true;
            m_groupBoxWatermark.Location = new Point(0, 287);
            m_groupBoxWatermark.Name = "m_groupBoxWatermark";
            m_groupBoxWatermark.Size = new Size(280, 127);
            m_groupBoxWatermark.TabIndex = 9;
            m_groupBoxWatermark.TabStop = false;
            m_groupBoxWatermark.Text = "Image Watermark";
            m_groupBoxWatermark.TextLocationX = 16;
            m_groupBoxWatermark.TopBorderImage = null;
            m_groupBoxWatermark.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_buttonConfigureWatermark
            // 
            m_buttonConfigureWatermark.AdvancedMode = false;
            m_buttonConfigureWatermark.AutoCheck = false;
            m_buttonConfigureWatermark.BackColor = Color.Transparent;
            m_buttonConfigureWatermark.BackColorGradient = Color.White;
            m_buttonConfigureWatermark.BorderStyleLeft = BorderStyles.None;
            m_buttonConfigureWatermark.BorderStyleRight = BorderStyles.None;
            m_buttonConfigureWatermark.BottomColorGradient = Color.Empty;
            m_buttonConfigureWatermark.Checked = false;
            m_buttonConfigureWatermark.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));;
            m_buttonConfigureWatermark.Description = "";
            m_buttonConfigureWatermark.DisabledIcon = null;
            m_buttonConfigureWatermark.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_buttonConfigureWatermark.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonConfigureWatermark.Icon = null;
            m_buttonConfigureWatermark.IconMouseDown = null;
            m_buttonConfigureWatermark.IconMouseOver = null;
            m_buttonConfigureWatermark.IgnoreSkin = false;
            m_buttonConfigureWatermark.Location = new Point(172, 39);
            m_buttonConfigureWatermark.Name = "m_buttonConfigureWatermark";
            m_buttonConfigureWatermark.Orientation = Orientation.Horizontal;
            m_buttonConfigureWatermark.ShowDialogIndicator = false;
            m_buttonConfigureWatermark.ShowSettingsIndicator = false;
            m_buttonConfigureWatermark.Size = new Size(72, 72);
            m_buttonConfigureWatermark.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            m_buttonConfigureWatermark.TabIndex = 1;
            m_buttonConfigureWatermark.Text = "Configure...";
            m_buttonConfigureWatermark.TextAlign = ContentAlignment.BottomCenter;
            m_buttonConfigureWatermark.TextAntiAlias = false;
            m_buttonConfigureWatermark.TextOffset = 0;
            m_buttonConfigureWatermark.UseVisualStyleBackColor = false;
            m_buttonConfigureWatermark.Click += new EventHandler(m_buttonConfigureWatermark_Click);
            // 
            // m_checkBoxAddWatermark
            // 
            m_checkBoxAddWatermark.AutoSize = false;
            m_checkBoxAddWatermark.BackColor = Color.Transparent;
            m_checkBoxAddWatermark.Location = new Point(26, 37);
            m_checkBoxAddWatermark.Name = "m_checkBoxAddWatermark";
            m_checkBoxAddWatermark.Size = new Size(132, 80);
            m_checkBoxAddWatermark.TabIndex = 0;
            m_checkBoxAddWatermark.Text = "Add Watermark Image";
            m_checkBoxAddWatermark.UseVisualStyleBackColor = false;
            m_checkBoxAddWatermark.CheckedChanged += new EventHandler(m_checkBoxAddWatermark_CheckedChanged);
            // 
            // m_groupBoxPictureEffect
            // 
            m_groupBoxPictureEffect.BoldHeader = true;
            m_groupBoxPictureEffect.BottomBorderImage = null;
            m_groupBoxPictureEffect.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxPictureEffect.Controls.Add(m_comboBoxPictureEffect);
            m_groupBoxPictureEffect.Dock = DockStyle.Top;
            m_groupBoxPictureEffect.DrawLeftLine = true;
            m_groupBoxPictureEffect.Location = new Point(0, 202);
            m_groupBoxPictureEffect.Name = "m_groupBoxPictureEffect";
            m_groupBoxPictureEffect.Size = new Size(280, 85);
            m_groupBoxPictureEffect.TabIndex = 7;
            m_groupBoxPictureEffect.TabStop = false;
            m_groupBoxPictureEffect.Text = "Picture Effect";
            m_groupBoxPictureEffect.TextLocationX = 16;
            m_groupBoxPictureEffect.TopBorderImage = null;
            m_groupBoxPictureEffect.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_comboBoxPictureEffect
            // 
            m_comboBoxPictureEffect.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxPictureEffect.FormattingEnabled = true;
            m_comboBoxPictureEffect.Location = new Point(45, 40);
            m_comboBoxPictureEffect.Name = "m_comboBoxPictureEffect";
            m_comboBoxPictureEffect.Size = new Size(188, 21);
            m_comboBoxPictureEffect.TabIndex = 0;
            // 
            // m_groupBoxType
            // 
            m_groupBoxType.BoldHeader = true;
            m_groupBoxType.BottomBorderImage = null;
            m_groupBoxType.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxType.Controls.Add(m_radioButtonTypePng);
            m_groupBoxType.Controls.Add(m_radioButtonTypeJpeg);
            m_groupBoxType.Controls.Add(m_radioButtonTypeBitmap);
            m_groupBoxType.Dock = DockStyle.Top;
            m_groupBoxType.DrawLeftLine = true;
            m_groupBoxType.Location = new Point(0, 85);
            m_groupBoxType.Name = "m_groupBoxType";
            m_groupBoxType.Size = new Size(280, 117);
            m_groupBoxType.TabIndex = 6;
            m_groupBoxType.TabStop = false;
            m_groupBoxType.Text = "Type";
            m_groupBoxType.TextLocationX = 16;
            m_groupBoxType.TopBorderImage = null;
            m_groupBoxType.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_radioButtonTypePng
            // 
            m_radioButtonTypePng.BackColor = Color.Transparent;
            m_radioButtonTypePng.Location = new Point(84, 55);
            m_radioButtonTypePng.Name = "m_radioButtonTypePng";
            m_radioButtonTypePng.Size = new Size(149, 24);
            m_radioButtonTypePng.AutoSize = false;
            m_radioButtonTypePng.TabIndex = 2;
            m_radioButtonTypePng.Text = "PNG";
            m_radioButtonTypePng.UseVisualStyleBackColor = false;
            m_radioButtonTypePng.CheckedChanged += new EventHandler(ExtensionHandler);
            // 
            // m_radioButtonTypeJpeg
            // 
            m_radioButtonTypeJpeg.BackColor = Color.Transparent;
            m_radioButtonTypeJpeg.Checked = true;
            m_radioButtonTypeJpeg.Location = new Point(84, 25);
            m_radioButtonTypeJpeg.Name = "m_radioButtonTypeJpeg";
            m_radioButtonTypeJpeg.Size = new Size(149, 24);
            m_radioButtonTypeJpeg.AutoSize = false;
            m_radioButtonTypeJpeg.TabIndex = 1;
            m_radioButtonTypeJpeg.TabStop = true;
            m_radioButtonTypeJpeg.Text = "Jpeg";
            m_radioButtonTypeJpeg.UseVisualStyleBackColor = false;
            m_radioButtonTypeJpeg.CheckedChanged += new EventHandler(ExtensionHandler);
            // 
            // m_radioButtonTypeBitmap
            // 
            m_radioButtonTypeBitmap.BackColor = Color.Transparent;
            m_radioButtonTypeBitmap.Location = new Point(84, 82);
            m_radioButtonTypeBitmap.Name = "m_radioButtonTypeBitmap";
            m_radioButtonTypeBitmap.Size = new Size(149, 24);
            m_radioButtonTypeBitmap.AutoSize = false;
            m_radioButtonTypeBitmap.TabIndex = 0;
            m_radioButtonTypeBitmap.Text = "Bitmap";
            m_radioButtonTypeBitmap.UseVisualStyleBackColor = false;
            m_radioButtonTypeBitmap.CheckedChanged += new EventHandler(ExtensionHandler);
            // 
            // m_groupBoxImageQuality
            // 
            m_groupBoxImageQuality.BoldHeader = true;
            m_groupBoxImageQuality.BottomBorderImage = null;
            m_groupBoxImageQuality.BottomBorderType = SeparatedGroupBoxBorderTypes.Solid;
            m_groupBoxImageQuality.Controls.Add(m_comboBoxImageQuality);
            m_groupBoxImageQuality.Dock = DockStyle.Top;
            m_groupBoxImageQuality.DrawLeftLine = true;
            m_groupBoxImageQuality.Location = new Point(0, 0);
            m_groupBoxImageQuality.Name = "m_groupBoxImageQuality";
            m_groupBoxImageQuality.Size = new Size(280, 85);
            m_groupBoxImageQuality.TabIndex = 8;
            m_groupBoxImageQuality.TabStop = false;
            m_groupBoxImageQuality.Text = "Image Quality";
            m_groupBoxImageQuality.TextLocationX = 16;
            m_groupBoxImageQuality.TopBorderImage = null;
            m_groupBoxImageQuality.TopBorderType = SeparatedGroupBoxBorderTypes.Solid;
            // 
            // m_comboBoxImageQuality
            // 
            m_comboBoxImageQuality.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxImageQuality.FormattingEnabled = true;
            m_comboBoxImageQuality.Location = new Point(45, 40);
            m_comboBoxImageQuality.Name = "m_comboBoxImageQuality";
            m_comboBoxImageQuality.Size = new Size(188, 21);
            m_comboBoxImageQuality.TabIndex = 0;
            m_comboBoxImageQuality.ValueChanged += new EventHandler(m_comboBoxImageQuality_ValueChanged);
            // 
            // SavePictureForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(690, 585);
            Controls.Add(m_panelRight);
            Controls.Add(m_buttonBrowse);
            Controls.Add(m_groupBoxViewpoints);
            Controls.Add(m_progressBar);
            Controls.Add(m_labelFileName);
            Controls.Add(m_textBoxFileName);
            Controls.Add(m_groupBoxPictureSize);
            Controls.Add(m_panelBottom);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "SavePictureForm";
            Text = "Save Picture";
            FormClosing += new FormClosingEventHandler(SavePictureForm_Closing);
            KeyDown += new KeyEventHandler(SavePictureForm_KeyDown);
            m_groupBoxPictureSize.ResumeLayout(false);
            m_groupBoxAA.ResumeLayout(false);
            m_contextMenuStripViewpointsList.ResumeLayout(false);
            m_groupBoxViewpoints.ResumeLayout(false);
            m_panelBottom.ResumeLayout(false);
            m_panelRight.ResumeLayout(false);
            m_groupBoxWatermark.ResumeLayout(false);
            m_groupBoxPictureEffect.ResumeLayout(false);
            m_groupBoxType.ResumeLayout(false);
            m_groupBoxImageQuality.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Space on the focused list flips the selected item. It does nothing when no item is
        /// selected (index -1). Any toggle the list box makes on its own is reverted by ItemCheck,
        /// because m_authorizeCheck is false then.
        /// </summary>
        private void SavePictureForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && m_checkedListBoxViewpoints.Focused)
            {
                if (m_checkedListBoxViewpoints.SelectedIndex == -1) return;
                m_authorizeCheck = true;
                bool add = !m_checkedListBoxViewpoints.GetItemChecked(m_checkedListBoxViewpoints.SelectedIndex);
                m_checkedListBoxViewpoints.SetItemChecked(m_checkedListBoxViewpoints.SelectedIndex, add);
                m_authorizeCheck = false;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs the dialog as a standalone application on a single-threaded apartment thread,
            // as Windows Forms needs.
            Application.Run(new SavePictureForm());
        }

        private void m_textBoxFileName_Validating(object sender, EventArgs e)
        {
            SetImageBorders();
        }

        /// <summary>
        /// Reloads the button icons, the file-name font, the context-menu style and the
        /// progress-bar colour from the skin manager and colour schema. It runs whenever the
        /// file-name box validates.
        /// </summary>
        private void SetImageBorders()
        {
            m_buttonSavePicture.Icon = Get.SkinManager.GetIconById("Main\\savePicture.ico", 32);
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonConfigureWatermark.Icon = Get.SkinManager.GetIconById("Main\\settings_s24.ico", 24);
            m_textBoxFileName.Font = Get.SkinManager.GetDefaultFont(10, FontStyle.Regular);
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStripViewpointsList);
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
        }
        
        /// <summary>
        /// Sets the texts of context menus.
        /// </summary>
        private void SetContextMenusText()
        {
            m_toolStripMenuItemCheckAllFavorites.Text = ViewerStrings.CHECK_ALL_FAVORITES;
            m_toolStripMenuItemUncheckFavorites.Text = ViewerStrings.UNCHECK_FAVORITES;
        }

        /// <summary>
        /// Only the Custom choice makes the width and height boxes editable. The handler then
        /// reruns SetResolutionHandler with the Custom button as sender so the size follows the new
        /// state.
        /// </summary>
        private void m_radioButtonResCustom_CheckedChanged(object sender, EventArgs e)
        {
            m_numericResHeight.Enabled = m_radioButtonResCustom.Checked;
            m_numericResWidth.Enabled = m_radioButtonResCustom.Checked;
            SetResolutionHandler(m_radioButtonResCustom, e);
        }
        private bool IsAnyViewpointChecked
        {
            get
            {
                // True when at least one viewpoint in the list is checked.
                return m_checkedListBoxViewpoints.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// Nothing happens unless CanExportPictures agrees. Close stays enabled so the user can
        /// stop a running export.
        /// </summary>
        private void m_buttonSavePicture_Click(object sender, EventArgs e)
        {
            if (CanExportPictures())
            {
                // Reset so a cancel from an earlier run cannot stop this one.
                m_cancelPressed = false;
                try
                {
                    m_buttonSavePicture.Enabled = false;
                    m_groupBoxPictureSize.Enabled = false;
                    m_groupBoxAA.Enabled = false;
                    m_groupBoxType.Enabled = false;
                    m_groupBoxViewpoints.Enabled = false;
                    m_groupBoxPictureEffect.Enabled = false;
                    m_groupBoxWatermark.Enabled = false;
                    m_textBoxFileName.Enabled = false;
                    m_buttonBrowse.Enabled = false;

                    // Frees memory held by earlier work before the export allocates its bitmaps.
                    CollectGarbage();

                    ExportPictures(new CancelEventHandler(CheckCanceledHandler));
                }
                finally
                {
                    m_buttonSavePicture.Enabled = true;
                    m_groupBoxPictureSize.Enabled = true;
                    m_groupBoxAA.Enabled = true;
                    m_groupBoxType.Enabled = true;
                    m_groupBoxViewpoints.Enabled = true;
                    m_groupBoxPictureEffect.Enabled = true;
                    m_groupBoxWatermark.Enabled = true;
                    m_textBoxFileName.Enabled = true;
                    m_buttonBrowse.Enabled = true;
                }

                // Cancelling mid-export still closes the dialog, but through the base cancel path
                // instead of the OK path.
                if (m_cancelPressed)
                {
                    base.CancelButton_Click(sender, e);
                }
                else
                {
                    base.OkButton_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// ExportPictures runs on the UI thread, so DoEvents is what lets a Close click be handled
        /// between steps. The flag is then handed back through e.Cancel.
        /// </summary>
        private void CheckCanceledHandler(object sender, CancelEventArgs e)
        {
            Application.DoEvents();
            e.Cancel = m_cancelPressed;
        }

        /// <summary>
        /// Forces a full collection of every generation and waits for finalizers. Any exception is
        /// swallowed so a failure here never blocks the save.
        /// </summary>
        private void CollectGarbage()
        {
            try
            {
                GC.Collect(GC.MaxGeneration);
                GC.WaitForPendingFinalizers();
            }
            catch
            {
            }
        }

        private void ShowCurrentProjectMedia(string fileName)
        {
            // Goes through the operation manager by signature string, passing the file name and
            // this form.
            Get.OperationManager.Execute("void PritezaControls::ShowCurrentProjectMedia(string, Form)", new object[] { fileName , this});
        }

        /// <summary>
        /// Activates the viewpoint in the current room and fires the document update before asking
        /// the main form to refresh, so the refresh sees the new view.
        /// </summary>
        private void ActivateViewpoint(Viewpoint vp)
        {
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(vp, Get.CurRoom);
            Priteza.Datamodel.Document.Updator.FireUpdate();
            Get.OperationManager.Execute("void RefreshMainForm(void)", Array.Empty<object>());
        }

        public LevelViewAdapter ViewAdapter { get; }

        /// <summary>
        /// Changes the bitmap in place. With no selection, or a selection matching none of the
        /// known effect strings, the bitmap is left unchanged.
        /// </summary>
        private void ApplyFilter(Bitmap tmpBitmap)
        {
            if (m_comboBoxPictureEffect.SelectedItem == null) return;
            string selection = m_comboBoxPictureEffect.SelectedItem as string;
            using (new WaitCursor())
            {
                // A line drawing is made by edge detection, then inversion, then greyscale, in
                // that order.
                if (selection == ViewerStrings.LINEDRAWING)
                {
                    // edge-detect
                    PritezaImageFilter.EdgeDetectDifference(tmpBitmap, 0);
                    // invert
                    PritezaImageFilter.Invert(tmpBitmap);
                    // greyscale
                    PritezaImageFilter.GrayScale(tmpBitmap);
                }
                else if (selection == ViewerStrings.GRAYSCALE)
                {
                    PritezaImageFilter.GrayScale(tmpBitmap);
                }
                else if (selection == ViewerStrings.INVERT_COLOR)
                {
                    PritezaImageFilter.Invert(tmpBitmap);
                }
                else if (selection == ViewerStrings.MEAN_REMOVAL)
                {
                    PritezaImageFilter.MeanRemoval(tmpBitmap, 9);
                }
            }
        }

        /// <summary>
        /// Fires the Load event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The list is filled only after base.OnLoad, once the form's handle and controls
            // exist.
            base.OnLoad(e);
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            LoadViewpoints();

            m_imageQuality = Get.PritezaSettings.CurrentUserSettings.ImageQuality;
        }

        /// <summary>
        /// Fires the paint event for the first time when the form is displayed.
        /// </summary>
        protected override void OnFirstPaint()
        {
            base.OnFirstPaint();
            // Selecting the whole name means typing replaces the proposed file name instead of
            // appending to it.
            m_textBoxFileName.SelectAll();
            m_textBoxFileName.Focus();
        }

        private void m_numericResWidth_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clicking a viewpoint previews it by activating it, except during an export. Items that
        /// are not Viewpoint objects are ignored.
        /// </summary>
        private void m_checkedListBoxViewpoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_exportInProgress) return;
            Viewpoint vp = m_checkedListBoxViewpoints.SelectedItem as Viewpoint;
            if (vp == null) return;
            ActivateViewpoint(vp);
            // Right after an accepted check change, the update event is skipped once and the flag
            // is re-armed.
            if (!m_loadingViewpoint)
            {
                m_loadingViewpoint = true;
                return;
            }
            Get.DocumentManager.PerformUpdateViewPointsEvent();
        }

        /// <summary>
        /// Gate read by ItemCheck. Code sets it only around its own SetItemChecked calls, and every
        /// check change made while it is false is reverted.
        /// </summary>
        private bool m_authorizeCheck
        {
            get;
            set;
        }

        private void m_checkedListBoxViewpoints_MouseDown(object sender, MouseEventArgs e)
        {
            // Uses the current cursor position mapped to list coordinates, not e.Location.
            Point pt = m_checkedListBoxViewpoints.PointToClient(Cursor.Position);

            CheckedListBox box = sender as CheckedListBox;
            int i = box.SelectedIndex;
            if (i == -1) return;

            // Only the leftmost 16 pixels of the selected row count as the check box. For example,
            // a click at x = 8 toggles the item, while a click at x = 40 only selects it.
            Rectangle rect = m_checkedListBoxViewpoints.GetItemRectangle(i);
            rect.Width = 16;
            if (rect.Contains(pt))
            {
                m_authorizeCheck = true;
                bool add = !m_checkedListBoxViewpoints.GetItemChecked(i);
                m_checkedListBoxViewpoints.SetItemChecked(i, add);
                m_authorizeCheck = false;
                return;
            }
        }

        private void m_checkedListBoxViewpoints_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!m_authorizeCheck)
            {
                // Undoes any change the list box made by itself, such as its own click or Space
                // handling.
                e.NewValue = e.CurrentValue;
            }

            // Index -1 or a cleared flag means there is nothing to arm.
            if(!m_loadingViewpoint || e.Index == -1)
            {
                return;
            }
            m_loadingViewpoint = false;

        }

        /// <summary>
        /// Copies the watermark file, position, offsets, transparency and scale from the shared
        /// module properties into the Watermarker singleton.
        /// </summary>
        private static void SetWatermarkProperties()
        {
            Watermarker.Instance.WatermarkFilename = ModuleProperties.Instance.WatermarkFilename;
            Watermarker.Instance.Position = ModuleProperties.Instance.WatermarkPosition;
            Watermarker.Instance.OffsetX = ModuleProperties.Instance.WatermarkOffsetX;
            Watermarker.Instance.OffsetY = ModuleProperties.Instance.WatermarkOffsetY;
            Watermarker.Instance.Transparency = ModuleProperties.Instance.WatermarkTransparency;
            Watermarker.Instance.ScaleRatio = ModuleProperties.Instance.WatermarkScale;
        }
        
        private void m_checkBoxAddWatermark_CheckedChanged(object sender, EventArgs e)
        {
            // Stored at once in the shared module properties, not only in this dialog. The
            // Configure button is usable only while the box is checked.
            ModuleProperties.Instance.AddWatermark = m_checkBoxAddWatermark.Checked;
            m_buttonConfigureWatermark.Enabled = m_checkBoxAddWatermark.Checked;
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // During an export this only raises the flag that the cancel callbacks poll; otherwise
            // it closes through the base cancel handler.
            if (m_exportInProgress)
            {
                m_cancelPressed = true;
            }
            else
            {
                base.CancelButton_Click(this, e);
            }
        }
        
        /// <summary>
        /// Same polling as CheckCanceledHandler, for callers that want a bool.
        /// </summary>
        private bool IsCancelPressed()
        {
            Application.DoEvents();
            return m_cancelPressed;
        }

        private void m_toolStripMenuItemCheckAllFavorites_Click(object sender, EventArgs e)
        {
            checkFavoriteViewpoints(true);
        }

        private void m_toolStripMenuItemUncheckFavorites_Click(object sender, EventArgs e)
        {
            checkFavoriteViewpoints(false);
        }
        private void m_contextMenuStripViewpointsList_Opening(object sender, CancelEventArgs e)
        {
            m_toolStripMenuItemCheckAllFavorites.Visible = true;
            m_toolStripMenuItemCheckAllFavorites.Visible = true;
        }
        
        /// <summary>
        /// Walks the document's viewpoints, not the list, and sets only favorites. Favorites
        /// missing from the list, such as auto viewpoints disabled for the room, give index -1 and
        /// are skipped. Items that are not favorites keep their state.
        /// </summary>
        private void checkFavoriteViewpoints(bool check)
        {           
            foreach (Viewpoint vp in Get.Document.Viewpoints)
            {
                if (vp.Favorite)
                {
                    int index = m_checkedListBoxViewpoints.Items.IndexOf(vp);
                    if (index != -1)
                    {
                        m_authorizeCheck = true;
                        m_checkedListBoxViewpoints.SetItemChecked(index, check);
                        m_authorizeCheck = false;
                    }
                }
            }
        }

        private void m_labelCheckAllFavorites_Click(object sender, EventArgs e)
        {
            checkFavoriteViewpoints(true);
        }

        private void m_labelUncheckFavorites_Click(object sender, EventArgs e)
        {
            checkFavoriteViewpoints(false);
        }
        /// <summary>
        /// Maps 0 to 3 onto Low, Medium, High and VeryHigh; for example 2 gives High. Any other
        /// value throws, so the initial Low is never returned for bad input.
        /// </summary>
        private VisualizationEffectsQuality convertToEffectsQualityEnum(int value)
        {
            VisualizationEffectsQuality quality = VisualizationEffectsQuality.Low;
            switch (value)
            {
                case 0:
                    quality = VisualizationEffectsQuality.Low;
                    break;
                case 1:
                    quality = VisualizationEffectsQuality.Medium;
                    break;
                case 2:
                    quality = VisualizationEffectsQuality.High;
                    break;
                case 3:
                    quality = VisualizationEffectsQuality.VeryHigh;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            return quality;
        }
        
        /// <summary>
        /// Same mapping, but it reads the user setting directly instead of the copy in
        /// m_imageQuality, and throws for values outside 0 to 3.
        /// </summary>
        private VisualizationEffectsQuality GetEffectsQuality()
        {
            switch (Get.PritezaSettings.CurrentUserSettings.ImageQuality)
            {
                case 0:
                    return VisualizationEffectsQuality.Low;
                case 1:
                    return VisualizationEffectsQuality.Medium;
                case 2:
                    return VisualizationEffectsQuality.High;
                case 3:
                    return VisualizationEffectsQuality.VeryHigh;
                default:
                    throw new ArgumentOutOfRangeException("ImageQuality");
            }
        }
        #endregion
    }
}
