/*
 * Implements a resizable import dialog that previews a 3D object, takes a file name, edits the
 * object's width, thickness and height, offers rotation from a context menu, and lists import
 * problems. Initialize builds every control, wires its events to handlers, and docks three panels:
 * the viewer fills the top, and the error log sits above the size and file-name panel at the
 * bottom. Each time the dialog becomes visible, ResetDialog clears the current object and the
 * viewer, reloads the last file name and the proportions flag from ImportSettings, and empties the
 * error log. Objects are shown through CurrentObject, which hands the viewer a clone and switches
 * the cursor. Import code reports problems through the public AddMessage, which reveals the error
 * panel and appends one formatted line per message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Priteza;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Unit;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace App.Import
{
	public partial class ImportDialog : Priteza.Framework.UI.StandardDialog
	{
		/// <summary>
		/// Store supplied by the caller and handed back unchanged through the public Source
		/// property.
		/// </summary>
		private IObjectStore m_source;
		/// <summary>
		/// Created first in Initialize, because the error provider is registered with this
		/// container when it is constructed.
		/// </summary>
		private System.ComponentModel.IContainer m_components;

		/// <summary>
		/// Backing field for CurrentObject. Assigning it through that property also updates the
		/// viewer and its cursor, while writing this field directly leaves the viewer showing
		/// whatever it had before.
		/// </summary>
		private Object3D m_object3D;
		/// <summary>
		/// Declared as CheckBox but created in Initialize as the skinned AdvancedCheckBox, so
		/// members beyond CheckBox need a cast through this field.
		/// </summary>
		private CheckBox m_checkBoxKeepProportions;
		/// <summary>
		/// Puts the blinking icon beside m_labelError; AddMessage sets its text, so the icon
		/// carries only the newest message.
		/// </summary>
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.GroupBox m_groupBoxSize;
		/// <summary>
		/// The three size fields get the same setup in Initialize (0.1 step, 0.001 to 1000000
		/// range, units from settings); they differ only in location, tab order and ValueChanged
		/// handler.
		/// </summary>
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownExThickness;
		private Label m_labelThickness;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownExHeight;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownExWidth;
		private Label m_labelHeight;
		private Label m_labelWidth;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxFileName;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBrowse;
		private Panel m_panelObjectViewer;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonResetSize;
		/// <summary>
		/// Bottom-docked log panel; its height is either 128 (restored) or the rich text box's top
		/// Y (collapsed, header row only).
		/// </summary>
		private Panel m_panelError;
		private Panel m_panelInfo;
		private RichTextBox m_richTextBoxErrors;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonResizeErrorPanel;
		/// <summary>
		/// Its six items are, in order, the three axis rotations, reset transformations, a
		/// separator and reset camera.
		/// </summary>
		private System.Windows.Forms.ContextMenu m_contextMenu3DViewer;
		private System.Windows.Forms.MenuItem m_menuItemRotateX;
		private System.Windows.Forms.MenuItem m_menuItemRotateZ;
		private System.Windows.Forms.MenuItem m_menuItemRotateY;
		private System.Windows.Forms.MenuItem m_menuItemResetTransform;
		private System.Windows.Forms.MenuItem m_menuItemResetCamera;
		private System.Windows.Forms.MenuItem m_menuItemSeparator;
        /// <summary>
        /// The null initializer is replaced in Initialize, which must run before AddMessage or
        /// ClearErrors touch this label.
        /// </summary>
        private Label m_labelError = null;
        /// <summary>
        /// Starts as Point.Empty, that is (0, 0), and is returned as is by LastMousePosition.
        /// </summary>
        private System.Drawing.Point m_mousePosition = System.Drawing.Point.Empty;
		/// <summary>
		/// Created by its field initializer, before the constructor body runs, so Transform never
		/// returns an unset field.
		/// </summary>
		private Matrix4D m_transform = new Matrix4D();

		/// <summary>
		/// Only builds the controls. The object, settings and error log are set up when the dialog
		/// becomes visible, in OnVisibleChanged.
		/// </summary>
		public ImportDialog()
		{
			Initialize();
		}

		public IObjectStore Source
		{
			get { return m_source; }
			set { m_source = value; }
		}

		/// <summary>
		/// Setting null clears the viewer and shows the stop cursor. A non-null object is stored as
		/// given, and the viewer receives the result of Clone() instead of the stored instance.
		/// </summary>
		private Priteza.Geom3D.Objects3d.Object3D CurrentObject
		{
			get { return m_object3D; }
			set
			{
				m_object3D = value;

				if (m_object3D == null)
				{
					m_object3DViewer.SetObjectToRender(null);
					m_object3DViewer.Cursor = SkinManager.GetCursorById("stop.cur");
				}
				else
				{
					m_object3DViewer.SetObjectToRender(m_object3D.Clone());
					m_object3DViewer.Cursor = SkinManager.GetCursorById("Cursor_18.cur");
				}
			}
		}

		/// <summary>
		/// Creates every control first, then suspends layout on the containers and the form so that
		/// the many property changes cause no repeated layout passes. It then sets properties and
		/// event handlers per control, and finally resumes layout once.
		/// </summary>
		private void Initialize()
		{
			m_components = new System.ComponentModel.Container();

			this.m_panelInfo = new System.Windows.Forms.Panel();
			this.m_groupBoxSize = new System.Windows.Forms.GroupBox();
			this.m_buttonResetSize = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_checkBoxKeepProportions = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_labelThickness = new System.Windows.Forms.Label();
			this.m_labelHeight = new System.Windows.Forms.Label();
			this.m_labelWidth = new System.Windows.Forms.Label();
			this.m_numericUpDownExThickness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericUpDownExHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericUpDownExWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_textBoxFileName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_buttonBrowse = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelObjectViewer = new System.Windows.Forms.Panel();
			this.m_object3DViewer = new Object3DViewerHost(false);
			// Passing m_components registers the provider with the container at construction.
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(m_components);
			this.m_panelError = new System.Windows.Forms.Panel();
			this.m_richTextBoxErrors = new System.Windows.Forms.RichTextBox();
			this.m_buttonResizeErrorPanel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_labelError = new System.Windows.Forms.Label();
			this.m_contextMenu3DViewer = new System.Windows.Forms.ContextMenu();
			this.m_menuItemRotateX = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemRotateY = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemRotateZ = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemResetTransform = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemSeparator = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemResetCamera = new Priteza.Framework.UI.AdvancedMenuItem();
			// Each SuspendLayout here pairs with a ResumeLayout at the end of the method; the two
			// sets must stay balanced.
			this.m_panelInfo.SuspendLayout();
			this.m_groupBoxSize.SuspendLayout();
			this.m_panelObjectViewer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.m_panelError.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelInfo
			// 
			this.m_panelInfo.Controls.Add(this.m_groupBoxSize);
			this.m_panelInfo.Controls.Add(this.m_textBoxFileName);
			this.m_panelInfo.Controls.Add(this.m_buttonBrowse);
			// Docked to the bottom edge. Which of the two bottom panels sits lowest is decided by
			// the SetChildIndex calls near the end of this method, not by the Location given here.
			this.m_panelInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelInfo.Location = new System.Drawing.Point(0, 353);
			this.m_panelInfo.Name = "m_panelInfo";
			this.m_panelInfo.Size = new System.Drawing.Size(520, 128);
			this.m_panelInfo.TabIndex = 1;
			// 
			// m_groupBoxSize
			// 
			this.m_groupBoxSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBoxSize.Controls.Add(this.m_buttonResetSize);
			this.m_groupBoxSize.Controls.Add(this.m_checkBoxKeepProportions);
			this.m_groupBoxSize.Controls.Add(this.m_labelThickness);
			this.m_groupBoxSize.Controls.Add(this.m_labelHeight);
			this.m_groupBoxSize.Controls.Add(this.m_labelWidth);
			this.m_groupBoxSize.Controls.Add(this.m_numericUpDownExThickness);
			this.m_groupBoxSize.Controls.Add(this.m_numericUpDownExHeight);
			this.m_groupBoxSize.Controls.Add(this.m_numericUpDownExWidth);
			// Group box coordinates are relative to m_panelInfo. Its Left and Right anchors let it
			// stretch horizontally when the dialog widens.
			this.m_groupBoxSize.Location = new System.Drawing.Point(16, 5);
			this.m_groupBoxSize.Name = "m_groupBoxSize";
			this.m_groupBoxSize.Size = new System.Drawing.Size(488, 82);
			this.m_groupBoxSize.TabIndex = 0;
			this.m_groupBoxSize.TabStop = false;
			this.m_groupBoxSize.Text = "Size";
			// 
			// m_buttonResetSize
			// 
			this.m_buttonResetSize.AdvancedMode = false;
			this.m_buttonResetSize.AutoCheck = false;
			this.m_buttonResetSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonResetSize.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonResetSize.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonResetSize.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonResetSize.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonResetSize.Checked = false;
			this.m_buttonResetSize.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonResetSize.Description = "Reset objects size";
			this.m_buttonResetSize.DisabledIcon = null;
			this.m_buttonResetSize.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonResetSize.Icon = null;
			this.m_buttonResetSize.IconMouseDown = null;
			this.m_buttonResetSize.IconMouseOver = null;
			this.m_buttonResetSize.Location = new System.Drawing.Point(320, 48);
			this.m_buttonResetSize.Name = "m_buttonResetSize";
			this.m_buttonResetSize.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonResetSize.ShowDialogIndicator = false;
			this.m_buttonResetSize.ShowSettingsIndicator = false;
			this.m_buttonResetSize.Size = new System.Drawing.Size(144, 24);
			this.m_buttonResetSize.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ITunes;
			this.m_buttonResetSize.TabIndex = 7;
			this.m_buttonResetSize.Text = "Reset Size";
			this.m_buttonResetSize.TextOffset = 0;
			this.m_buttonResetSize.UseVisualStyleBackColor = false;
			// Clicking Reset Size forwards to ResetSize.
			this.m_buttonResetSize.Click += new System.EventHandler(this.m_buttonResetSize_Click);
			// 
			// m_checkBoxKeepProportions
			// 
			this.m_checkBoxKeepProportions.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxKeepProportions.Location = new System.Drawing.Point(96, 48);
			this.m_checkBoxKeepProportions.Name = "m_checkBoxKeepProportions";
			this.m_checkBoxKeepProportions.Size = new System.Drawing.Size(208, 24);
			this.m_checkBoxKeepProportions.TabIndex = 2;
			this.m_checkBoxKeepProportions.Text = "Keep proportions";
			this.m_checkBoxKeepProportions.UseVisualStyleBackColor = false;
			// 
			// m_labelThickness
			// 
			this.m_labelThickness.Location = new System.Drawing.Point(168, 16);
			this.m_labelThickness.Name = "m_labelThickness";
			this.m_labelThickness.Size = new System.Drawing.Size(72, 24);
			this.m_labelThickness.TabIndex = 3;
			this.m_labelThickness.Text = "Thickness:";
			this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.Location = new System.Drawing.Point(328, 16);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new System.Drawing.Size(64, 24);
			this.m_labelHeight.TabIndex = 5;
			this.m_labelHeight.Text = "Height:";
			this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.Location = new System.Drawing.Point(16, 16);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new System.Drawing.Size(72, 24);
			this.m_labelWidth.TabIndex = 0;
			this.m_labelWidth.Text = "Width:";
			this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericUpDownExThickness
			// 
			this.m_numericUpDownExThickness.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownExThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownExThickness.DecimalPlaces = 1;
			this.m_numericUpDownExThickness.Empty = false;
			// The decimal(int[]) form takes low, middle and high bits plus flags, with the scale
			// in bits 16 to 23. Flags 65536 give a scale of 1, so this step is 1 / 10 = 0.1.
			this.m_numericUpDownExThickness.Increment = new decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  65536});
			// With the same encoding these steps are 0.1, 0.5, 1, 5, 10, 50 and 100; flags 0 means
			// scale 0, a whole number.
			this.m_numericUpDownExThickness.ListIncrement = new decimal[] {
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
			// Eight inch-fraction strings, from 1/16" to 48", kept apart from the seven decimal
			// steps above.
			this.m_numericUpDownExThickness.ListIncrementForImperialSystem = new string[] {
																							   "1/16\"",
																							   "1/8\"",
																							   "1/4\"",
																							   "1/2\"",
																							   "1\"",
																							   "4\"",
																							   "12\"",
																							   "48\""};
			this.m_numericUpDownExThickness.Location = new System.Drawing.Point(248, 18);
			// Scale 0, so the upper bound is exactly 1000000.
			this.m_numericUpDownExThickness.Maximum = new decimal(new int[] {
																				1000000,
																				0,
																				0,
																				0});
			this.m_numericUpDownExThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.International;
			// Flags 196608 give a scale of 3 (3 << 16), so the lower bound is 1 / 1000 = 0.001.
			this.m_numericUpDownExThickness.Minimum = new decimal(new int[] {
																				1,
																				0,
																				0,
																				196608});
			this.m_numericUpDownExThickness.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownExThickness.Name = "m_numericUpDownExThickness";
			this.m_numericUpDownExThickness.QuickMode = false;
			this.m_numericUpDownExThickness.ReadOnly = false;
			this.m_numericUpDownExThickness.Size = new System.Drawing.Size(64, 20);
			this.m_numericUpDownExThickness.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericUpDownExThickness.TabIndex = 4;
			this.m_numericUpDownExThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownExThickness.UnitID = Priteza.Framework.Unit.UnitID.NoneSelected;
			this.m_numericUpDownExThickness.UseUnitsFromSettings = true;
			// Starts equal to Minimum, 0.001, which lies inside the range set just above.
			this.m_numericUpDownExThickness.Value = new decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  196608});
			this.m_numericUpDownExThickness.VisibleButtons = false;
			this.m_numericUpDownExThickness.VisibleIncrementButton = false;
			this.m_numericUpDownExThickness.VisibleUnit = true;
			// Thickness edits go to m_numericUpDownExThickness_ValueChanged.
			this.m_numericUpDownExThickness.ValueChanged += new System.EventHandler(this.m_numericUpDownExThickness_ValueChanged);
			// 
			// m_numericUpDownExHeight
			// 
			this.m_numericUpDownExHeight.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownExHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownExHeight.DecimalPlaces = 1;
			this.m_numericUpDownExHeight.Empty = false;
			// Height repeats the thickness setup: 0.1 step, the same step lists, a 0.001 to
			// 1000000 range and a 0.001 start value.
			this.m_numericUpDownExHeight.Increment = new decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   65536});
			this.m_numericUpDownExHeight.ListIncrement = new decimal[] {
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
			this.m_numericUpDownExHeight.ListIncrementForImperialSystem = new string[] {
																							"1/16\"",
																							"1/8\"",
																							"1/4\"",
																							"1/2\"",
																							"1\"",
																							"4\"",
																							"12\"",
																							"48\""};
			this.m_numericUpDownExHeight.Location = new System.Drawing.Point(400, 18);
			this.m_numericUpDownExHeight.Maximum = new decimal(new int[] {
																			 1000000,
																			 0,
																			 0,
																			 0});
			this.m_numericUpDownExHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.International;
			this.m_numericUpDownExHeight.Minimum = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 196608});
			this.m_numericUpDownExHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownExHeight.Name = "m_numericUpDownExHeight";
			this.m_numericUpDownExHeight.QuickMode = false;
			this.m_numericUpDownExHeight.ReadOnly = false;
			this.m_numericUpDownExHeight.Size = new System.Drawing.Size(64, 20);
			this.m_numericUpDownExHeight.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericUpDownExHeight.TabIndex = 6;
			this.m_numericUpDownExHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownExHeight.UnitID = Priteza.Framework.Unit.UnitID.NoneSelected;
			this.m_numericUpDownExHeight.UseUnitsFromSettings = true;
			this.m_numericUpDownExHeight.Value = new decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   196608});
			this.m_numericUpDownExHeight.VisibleButtons = false;
			this.m_numericUpDownExHeight.VisibleIncrementButton = false;
			this.m_numericUpDownExHeight.VisibleUnit = true;
			// Height edits go to m_numericUpDownExHeight_ValueChanged.
			this.m_numericUpDownExHeight.ValueChanged += new System.EventHandler(this.m_numericUpDownExHeight_ValueChanged);
			// 
			// m_numericUpDownExWidth
			// 
			this.m_numericUpDownExWidth.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownExWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownExWidth.DecimalPlaces = 1;
			this.m_numericUpDownExWidth.Empty = false;
			// Width repeats the same step, range and start value encoding as the other two size
			// fields.
			this.m_numericUpDownExWidth.Increment = new decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  65536});
			this.m_numericUpDownExWidth.ListIncrement = new decimal[] {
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
			this.m_numericUpDownExWidth.ListIncrementForImperialSystem = new string[] {
																						   "1/16\"",
																						   "1/8\"",
																						   "1/4\"",
																						   "1/2\"",
																						   "1\"",
																						   "4\"",
																						   "12\"",
																						   "48\""};
			this.m_numericUpDownExWidth.Location = new System.Drawing.Point(96, 18);
			this.m_numericUpDownExWidth.Maximum = new decimal(new int[] {
																			1000000,
																			0,
																			0,
																			0});
			this.m_numericUpDownExWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.International;
			this.m_numericUpDownExWidth.Minimum = new decimal(new int[] {
																			1,
																			0,
																			0,
																			196608});
			this.m_numericUpDownExWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownExWidth.Name = "m_numericUpDownExWidth";
			this.m_numericUpDownExWidth.QuickMode = false;
			this.m_numericUpDownExWidth.ReadOnly = false;
			this.m_numericUpDownExWidth.Size = new System.Drawing.Size(64, 20);
			this.m_numericUpDownExWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericUpDownExWidth.TabIndex = 1;
			this.m_numericUpDownExWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownExWidth.UnitID = Priteza.Framework.Unit.UnitID.NoneSelected;
			this.m_numericUpDownExWidth.UseUnitsFromSettings = true;
			this.m_numericUpDownExWidth.Value = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  196608});
			this.m_numericUpDownExWidth.VisibleButtons = false;
			this.m_numericUpDownExWidth.VisibleIncrementButton = false;
			this.m_numericUpDownExWidth.VisibleUnit = true;
			// Width edits go to m_numericUpDownExWidth_ValueChanged.
			this.m_numericUpDownExWidth.ValueChanged += new System.EventHandler(this.m_numericUpDownExWidth_ValueChanged);
			// 
			// m_textBoxFileName
			// 
			this.m_textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// The text box is anchored left and right, so it stretches with the panel's width,
			// while the Browse button is anchored to the right and moves with it.
			this.m_textBoxFileName.Location = new System.Drawing.Point(16, 95);
			this.m_textBoxFileName.Name = "m_textBoxFileName";
			this.m_textBoxFileName.Size = new System.Drawing.Size(392, 20);
			this.m_textBoxFileName.TabIndex = 1;
			// KeyDown lets the user load a typed path by pressing Return.
			this.m_textBoxFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBoxFileName_KeyDown);
			// 
			// m_buttonBrowse
			// 
			this.m_buttonBrowse.AdvancedMode = false;
			this.m_buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonBrowse.AutoCheck = false;
			this.m_buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBrowse.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonBrowse.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonBrowse.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonBrowse.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonBrowse.Checked = false;
			this.m_buttonBrowse.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonBrowse.Description = "Browse for a file";
			this.m_buttonBrowse.DisabledIcon = null;
			this.m_buttonBrowse.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBrowse.Icon = null;
			this.m_buttonBrowse.IconMouseDown = null;
			this.m_buttonBrowse.IconMouseOver = null;
			this.m_buttonBrowse.Location = new System.Drawing.Point(406, 95);
			this.m_buttonBrowse.Name = "m_buttonBrowse";
			this.m_buttonBrowse.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonBrowse.ShowDialogIndicator = false;
			this.m_buttonBrowse.ShowSettingsIndicator = false;
			this.m_buttonBrowse.Size = new System.Drawing.Size(96, 20);
			this.m_buttonBrowse.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ITunes;
			this.m_buttonBrowse.TabIndex = 2;
			this.m_buttonBrowse.Text = "Browse...";
			this.m_buttonBrowse.TextOffset = 0;
			this.m_buttonBrowse.UseVisualStyleBackColor = false;
			// Browse clicks go to m_buttonBrowse_Click.
			this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
			// 
			// m_panelObjectViewer
			// 
			this.m_panelObjectViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_panelObjectViewer.Controls.Add(this.m_object3DViewer);
			// Fill docking gives the viewer panel whatever space the two bottom-docked panels
			// leave.
			this.m_panelObjectViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelObjectViewer.Location = new System.Drawing.Point(0, 0);
			this.m_panelObjectViewer.Name = "m_panelObjectViewer";
			this.m_panelObjectViewer.Size = new System.Drawing.Size(520, 225);
			this.m_panelObjectViewer.TabIndex = 17;
			// 
			// m_object3DViewer
			// 
			this.m_object3DViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_object3DViewer.SetCameraDistance(900F);
			this.m_object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_object3DViewer.Location = new System.Drawing.Point(0, 0);
			this.m_object3DViewer.SetReferenceSize(MappingPreviewControl.ReferenceSize.Default);
			this.m_object3DViewer.Name = "m_object3DViewer";
			this.m_object3DViewer.Size = new System.Drawing.Size(516, 221);
			this.m_object3DViewer.TabIndex = 0;
			// The MouseDown handler's EventArgs parameter is accepted for a MouseEventHandler
			// because delegate parameters are contravariant.
			this.m_object3DViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_object3DViewer_MouseDown);
			this.m_object3DViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_object3DViewer_MouseUp);
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			// Binding the provider to the dialog lets it place its icons on this form's controls.
			this.m_errorProvider.ContainerControl = this;
			// 
			// m_panelError
			// 
			this.m_panelError.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_panelError.Controls.Add(this.m_richTextBoxErrors);
			this.m_panelError.Controls.Add(this.m_buttonResizeErrorPanel);
			this.m_panelError.Controls.Add(this.m_labelError);
			// Docked to the bottom like m_panelInfo; the child order set near the end of
			// Initialize places it just above that panel.
			this.m_panelError.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelError.Location = new System.Drawing.Point(0, 225);
			this.m_panelError.Name = "m_panelError";
			this.m_panelError.Size = new System.Drawing.Size(520, 128);
			this.m_panelError.TabIndex = 0;
			// 
			// m_richTextBoxErrors
			// 
			this.m_richTextBoxErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// This top Y of 25 is the collapsed height. CollapseErrorPanel sets the panel to it
			// and IsErrorPanelCollapsed compares against it, leaving only the header row (label at
			// y 4 and resize button at y 3, each 16 high).
			this.m_richTextBoxErrors.Location = new System.Drawing.Point(3, 25);
			this.m_richTextBoxErrors.Name = "m_richTextBoxErrors";
			// Read-only for the user; AddMessage and ClearErrors write to it through Text.
			this.m_richTextBoxErrors.ReadOnly = true;
			this.m_richTextBoxErrors.Size = new System.Drawing.Size(511, 96);
			this.m_richTextBoxErrors.TabIndex = 1;
			this.m_richTextBoxErrors.Text = "";
			// 
			// m_buttonResizeErrorPanel
			// 
			this.m_buttonResizeErrorPanel.AdvancedMode = false;
			this.m_buttonResizeErrorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonResizeErrorPanel.AutoCheck = false;
			this.m_buttonResizeErrorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonResizeErrorPanel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonResizeErrorPanel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonResizeErrorPanel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid_1px;
			this.m_buttonResizeErrorPanel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonResizeErrorPanel.Checked = false;
			this.m_buttonResizeErrorPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonResizeErrorPanel.Description = "Maximize\\minimize error panel";
			this.m_buttonResizeErrorPanel.DisabledIcon = null;
			this.m_buttonResizeErrorPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonResizeErrorPanel.Icon = null;
			this.m_buttonResizeErrorPanel.IconMouseDown = null;
			this.m_buttonResizeErrorPanel.IconMouseOver = null;
			this.m_buttonResizeErrorPanel.Location = new System.Drawing.Point(500, 3);
			this.m_buttonResizeErrorPanel.Name = "m_buttonResizeErrorPanel";
			this.m_buttonResizeErrorPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonResizeErrorPanel.ShowDialogIndicator = false;
			this.m_buttonResizeErrorPanel.ShowSettingsIndicator = false;
			this.m_buttonResizeErrorPanel.Size = new System.Drawing.Size(16, 16);
			this.m_buttonResizeErrorPanel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ITunes;
			this.m_buttonResizeErrorPanel.TabIndex = 17;
			this.m_buttonResizeErrorPanel.TextOffset = 0;
			this.m_buttonResizeErrorPanel.UseVisualStyleBackColor = false;
			// Clicks toggle the panel between collapsed and restored through ToggleErrorPanel.
			this.m_buttonResizeErrorPanel.Click += new System.EventHandler(this.m_buttonResizeErrorPanel_Click);
			// 
			// m_labelError
			// 
			this.m_labelError.Location = new System.Drawing.Point(24, 4);
			this.m_labelError.Name = "m_labelError";
			this.m_labelError.Size = new System.Drawing.Size(432, 16);
			this.m_labelError.TabIndex = 0;
			// Fixed header text. The individual messages go to the rich text box and to the error
			// provider's icon.
			this.m_labelError.Text = "There were some problems while importing...";
			// 
			// m_contextMenu3DViewer
			// 
			this.m_contextMenu3DViewer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.m_menuItemRotateX,
																								  this.m_menuItemRotateY,
																								  this.m_menuItemRotateZ,
																								  this.m_menuItemResetTransform,
																								  this.m_menuItemSeparator,
																								  this.m_menuItemResetCamera});
			this.m_contextMenu3DViewer.Name = "m_contextMenu3DViewer";

			// 
			// m_menuItemRotateX
			// 
			this.m_menuItemRotateX.Index = 0;
			this.m_menuItemRotateX.Name = "m_menuItemRotateX";
			this.m_menuItemRotateX.Text = "Rotate around X axis by 90";
			this.m_menuItemRotateX.Click += new System.EventHandler(this.m_menuItemRotateX_Click);
			// 
			// m_menuItemRotateY
			// 
			this.m_menuItemRotateY.Index = 1;
			this.m_menuItemRotateY.Name = "m_menuItemRotateY";
			this.m_menuItemRotateY.Text = "Rotate around Y axis by 90";
			this.m_menuItemRotateY.Click += new System.EventHandler(this.m_menuItemRotateY_Click);
			// 
			// m_menuItemRotateZ
			// 
			this.m_menuItemRotateZ.Index = 2;
			this.m_menuItemRotateZ.Name = "m_menuItemRotateZ";
			this.m_menuItemRotateZ.Text = "Rotate around Z axis by 90";
			this.m_menuItemRotateZ.Click += new System.EventHandler(this.m_menuItemRotateZ_Click);
			// 
			// m_menuItemResetTransform
			// 
			this.m_menuItemResetTransform.Index = 3;
			this.m_menuItemResetTransform.Name = "m_menuItemResetTransform";
			this.m_menuItemResetTransform.Text = "Reset transformations";
			this.m_menuItemResetTransform.Click += new System.EventHandler(this.m_menuItemResetTransform_Click);
			// 
			// m_menuItemSeparator
			// 
			this.m_menuItemSeparator.Index = 4;
			// A WinForms MenuItem whose Text is "-" is drawn as a separator line. No Click handler
			// is attached.
			this.m_menuItemSeparator.Name = "-";
			this.m_menuItemSeparator.Text = "-";
			// 
			// m_menuItemResetCamera
			// 
			this.m_menuItemResetCamera.Index = 5;
			this.m_menuItemResetCamera.Name = "m_menuItemResetCamera";
			this.m_menuItemResetCamera.Text = "Reset camera";
			this.m_menuItemResetCamera.Click += new System.EventHandler(this.m_menuItemResetCamera_Click);
			// 
			// ImportDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(520, 565);
			this.Controls.Add(this.m_panelObjectViewer);
			this.Controls.Add(this.m_panelError);
			this.Controls.Add(this.m_panelInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			// The minimum size keeps both 128-pixel bottom panels and part of the viewer on
			// screen.
			this.MinimumSize = new System.Drawing.Size(528, 552);
			this.Name = "ImportDialog";
			this.Text = "Import from ";
            // Each call moves the given panel to index 0, so after the three calls the viewer is
            // at 0, the error panel at 1 and the info panel at 2. WinForms docks from the highest
            // index down, so m_panelInfo takes the bottom edge first, m_panelError stacks above
            // it, and the fill viewer gets the rest; reordering these calls changes the stacking.
            this.Controls.SetChildIndex(m_panelInfo, 0);
            this.Controls.SetChildIndex(m_panelError, 0);
            this.Controls.SetChildIndex(m_panelObjectViewer, 0);
            // ResumeLayout(false) skips an immediate pass, and PerformLayout then lays out the
            // info panel's children at once.
            m_panelInfo.ResumeLayout(false);
			m_panelInfo.PerformLayout();
			this.m_groupBoxSize.ResumeLayout(false);
			this.m_panelObjectViewer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			// Resumes layout in the reverse order of suspension, with the form itself last.
			this.m_panelError.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Read-only view of m_mousePosition, which starts at (0, 0).
		/// </summary>
		private System.Drawing.Point LastMousePosition
		{
			get { return m_mousePosition; }
		}

		/// <summary>
		/// Calls base first so that VisibleChanged subscribers run. The reset then happens on every
		/// show, including each hide and re-show, but not on hide.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if (base.Visible == true)
				ResetDialog();
		}

		/// <summary>
		/// Only Return triggers a load, with the raw text box contents; every other key is left to
		/// the text box.
		/// </summary>
		private void m_textBoxFileName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				LoadFile(m_textBoxFileName.Text);
		}

		/// <summary>
		/// These button and menu handlers only forward to the dialog's own methods, so behaviour
		/// changes belong in those methods.
		/// </summary>
		private void m_buttonResizeErrorPanel_Click(object sender, System.EventArgs e) 
		{
			ToggleErrorPanel();
		}

		private void m_buttonResetSize_Click(object sender, System.EventArgs e) 
		{
			ResetSize();
		}

		private void m_menuItemResetCamera_Click(object sender, System.EventArgs e) 
		{
			ResetCamera();
		}

		/// <summary>
		/// RotateObject receives a unit axis vector (OrtX, OrtY or OrtZ); the menu text describes a
		/// 90 degree turn.
		/// </summary>
		private void m_menuItemRotateX_Click(object sender, System.EventArgs e)
		{
			RotateObject(Priteza.Geom3D.Vector3D.OrtX);
		}

		private void m_menuItemRotateZ_Click(object sender, System.EventArgs e)
		{
			RotateObject(Priteza.Geom3D.Vector3D.OrtZ);
		}

		private void m_menuItemRotateY_Click(object sender, System.EventArgs e)
		{
			RotateObject(Priteza.Geom3D.Vector3D.OrtY);
		}

		private void m_menuItemResetTransform_Click(object sender, System.EventArgs e)
		{
			ResetTransform();
		}

		/// <summary>
		/// True only when the height is exactly the rich text box's top Y (25). Any other height,
		/// 128 included, counts as expanded, which relies on CollapseErrorPanel setting exactly
		/// that value.
		/// </summary>
		private bool IsErrorPanelCollapsed
		{
			get { return (m_panelError.Height == m_richTextBoxErrors.Location.Y); }
		}

		/// <summary>
		/// Puts the provider's icon at the bottom left of m_labelError with 2 pixels of padding.
		/// </summary>
		private void SetupErrorIcon()
		{
			m_errorProvider.SetIconAlignment(m_labelError, ErrorIconAlignment.BottomLeft);
			m_errorProvider.SetIconPadding(m_labelError, 2);
		}

		/// <summary>
		/// Hides the panel, sets the 128-pixel design height, then shows it again, so the panel
		/// ends visible even if it was hidden before.
		/// </summary>
		private void RestoreErrorPanel()
		{
			this.m_panelError.Visible = false;
			this.m_panelError.Height = 128;
			this.m_panelError.Visible = true;
		}

		/// <summary>
		/// Changes only the height; visibility is left as it was.
		/// </summary>
		private void CollapseErrorPanel()
		{
			m_panelError.Height = m_richTextBoxErrors.Location.Y;
		}

		/// <summary>
		/// Collapses before hiding. A later AddMessage, which only sets Visible, therefore reveals
		/// the panel at its 25-pixel header height instead of 128. AdjustSize runs last, once the
		/// panel state is final.
		/// </summary>
		private void ClearErrors()
		{
			CollapseErrorPanel();
			this.m_panelError.Visible = false;
			this.m_richTextBoxErrors.Text = "";
			AdjustSize();
		}

		/// <summary>
		/// For example, point (3, 7), kind Error and message "bad face" give "[3, 7] " + ERROR + ":
		/// bad face" + " " + IMPORT_FAILED. A Warning with Point.Empty gives WARNING + ": " +
		/// message with nothing appended.
		/// </summary>
		private string FormatMessage(System.Drawing.Point point, ErrorKind kind, string message)
		{
			string text = "";
            // Point.Empty equals (0, 0), so a message located at the origin also gets no position
            // prefix.
            if (point != System.Drawing.Point.Empty)
				text += "[" + point.X.ToString() + ", " + point.Y.ToString() + "] ";

			string err = null;
			// Only Warning and Error get a label. Any other kind leaves err null, so the text is
			// just the optional position plus the message.
			switch (kind)
			{
				case ErrorKind.Warning:
				{
					err = Priteza.View3D.ViewerStrings.WARNING;

					break;
				}
				case ErrorKind.Error:
				{
					err = Priteza.Framework.FrameworkStrings.ERROR;

					break;
				}
			}

			if (err != null)
				text += err + ": ";

			text += message;

            // Only the Error kind appends the import-failed string; warnings stay as a single
            // sentence.
            if (kind == ErrorKind.Error)
            {
                text = text + " " + Priteza.View3D.ViewerStrings.IMPORT_FAILED;
            }

			return text;
		}

		/// <summary>
		/// Public entry for import code. It makes the panel visible without changing its height, so
		/// after ClearErrors the panel appears collapsed until it is toggled.
		/// </summary>
		public void AddMessage(System.Drawing.Point point, ErrorKind kind, string message)
		{
			if (m_panelError.Visible == false)
				m_panelError.Visible = true;

			// SetError replaces the earlier text, so the icon shows only the newest message while
			// the rich text box keeps them all.
			m_errorProvider.SetError(m_labelError, message);
			// Each call rebuilds the whole Text string; "\r\n" keeps exactly one message per line.
			m_richTextBoxErrors.Text += FormatMessage(point, kind, message) + "\r\n";

			this.m_panelError.Invalidate();
		}

		/// <summary>
		/// Pressing a mouse button over the viewer switches to the stop cursor; MouseUp is handled
		/// separately.
		/// </summary>
		private void m_object3DViewer_MouseDown(object sender, System.EventArgs e)
		{
			SetStopCursor();
		}

		private void SetStopCursor()
		{
			this.m_object3DViewer.Cursor = SkinManager.GetCursorById("stop.cur");
		}

		/// <summary>
		/// Invalidate followed by Update repaints at once instead of waiting for the next paint
		/// message, and does the same for the owner window when one is set.
		/// </summary>
		private void RefreshDisplay()
		{
			this.Invalidate();
			this.Update();

			if (this.Owner != null)
			{
				this.Owner.Invalidate();
				this.Owner.Update();
			}
		}

		/// <summary>
		/// Restores the last file name and the proportions flag from ImportSettings; SaveSettings
		/// writes the same two values back.
		/// </summary>
		private void LoadSettings()
		{
            m_textBoxFileName.Text = Priteza.View3D.Import.Properties.ImportSettings.LastFileName;
            m_checkBoxKeepProportions.Checked = Priteza.View3D.Import.Properties.ImportSettings.KeepProportions;
		}

		/// <summary>
		/// The order matters. Clearing CurrentObject first empties the viewer and sets the stop
		/// cursor, the viewer is then reset, settings refill the text box and checkbox, and the
		/// error log is collapsed and hidden before the size controls are updated.
		/// </summary>
		private void ResetDialog()
		{
			CurrentObject = null;
			ResetViewer();
			LoadSettings();
			ClearErrors();
			UpdateSizeControls();
		}

		/// <summary>
		/// Mirror of LoadSettings, writing the checkbox state and current text box contents into
		/// ImportSettings.
		/// </summary>
		private void SaveSettings()
		{
			Priteza.View3D.Import.Properties.ImportSettings.KeepProportions = m_checkBoxKeepProportions.Checked;
            Priteza.View3D.Import.Properties.ImportSettings.LastFileName = m_textBoxFileName.Text;
		}

		/// <summary>
		/// Returns m_transform, the matrix created by its field initializer.
		/// </summary>
		private Priteza.Geom3D.Matrix4D Transform
		{
			get { return m_transform; }
		}

		/// <summary>
		/// Unlike ResetCamera, this neither forces a repaint nor changes the cursor, so
		/// ResetDialog's earlier stop cursor stays.
		/// </summary>
		private void ResetViewer()
		{
			this.m_object3DViewer.Reset();
		}

        /// <summary>
        /// Resets the viewer, repaints it at once, and sets the same cursor that CurrentObject uses
        /// for a loaded object.
        /// </summary>
        private void ResetCamera()
		{
			this.m_object3DViewer.Reset();
			RefreshViewer();
			this.m_object3DViewer.Cursor = SkinManager.GetCursorById("Cursor_18.cur");
		}

		/// <summary>
		/// Invalidate plus Update repaints only the viewer, and does so synchronously.
		/// </summary>
		private void RefreshViewer()
		{
			this.m_object3DViewer.Invalidate();
			this.m_object3DViewer.Update();
		}

		/// <summary>
		/// Builds a folder for textures under the project texture folder, named after the file, and
		/// returns its path with a trailing separator or null. For a file "chair.obj" the path is
		/// the project folder + "chair"; if that folder exists, FileNameGenerator supplies the next
		/// name, then the folder is created and a separator is appended.
		/// </summary>
		private string CreateTexturesFolder(string fileName)
		{
			string folder;

			folder = App.Materials.GeometryHelper.GetProjectTextureFolder();
            
			// No project texture folder means no texture folder is created at all.
			if (folder == null)
				return null;

			string name;

			// A null file name falls back to the folder name "Textures".
			if (fileName != null)
				name = Path.GetFileNameWithoutExtension(fileName);
			else
				name = "Textures";

			string fullTexturesPath;
			
			// Plain concatenation, so the project folder path must already end with a separator.
			fullTexturesPath = folder + name;

			// An existing folder with the same name is not reused; the generator supplies another
			// folder name.
			if (Directory.Exists(fullTexturesPath) == true)
				fullTexturesPath = Priteza.Framework.Util.FileNameGenerator.GenerateNextFolderName(fullTexturesPath);

			// Any failure while creating the folder returns null, the same result as a missing
			// project folder, so callers cannot tell the two apart.
			try
			{
				Directory.CreateDirectory(fullTexturesPath);
			}
			catch (Exception)
			{
				return null;
			}

			// The trailing separator lets callers append file names directly.
			if (fullTexturesPath.EndsWith(@"\") == false)
				fullTexturesPath += Path.DirectorySeparatorChar;

			return fullTexturesPath;
		}

		/// <summary>
		/// Starts false and is read and written only through IsUpdating.
		/// </summary>
		private bool m_isUpdating = false;

		private bool IsUpdating
		{
			get { return m_isUpdating; }
			set { m_isUpdating = value; }
		}

		/// <summary>
		/// The three pending size values start as NaN. NaN compares unequal to everything, itself
		/// included, so checks against them need double.IsNaN.
		/// </summary>
		private double m_newThicknessValue = double.NaN;

		private double NewThicknessValue
		{
			get { return m_newThicknessValue; }
		}

		private double m_newWidthValue = double.NaN;

		private double NewWidthValue
		{
			get { return m_newWidthValue; }
		}

		private double m_newHeightValue = double.NaN;

		private double NewHeightValue
		{
			get { return m_newHeightValue; }
		}

        /// <summary>
        /// One chained assignment disables all three size fields together; the Keep proportions
        /// checkbox and the Reset Size button are not affected.
        /// </summary>
        private void DisableSizeFields()
        {
            m_numericUpDownExHeight.Enabled = m_numericUpDownExWidth.Enabled = m_numericUpDownExThickness.Enabled = false;
        }

        /// <summary>
        /// Counterpart of DisableSizeFields, enabling the same three fields and nothing else.
        /// </summary>
        private void EnableSizeFields()
        {
            m_numericUpDownExHeight.Enabled = m_numericUpDownExWidth.Enabled = m_numericUpDownExThickness.Enabled = true;
        }
    }
}
