/*
 * Lets a user set the size, rotation and translation of a box texture mapping on a 3D object while
 * watching a live preview, then writes the mapping to that object on OK. SetObject must run before
 * the dialog is shown, because it keeps the caller's object and makes a working clone. Each edit
 * of a numeric field reapplies the mapping to that clone and renders a further clone of it. On
 * Shown and on Fit, the size fields are filled from the clone's bounding box and the translations
 * are zeroed. OK recomputes the mapping from the field values, applies it to the caller's object
 * and stores it in TextureBoxMappingParams.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Unit;
using Priteza.Geom3D.Objects3d;

namespace App.Encoding
{
    /// <summary>
    /// Dialog for adjusting mapping parameters called "Texture Box"
    /// </summary>
    public partial class TextureBoxMappingDialog : StandardDialog
    {
        #region Private data

        /// <summary>
        /// Degree-to-radian factor, because the rotation fields hold degrees; for example 90
        /// becomes 90 * π/180 ≈ 1.5708 before it reaches the mapping code.
        /// </summary>
        private const double toRad = Math.PI / 180.0;

        /// <summary>
        /// Snapshot of the three size fields, refreshed after a fit and after each size edit;
        /// proportional resizing scales from these values, not from the fields' live values.
        /// </summary>
        private decimal m_fHeight;
        private decimal m_fWidth;
        private decimal m_fLength;

        private Panel m_panelTop;
        /// <summary>
        /// The caller's object; in this class only the OK handler applies mapping to it.
        /// </summary>
        private Object3D m_object3DOrg;
        /// <summary>
        /// Working clone that absorbs every preview edit, so the caller's object is changed only on
        /// OK.
        /// </summary>
        private Object3D m_object3DToApply;
        /// <summary>
        /// Picks the OK path: true runs an ApplyMappingCommand, false rebuilds texture coordinates
        /// directly; preview edits always pass false.
        /// </summary>
        private bool m_applyMapping = true;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFitMapping;
        /// <summary>
        /// When checked, an edit to any one size scales all three sizes by the same ratio.
        /// </summary>
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonLock;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMapLenght;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMapHeight;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMapWidght;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationZ;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationX;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationZ;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationX;
        private Label m_labelLenght;
        private Label m_labelWidght;
        private Label m_labelHeight;
        private Label m_labelRotationZ;
        private Label m_labelRotationY;
        private Label m_labelRotationX;
        private Label m_labelTranslationZ;
        private Label m_labelTranslationY;
        private Label m_labelTranslationX;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TextureBoxMappingDialog"/> class.
        /// </summary>
        public TextureBoxMappingDialog()
        {

            // InitializeComponent must come first, because RegisterEvents places the preview host
            // into m_panelTop.
            InitializeComponent();
            RegisterEvents();

        }

        /// <summary>
        /// Sets the object with parameters for mapping.
        /// </summary>
        public void SetObject(Object3D object3D, bool ToApplyMapping = true)
        {
            m_applyMapping = ToApplyMapping;
            m_object3DOrg = object3D;
            m_object3DToApply = object3D.Clone();
        }

        /// <summary>
        /// Gets the object with applied mapping.
        /// </summary>
        public Object3D GetSourceObject()
        {
            return m_object3DOrg;
        }

        /// <summary>
        /// Registers the events used by this dialog.
        /// </summary>
        private void RegisterEvents()
        {
            // Uses m_panelTop created by InitializeComponent.
            InitializePreviewHost();
            m_buttonOk.Click += new EventHandler(m_buttonOk_Click);
            // The fit is deferred to Shown, so SetObject must have run by then, or the bounding
            // box is requested from a null object.
            this.Shown += new EventHandler(TextureBoxMappingDialog_Shown);
        }

        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            InitializeButtonIcons();
        }

        /// <summary>
        /// Initializes the button icons in case theme does not support icons.
        /// </summary>
        private void InitializeButtonIcons()
        {
            try
            {
                m_buttonLock.Icon = SkinManager.GetIconById(@"Main\locked.ico", 16);
                m_buttonLock.DisabledIcon = SkinManager.GetIconById(@"Main\locked_.ico", 16);
            }

            catch (Exception exception)
            {
                // A failed icon load is reported and does not stop the dialog from opening.
                ErrorManager.Report("TextureBoxMappingDialog::Constructor", "", exception, "", true);
            }
        }

        /// <summary>
        /// Handles the Click event for the Ok button.
        /// </summary>
        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // Recomputes the mapping from the field values for the original object; the preview
            // clone is not copied back.
            ApplyMapping(m_object3DOrg, m_applyMapping);
        }

        /// <summary>
        /// Handles the Shown event of the TextureBoxMappingDialog control.
        /// </summary>
        private void TextureBoxMappingDialog_Shown(object sender, EventArgs e)
        {
            // Zeroes rotations and translations so each showing starts unrotated and unmoved.
            ResetUserInterfaceButtons("Start");

            // Fits the sizes and maps the clone; the next line then renders it.
            CreateTextureBoxMappingPreview(m_object3DToApply);

            UpdatePreview(m_object3DToApply);
        }

        /// <summary>
        /// Resets the user interface buttons.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        private void ResetUserInterfaceButtons(string measurement)
        {
            // Any string other than "Start" leaves the fields unchanged.
            if (measurement == "Start")
            {
                m_numericRotationX.Value = 0.0M;
                m_numericRotationY.Value = 0.0M;
                m_numericRotationZ.Value = 0.0M;
                m_numericTranslationX.Value = 0.0M;
                m_numericTranslationY.Value = 0.0M;
                m_numericTranslationZ.Value = 0.0M;
            }
        }

        /// <summary>
        /// Creates the preview host and places it in the top panel.
        /// </summary>
        private void InitializePreviewHost()
        {
            m_previewHost = new Object3DViewerHost(true);
            m_panelTop.Controls.Add(m_previewHost);
            // Filling the panel makes the preview resize with it.
            m_previewHost.Dock = DockStyle.Fill;
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            m_numericMapLenght = new NumericUpDownEx();
            m_numericMapWidght = new NumericUpDownEx();
            m_numericMapHeight = new NumericUpDownEx();
            m_numericTranslationX = new NumericUpDownEx();
            m_numericTranslationY = new NumericUpDownEx();
            m_numericTranslationZ = new NumericUpDownEx();
            m_numericRotationZ = new NumericUpDownEx();
            this.m_numericRotationY = new NumericUpDownEx();
            this.m_numericRotationX = new NumericUpDownEx();
            this.m_panelTop = new Panel();
            this.m_buttonFitMapping = new AdvancedButton();
            this.m_labelLenght = new Label();
            this.m_labelWidght = new Label();
            this.m_labelHeight = new Label();
            this.m_labelRotationZ = new Label();
            this.m_labelRotationY = new Label();
            this.m_labelRotationX = new Label();
            this.m_labelTranslationZ = new Label();
            this.m_labelTranslationY = new Label();
            this.m_labelTranslationX = new Label();

            this.SuspendLayout();
            // 
            // m_numericMapLenght
            // 
            m_numericMapLenght.BackColor = System.Drawing.Color.White;
            m_numericMapLenght.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericMapLenght.DecimalPlaces = 1;
            m_numericMapLenght.Empty = false;
            m_numericMapLenght.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericMapLenght.ListIncrement = new decimal[]
        {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericMapLenght.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericMapLenght.Location = new System.Drawing.Point(76, 511);
            m_numericMapLenght.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericMapLenght.MeasurementSystem = MeasurementSystem.None;
            m_numericMapLenght.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            m_numericMapLenght.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericMapLenght.Name = "m_numericMapLenght";
            m_numericMapLenght.QuickMode = false;
            m_numericMapLenght.ReadOnly = false;
            m_numericMapLenght.Size = new System.Drawing.Size(133, 20);
            m_numericMapLenght.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericMapLenght.TabIndex = 7;
            m_numericMapLenght.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericMapLenght.UnitID = UnitID.None;
            m_numericMapLenght.UseUnitsFromSettings = true;
            m_numericMapLenght.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            m_numericMapLenght.VisibleButtons = true;
            m_numericMapLenght.VisibleIncrementButton = true;
            m_numericMapLenght.VisibleUnit = true;
            m_numericMapLenght.ValueChanged += new EventHandler(m_numericMapLenght_ValueChanged);
            // 
            // m_numericMapWidght
            // 
            m_numericMapWidght.BackColor = System.Drawing.Color.White;
            m_numericMapWidght.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericMapWidght.DecimalPlaces = 1;
            m_numericMapWidght.Empty = false;
            m_numericMapWidght.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericMapWidght.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericMapWidght.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericMapWidght.Location = new System.Drawing.Point(76, 485);
            m_numericMapWidght.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericMapWidght.MeasurementSystem = MeasurementSystem.None;
            m_numericMapWidght.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            m_numericMapWidght.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericMapWidght.Name = "m_numericMapWidght";
            m_numericMapWidght.QuickMode = false;
            m_numericMapWidght.ReadOnly = false;
            m_numericMapWidght.Size = new System.Drawing.Size(133, 20);
            m_numericMapWidght.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericMapWidght.TabIndex = 6;
            m_numericMapWidght.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericMapWidght.UnitID = UnitID.None;
            m_numericMapWidght.UseUnitsFromSettings = true;
            m_numericMapWidght.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            m_numericMapWidght.VisibleButtons = true;
            m_numericMapWidght.VisibleIncrementButton = true;
            m_numericMapWidght.VisibleUnit = true;
            m_numericMapWidght.ValueChanged += new EventHandler(m_numericMapWidght_ValueChanged);
            // 
            // m_numericMapHeight
            // 
            m_numericMapHeight.BackColor = System.Drawing.Color.White;
            m_numericMapHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericMapHeight.DecimalPlaces = 1;
            m_numericMapHeight.Empty = false;
            m_numericMapHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericMapHeight.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericMapHeight.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericMapHeight.Location = new System.Drawing.Point(76, 537);
            m_numericMapHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            m_numericMapHeight.MeasurementSystem = MeasurementSystem.None;
            m_numericMapHeight.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
            m_numericMapHeight.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericMapHeight.Name = "m_numericMapHeight";
            m_numericMapHeight.QuickMode = false;
            m_numericMapHeight.ReadOnly = false;
            m_numericMapHeight.Size = new System.Drawing.Size(133, 20);
            m_numericMapHeight.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericMapHeight.TabIndex = 8;
            m_numericMapHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericMapHeight.UnitID = UnitID.None;
            m_numericMapHeight.UseUnitsFromSettings = true;
            m_numericMapHeight.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            m_numericMapHeight.VisibleButtons = true;
            m_numericMapHeight.VisibleIncrementButton = true;
            m_numericMapHeight.VisibleUnit = true;
            m_numericMapHeight.ValueChanged += new EventHandler(m_numericMapHeight_ValueChanged);
            // 
            // m_numericTranslationX
            // 
            m_numericTranslationX.BackColor = System.Drawing.Color.White;
            m_numericTranslationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericTranslationX.DecimalPlaces = 1;
            m_numericTranslationX.Empty = false;
            m_numericTranslationX.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericTranslationX.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericTranslationX.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericTranslationX.Location = new System.Drawing.Point(562, 485);
            m_numericTranslationX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            m_numericTranslationX.MeasurementSystem = MeasurementSystem.None;
            m_numericTranslationX.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            m_numericTranslationX.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTranslationX.Name = "m_numericTranslationX";
            m_numericTranslationX.QuickMode = false;
            m_numericTranslationX.ReadOnly = false;
            m_numericTranslationX.Size = new System.Drawing.Size(134, 20);
            m_numericTranslationX.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTranslationX.TabIndex = 12;
            m_numericTranslationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericTranslationX.UnitID = UnitID.None;
            m_numericTranslationX.UseUnitsFromSettings = true;
            m_numericTranslationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTranslationX.VisibleButtons = true;
            m_numericTranslationX.VisibleIncrementButton = true;
            m_numericTranslationX.VisibleUnit = true;
            m_numericTranslationX.ValueChanged += new EventHandler(m_numericRotationX_ValueChanged);
            // 
            // m_numericTranslationY
            // 
            m_numericTranslationY.BackColor = System.Drawing.Color.White;
            m_numericTranslationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericTranslationY.DecimalPlaces = 1;
            m_numericTranslationY.Empty = false;
            m_numericTranslationY.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericTranslationY.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericTranslationY.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericTranslationY.Location = new System.Drawing.Point(562, 511);
            m_numericTranslationY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            m_numericTranslationY.MeasurementSystem = MeasurementSystem.None;
            m_numericTranslationY.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            m_numericTranslationY.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTranslationY.Name = "m_numericTranslationY";
            m_numericTranslationY.QuickMode = false;
            m_numericTranslationY.ReadOnly = false;
            m_numericTranslationY.Size = new System.Drawing.Size(134, 20);
            m_numericTranslationY.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTranslationY.TabIndex = 13;
            m_numericTranslationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericTranslationY.UnitID = UnitID.None;
            m_numericTranslationY.UseUnitsFromSettings = true;
            m_numericTranslationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTranslationY.VisibleButtons = true;
            m_numericTranslationY.VisibleIncrementButton = true;
            m_numericTranslationY.VisibleUnit = true;
            m_numericTranslationY.ValueChanged += new EventHandler(m_numericRotationX_ValueChanged);
            // 
            // m_numericTranslationZ
            // 
            m_numericTranslationZ.BackColor = System.Drawing.Color.White;
            m_numericTranslationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericTranslationZ.DecimalPlaces = 1;
            m_numericTranslationZ.Empty = false;
            m_numericTranslationZ.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericTranslationZ.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            65536}),
            new decimal(new int[] {
            5,
            0,
            0,
            65536}),
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            50,
            0,
            0,
            0}),
            new decimal(new int[] {
            100,
            0,
            0,
            0})};
            m_numericTranslationZ.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericTranslationZ.Location = new System.Drawing.Point(562, 537);
            m_numericTranslationZ.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            m_numericTranslationZ.MeasurementSystem = MeasurementSystem.None;
            m_numericTranslationZ.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            m_numericTranslationZ.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTranslationZ.Name = "m_numericTranslationZ";
            m_numericTranslationZ.QuickMode = false;
            m_numericTranslationZ.ReadOnly = false;
            m_numericTranslationZ.Size = new System.Drawing.Size(134, 20);
            m_numericTranslationZ.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTranslationZ.TabIndex = 14;
            m_numericTranslationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericTranslationZ.UnitID = UnitID.None;
            m_numericTranslationZ.UseUnitsFromSettings = true;
            m_numericTranslationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTranslationZ.VisibleButtons = true;
            m_numericTranslationZ.VisibleIncrementButton = true;
            m_numericTranslationZ.VisibleUnit = true;
            m_numericTranslationZ.ValueChanged += new EventHandler(m_numericRotationX_ValueChanged);
            // 
            // m_numericRotationZ
            // 
            m_numericRotationZ.BackColor = System.Drawing.Color.White;
            m_numericRotationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericRotationZ.DecimalPlaces = 0;
            m_numericRotationZ.Empty = false;
            m_numericRotationZ.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericRotationZ.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            30,
            0,
            0,
            0}),
            new decimal(new int[] {
            45,
            0,
            0,
            0}),
            new decimal(new int[] {
            90,
            0,
            0,
            0}),
            new decimal(new int[] {
            180,
            0,
            0,
            0})};
            m_numericRotationZ.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            m_numericRotationZ.Location = new System.Drawing.Point(325, 537);
            m_numericRotationZ.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            m_numericRotationZ.MeasurementSystem = MeasurementSystem.None;
            m_numericRotationZ.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            m_numericRotationZ.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericRotationZ.Name = "m_numericRotationZ";
            m_numericRotationZ.QuickMode = false;
            m_numericRotationZ.ReadOnly = false;
            m_numericRotationZ.Size = new System.Drawing.Size(134, 20);
            m_numericRotationZ.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericRotationZ.TabIndex = 11;
            m_numericRotationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericRotationZ.UnitID = UnitID.None;
            m_numericRotationZ.UseUnitsFromSettings = false;
            m_numericRotationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericRotationZ.VisibleButtons = true;
            m_numericRotationZ.VisibleIncrementButton = true;
            m_numericRotationZ.VisibleUnit = false;
            m_numericRotationZ.ValueChanged += new EventHandler(m_numericRotationX_ValueChanged);
            // 
            // m_numericRotationY
            // 
            this.m_numericRotationY.BackColor = System.Drawing.Color.White;
            this.m_numericRotationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotationY.DecimalPlaces = 0;
            this.m_numericRotationY.Empty = false;
            this.m_numericRotationY.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericRotationY.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            30,
            0,
            0,
            0}),
            new decimal(new int[] {
            45,
            0,
            0,
            0}),
            new decimal(new int[] {
            90,
            0,
            0,
            0}),
            new decimal(new int[] {
            180,
            0,
            0,
            0})};
            this.m_numericRotationY.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            this.m_numericRotationY.Location = new System.Drawing.Point(325, 511);
            this.m_numericRotationY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericRotationY.MeasurementSystem = MeasurementSystem.None;
            this.m_numericRotationY.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.m_numericRotationY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericRotationY.Name = "m_numericRotationY";
            this.m_numericRotationY.QuickMode = false;
            this.m_numericRotationY.ReadOnly = false;
            this.m_numericRotationY.Size = new System.Drawing.Size(134, 20);
            this.m_numericRotationY.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericRotationY.TabIndex = 10;
            this.m_numericRotationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotationY.UnitID = UnitID.None;
            this.m_numericRotationY.UseUnitsFromSettings = false;
            this.m_numericRotationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotationY.VisibleButtons = true;
            this.m_numericRotationY.VisibleIncrementButton = true;
            this.m_numericRotationY.VisibleUnit = false;
            this.m_numericRotationY.ValueChanged += new EventHandler(this.m_numericRotationX_ValueChanged);
            // 
            // m_numericRotationX
            // 
            this.m_numericRotationX.BackColor = System.Drawing.Color.White;
            this.m_numericRotationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotationX.DecimalPlaces = 0;
            this.m_numericRotationX.Empty = false;
            this.m_numericRotationX.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericRotationX.ListIncrement = new decimal[] {
            new decimal(new int[] {
            1,
            0,
            0,
            0}),
            new decimal(new int[] {
            5,
            0,
            0,
            0}),
            new decimal(new int[] {
            10,
            0,
            0,
            0}),
            new decimal(new int[] {
            30,
            0,
            0,
            0}),
            new decimal(new int[] {
            45,
            0,
            0,
            0}),
            new decimal(new int[] {
            90,
            0,
            0,
            0}),
            new decimal(new int[] {
            180,
            0,
            0,
            0})};
            this.m_numericRotationX.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            this.m_numericRotationX.Location = new System.Drawing.Point(325, 485);
            this.m_numericRotationX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericRotationX.MeasurementSystem = MeasurementSystem.None;
            this.m_numericRotationX.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.m_numericRotationX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericRotationX.Name = "m_numericRotationX";
            this.m_numericRotationX.QuickMode = false;
            this.m_numericRotationX.ReadOnly = false;
            this.m_numericRotationX.Size = new System.Drawing.Size(134, 20);
            this.m_numericRotationX.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericRotationX.TabIndex = 9;
            this.m_numericRotationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotationX.UnitID = UnitID.None;
            this.m_numericRotationX.UseUnitsFromSettings = false;
            this.m_numericRotationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotationX.VisibleButtons = true;
            this.m_numericRotationX.VisibleIncrementButton = true;
            this.m_numericRotationX.VisibleUnit = false;
            this.m_numericRotationX.ValueChanged += new EventHandler(this.m_numericRotationX_ValueChanged);
            // 
            // m_panelTop
            // 
            this.m_panelTop.Location = new System.Drawing.Point(12, 12);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(767, 463);
            this.m_panelTop.TabIndex = 15;
            // 
            // m_buttonFitMapping
            // 
            this.m_buttonFitMapping.AdvancedMode = false;
            this.m_buttonFitMapping.AutoCheck = false;
            this.m_buttonFitMapping.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitMapping.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFitMapping.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFitMapping.BorderStyleRight = BorderStyles.None;
            this.m_buttonFitMapping.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFitMapping.Checked = false;
            this.m_buttonFitMapping.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFitMapping.Description = "";
            this.m_buttonFitMapping.DisabledIcon = null;
            this.m_buttonFitMapping.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitMapping.Icon = null;
            this.m_buttonFitMapping.IconMouseDown = null;
            this.m_buttonFitMapping.IconMouseOver = null;
            this.m_buttonFitMapping.Location = new System.Drawing.Point(705, 485);
            this.m_buttonFitMapping.Name = "m_buttonFitMapping";
            this.m_buttonFitMapping.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFitMapping.ShowDialogIndicator = false;
            this.m_buttonFitMapping.ShowSettingsIndicator = false;
            this.m_buttonFitMapping.Size = new System.Drawing.Size(74, 72);
            this.m_buttonFitMapping.Style = ButtonStyles.Office2003;
            this.m_buttonFitMapping.TabIndex = 15;
            this.m_buttonFitMapping.Text = "Fit";
            this.m_buttonFitMapping.TextOffset = 0;
            this.m_buttonFitMapping.UseVisualStyleBackColor = false;
            this.m_buttonFitMapping.Click += new EventHandler(this.m_buttonFitMapping_Click);
            // 
            // m_labelLenght
            // 
            m_labelLenght.Location = new System.Drawing.Point(13, 515);
            m_labelLenght.Name = "m_labelLenght";
            m_labelLenght.Size = new System.Drawing.Size(57, 13);
            m_labelLenght.TabIndex = 17;
            m_labelLenght.Text = "Thickness";
            // 
            // m_labelWidght
            // 
            m_labelWidght.Location = new System.Drawing.Point(13, 489);
            m_labelWidght.Name = "m_labelWidght";
            m_labelWidght.Size = new System.Drawing.Size(56, 13);
            m_labelWidght.TabIndex = 18;
            m_labelWidght.Text = "Width";
            // 
            // m_labelHeight
            // 
            m_labelHeight.Location = new System.Drawing.Point(13, 541);
            m_labelHeight.Name = "m_labelHeight";
            m_labelHeight.Size = new System.Drawing.Size(56, 13);
            m_labelHeight.TabIndex = 19;
            m_labelHeight.Text = "Height";
            // 
            // m_labelRotationZ
            // 
            m_labelRotationZ.Location = new System.Drawing.Point(243, 541);
            m_labelRotationZ.Name = "m_labelRotationZ";
            m_labelRotationZ.Size = new System.Drawing.Size(76, 13);
            m_labelRotationZ.TabIndex = 22;
            m_labelRotationZ.Text = "Rotation Z";
            m_labelRotationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelRotationY
            // 
            m_labelRotationY.Location = new System.Drawing.Point(243, 515);
            m_labelRotationY.Name = "m_labelRotationY";
            m_labelRotationY.Size = new System.Drawing.Size(76, 13);
            m_labelRotationY.TabIndex = 21;
            m_labelRotationY.Text = "Rotation Y";
            m_labelRotationY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelRotationX
            // 
            m_labelRotationX.Location = new System.Drawing.Point(243, 489);
            m_labelRotationX.Name = "m_labelRotationX";
            m_labelRotationX.Size = new System.Drawing.Size(76, 13);
            m_labelRotationX.TabIndex = 20;
            m_labelRotationX.Text = "Rotation X";
            m_labelRotationX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelTranslationZ
            // 
            m_labelTranslationZ.Location = new System.Drawing.Point(465, 541);
            m_labelTranslationZ.Name = "m_labelTranslationZ";
            m_labelTranslationZ.Size = new System.Drawing.Size(91, 13);
            m_labelTranslationZ.TabIndex = 25;
            m_labelTranslationZ.Text = "Translation Z";
            m_labelTranslationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelTranslationY
            // 
            m_labelTranslationY.Location = new System.Drawing.Point(465, 515);
            m_labelTranslationY.Name = "m_labelTranslationY";
            m_labelTranslationY.Size = new System.Drawing.Size(91, 13);
            m_labelTranslationY.TabIndex = 24;
            m_labelTranslationY.Text = "Translation Y";
            m_labelTranslationY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelTranslationX
            // 
            m_labelTranslationX.Location = new System.Drawing.Point(465, 489);
            m_labelTranslationX.Name = "m_labelTranslationX";
            m_labelTranslationX.Size = new System.Drawing.Size(91, 13);
            m_labelTranslationX.TabIndex = 23;
            m_labelTranslationX.Text = "Translation X";
            m_labelTranslationX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonLock
            // 
            m_buttonLock = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonLock.AdvancedMode = true;
            m_buttonLock.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            m_buttonLock.AutoCheck = true;
            m_buttonLock.BackColor = System.Drawing.Color.Transparent;
            m_buttonLock.BackColorGradient = System.Drawing.Color.White;
            m_buttonLock.BorderStyleLeft = BorderStyles.None;
            m_buttonLock.BorderStyleRight = BorderStyles.None;
            m_buttonLock.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonLock.Checked = false;
            m_buttonLock.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonLock.Description = "Proportional resizing";
            m_buttonLock.DisabledIcon = null;
            m_buttonLock.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonLock.Icon = null;
            m_buttonLock.IconMouseDown = null;
            m_buttonLock.IconMouseOver = null;
            m_buttonLock.Location = new System.Drawing.Point(215, 485);
            m_buttonLock.Name = "m_buttonLock";
            m_buttonLock.Orientation = Orientation.Horizontal;
            m_buttonLock.ShowDialogIndicator = false;
            m_buttonLock.ShowSettingsIndicator = false;
            m_buttonLock.Size = new System.Drawing.Size(22, 72);
            m_buttonLock.Style = ButtonStyles.Office2003NoBorders;
            m_buttonLock.TabIndex = 46;
            m_buttonLock.TextOffset = 0;
            m_buttonLock.UseVisualStyleBackColor = false;
            // 
            // TextureBoxMappingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 652);
            this.Controls.Add(m_buttonLock);
            this.Controls.Add(this.m_numericMapWidght);
            this.Controls.Add(m_labelWidght);
            this.Controls.Add(m_labelTranslationZ);
            this.Controls.Add(m_labelTranslationY);
            this.Controls.Add(m_labelTranslationX);
            this.Controls.Add(m_labelRotationZ);
            this.Controls.Add(m_labelRotationY);
            this.Controls.Add(m_labelRotationX);
            this.Controls.Add(m_labelHeight);
            this.Controls.Add(m_labelLenght);
            this.Controls.Add(this.m_buttonFitMapping);
            this.Controls.Add(this.m_panelTop);
            this.Controls.Add(this.m_numericRotationZ);
            this.Controls.Add(this.m_numericRotationY);
            this.Controls.Add(this.m_numericRotationX);
            this.Controls.Add(this.m_numericTranslationZ);
            this.Controls.Add(this.m_numericTranslationY);
            this.Controls.Add(this.m_numericTranslationX);
            this.Controls.Add(this.m_numericMapHeight);
            this.Controls.Add(this.m_numericMapLenght);
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "TextureBoxMappingDialog";
            this.Text = "Setup Texture Mapping";
            this.Controls.SetChildIndex(this.m_numericMapLenght, 0);
            this.Controls.SetChildIndex(this.m_numericMapHeight, 0);
            this.Controls.SetChildIndex(this.m_numericTranslationX, 0);
            this.Controls.SetChildIndex(this.m_numericTranslationY, 0);
            this.Controls.SetChildIndex(this.m_numericTranslationZ, 0);
            this.Controls.SetChildIndex(this.m_numericRotationX, 0);
            this.Controls.SetChildIndex(this.m_numericRotationY, 0);
            this.Controls.SetChildIndex(this.m_numericRotationZ, 0);
            this.Controls.SetChildIndex(this.m_panelTop, 0);
            this.Controls.SetChildIndex(this.m_buttonFitMapping, 0);
            this.Controls.SetChildIndex(m_labelLenght, 0);
            this.Controls.SetChildIndex(m_labelHeight, 0);
            this.Controls.SetChildIndex(m_labelRotationX, 0);
            this.Controls.SetChildIndex(m_labelRotationY, 0);
            this.Controls.SetChildIndex(m_labelRotationZ, 0);
            this.Controls.SetChildIndex(m_labelTranslationX, 0);
            this.Controls.SetChildIndex(m_labelTranslationY, 0);
            this.Controls.SetChildIndex(m_labelTranslationZ, 0);
            this.Controls.SetChildIndex(m_labelWidght, 0);
            this.Controls.SetChildIndex(this.m_numericMapWidght, 0);
            this.Controls.SetChildIndex(m_buttonLock, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets or sets the texture box parameters.
        /// </summary>
        public TextureMappingInfo TextureBoxMappingParams { get; set; }

        /// <summary>
        /// Applies the mapping.
        /// </summary>
        private void ApplyMapping(Object3D object3DToApply, bool ToApplyMapping)
        {
            // Sizes and translations pass through in field units; only the rotations below are
            // converted.
            double lengthOfMap = (double)m_numericMapLenght.Value;
            double widthOfMap = (double)m_numericMapWidght.Value;
            double heightOfMap = (double)m_numericMapHeight.Value;

            // Rotate Angles as Radians
            double rotationX = (double)m_numericRotationX.Value * toRad;
            double rotationY = (double)m_numericRotationY.Value * toRad;
            double rotationZ = (double)m_numericRotationZ.Value * toRad;
            double translationX = (double)m_numericTranslationX.Value;
            double translationY = (double)m_numericTranslationY.Value;
            double translationZ = (double)m_numericTranslationZ.Value;

            // Stored on every call, including preview edits, so it holds the values most recently
            // applied to either object.
            TextureBoxMappingParams = new TextureMappingInfo(lengthOfMap,
                                                             widthOfMap,
                                                             heightOfMap,
                                                             rotationX,
                                                             rotationY,
                                                             rotationZ,
                                                             translationX,
                                                             translationY,
                                                             translationZ);

            // true: mapping runs as a command through Invoke(true); false: texture coordinates are
            // rebuilt in place.
            if (ToApplyMapping)
            {
                ApplyMappingCommand applyMappingCommand = new ApplyMappingCommand(object3DToApply,
                    lengthOfMap, widthOfMap,
                    heightOfMap, rotationX,
                    rotationY, rotationZ,
                    translationX, translationY,
                    translationZ);
                applyMappingCommand.Invoke(true);
            }
            else
            {
                // Visits each material object; geometry that is not an IndexedFaceSet is skipped
                // and gets no coordinates.
                object3DToApply.ForeachMaterialObject<object>(delegate(MaterialObejct3D materialObject3D,
                    object o)
                {
                    IndexedFaceSet indexedFaceSet = materialObject3D.Geometry as IndexedFaceSet;
                    if (indexedFaceSet != null)
                        TextureCoordinateBuilder.ApplyBoxMapping(indexedFaceSet, lengthOfMap,
                            widthOfMap,
                            heightOfMap, rotationX,
                            rotationY, rotationZ,
                            translationX,
                            translationY,
                            translationZ);
                }, null);
            }
        }

        /// <summary>
        /// Shared by all three rotation fields and all three translation fields: it remaps the
        /// clone, then refreshes the preview.
        /// </summary>
        private void m_numericRotationX_ValueChanged(object sender, EventArgs e)
        {
            ApplyMapping(m_object3DToApply, false);
            UpdatePreview(m_object3DToApply);
        }

        /// <summary>
        /// Shows a copy of the given object in the preview.
        /// </summary>
        private void UpdatePreview(Object3D object3D)
        {
            // The viewer receives a clone of the working object, not the object itself.
            m_previewHost.SetObjectToRender(object3D.Clone());
        }

        /// <summary>
        /// Refits the sizes to the bounding box and zeroes the translations; rotations keep their
        /// current values.
        /// </summary>
        private void m_buttonFitMapping_Click(object sender, EventArgs e)
        {
            CreateTextureBoxMappingPreview(m_object3DToApply);
            UpdatePreview(m_object3DToApply);
        }



        /// <summary>
        /// Creates the texture box mapping preview.
        /// </summary>
        private void CreateTextureBoxMappingPreview(Object3D Object3DToApply)
        {
            BoundingBox boundingBox = Object3DToApply.CalculateBoundingBox();

            // Setup dimensions (swap where necessary because we will use rectangle)
            m_numericMapLenght.Value = (decimal)boundingBox.SizeY;
            // Length takes the Y extent and width takes the X extent; for example, a box 200 wide
            // in X and 80 deep in Y gives width 200, length 80 (labelled Thickness) and height
            // from Z.
            m_numericMapWidght.Value = (decimal)boundingBox.SizeX;
            m_numericMapHeight.Value = (decimal)boundingBox.SizeZ;

            // Setup initial translation
            m_numericTranslationX.Value = 0;
            m_numericTranslationY.Value = 0;
            m_numericTranslationZ.Value = 0;
            // Snapshot taken after the fit, so a later locked resize scales from the fitted sizes.
            AddNoDimensionsValuesPreservationCounter();
            ApplyMapping(Object3DToApply, false);
        }





        /// <summary>
        /// Flow is the same for all three size fields: optional proportional scaling, then a new
        /// snapshot, remap and preview.
        /// </summary>
        private void m_numericMapWidght_ValueChanged(object sender, EventArgs args)
        {
            // With the lock on, the ratio is new width over snapshot width; for example, snapshot
            // width/length/height 100/50/20 with width set to 150 gives 1.5 and sizes 150/75/30.
            if (m_buttonLock.Checked)
            {
                ApplyNoDimensionsValuesPreservationRule(m_fWidth, m_numericMapWidght.Value);
            }

            // Re-snapshot so the next locked edit measures its ratio from these values.
            AddNoDimensionsValuesPreservationCounter();
            ApplyMapping(m_object3DToApply, false);
            UpdatePreview(m_object3DToApply);

        }

        /// <summary>
        /// Ratio of new value to snapshot value; an old value of zero gives 1, which resets all
        /// sizes to the snapshot, so a width snapshot of 0 edited to 40 goes back to 0.
        /// </summary>
        private void ApplyNoDimensionsValuesPreservationRule(decimal oldValue, decimal newValue)
        {
            decimal changingParameter = 1.0M;
            if (oldValue != 0.0M)
            {
                changingParameter = newValue / oldValue;
            }
            ApplyNoDimensionsValuesPreservationRule(changingParameter);
        }

        /// <summary>
        /// Each size is scaled from its snapshot, not from its current field, so a single ratio
        /// applies evenly to all three.
        /// </summary>
        private void ApplyNoDimensionsValuesPreservationRule(decimal changingParameter)
        {
            m_numericMapWidght.Value = m_fWidth * changingParameter;
            m_numericMapLenght.Value = m_fLength * changingParameter;
            m_numericMapHeight.Value = m_fHeight * changingParameter;
        }


        private void m_numericMapHeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_buttonLock.Checked)
            {
                // Ratio is taken against the height snapshot.
                ApplyNoDimensionsValuesPreservationRule(m_fHeight, m_numericMapHeight.Value);
            }

            AddNoDimensionsValuesPreservationCounter();
            ApplyMapping(m_object3DToApply, false);
            UpdatePreview(m_object3DToApply);



        }

        private void m_numericMapLenght_ValueChanged(object sender, EventArgs e)
        {

            if (m_buttonLock.Checked)
            {
                // Ratio is taken against the length snapshot.
                ApplyNoDimensionsValuesPreservationRule(m_fLength, m_numericMapLenght.Value);
            }

            AddNoDimensionsValuesPreservationCounter();
            ApplyMapping(m_object3DToApply, false);
            UpdatePreview(m_object3DToApply);

        }

        /// <summary>
        /// Copies the three current sizes into the snapshot fields that the proportional rule
        /// divides by.
        /// </summary>
        private void AddNoDimensionsValuesPreservationCounter()
        {
            m_fHeight = m_numericMapHeight.Value;
            m_fLength = m_numericMapLenght.Value;
            m_fWidth = m_numericMapWidght.Value;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; base disposal runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
