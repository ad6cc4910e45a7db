/*
 * Shows a resizable black dialog with a waiting label, starts the frame capture on its first
 * paint, and then shows the resulting bitmap with buttons to save it as a JPEG or pass it to an
 * upload operation. OnLoad puts the view back into the waiting state and clears the started flag.
 * OnPaint sees the cleared flag once and calls TakeUltraFrame. ShowFrame later swaps the label for
 * the picture and stores the bitmap that both button handlers write to disk. InitForm sizes the
 * window from the screen's working area and subscribes to skin theme changes, which refresh the
 * button icons; Dispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.IO;

using System.ComponentModel;

using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Document;

namespace App.Encoding
{
    public partial class TakeUltraFrameDialog : PritezaDialog
    {
        #region Fields 

        /// <summary>
        /// Makes OnPaint start the capture only on the first paint after a load. Without it, every
        /// repaint from a resize or an uncovered window would start another capture. OnLoad sets it
        /// back to false, and OnPaint sets it to true before calling TakeUltraFrame.
        /// </summary>
        private bool m_frameTakingStarted = false;
        private System.ComponentModel.IContainer components; 

        private AdvancedPanel m_panelBottom;
        private AdvancedButton m_buttonSavePicture;
        private AdvancedButton m_buttonCancel;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private System.Windows.Forms.Label m_labelTakingUltraFrame;
        private AdvancedButton m_buttonPublishToPriteza360;

        /// <summary>
        /// Holds the bitmap last passed to ShowFrame, which the save and publish handlers both
        /// encode to JPEG. It refers to the same object the picture box displays.
        /// </summary>
        private Bitmap UltraFrame
        {
            get; set;
        }

        #endregion

        /// <summary>
        /// Switches the dialog from the waiting state to the result state. It hides the label,
        /// reveals the picture box and the publish button that OnLoad hid, and records the bitmap
        /// for the button handlers.
        /// </summary>
        public void ShowFrame( Bitmap bitmap )
        {
            m_labelTakingUltraFrame.Visible = false;
            m_pictureBox.Visible = true;
            m_buttonPublishToPriteza360.Visible = true;

            // The designer gives the picture box a light system color. Black matches the form
            // background set in OnLoad, so the bars that Zoom sizing leaves around a frame of a
            // different aspect ratio blend into the dialog.
            m_pictureBox.BackColor = Color.Black;
            m_pictureBox.Image = bitmap;
            UltraFrame = bitmap;
        }

        #region Construction

        public TakeUltraFrameDialog()
        {
            InitializeComponents();
        }

        #endregion

        #region PritezaDialog overrides

        /// <summary>
        /// Runs on each load and resets the dialog to the waiting state, so ShowFrame is what later
        /// reveals the result.
        /// </summary>
        protected override void OnLoad( System.EventArgs e )
        {
            base.OnLoad( e );

            BackColor = System.Drawing.Color.Black;

            // Only the waiting text is visible until ShowFrame runs. The publish button is hidden
            // because there is no frame to publish yet.
            m_pictureBox.Visible = false;
            m_labelTakingUltraFrame.Visible = true;
            m_labelTakingUltraFrame.ForeColor = Color.White;
            m_labelTakingUltraFrame.Text = FrameworkStrings.TAKING_ULTRA_FRAME;

            // Cleared here so that the first OnPaint after loading triggers the capture.
            m_frameTakingStarted = false;

            m_buttonPublishToPriteza360.Visible = false;

            // Sets a wait cursor for the whole form while the capture is pending.
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        /// <summary>
        /// Sizes and positions the form relative to the screen it is on and hooks skin theme
        /// changes. The icons are loaded here first so the buttons have them before any theme
        /// change happens.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            UpdateSkinIcons();

            // The working area excludes the taskbar. Example: a 1920x1040 area at (0,0) gives
            // Width 1770, Height 990 and Location (75,25), which centres the form with 75 px on
            // each side and 25 px above and below.
            Rectangle workingArea = Screen.GetWorkingArea( this );
            int screenWidth = workingArea.Width;
            int screenHeight = workingArea.Height;
            int verticalMargin = 50;
            int horizontalMargin = 150;

            Width = screenWidth - horizontalMargin;
            Height = screenHeight - verticalMargin;
            Location = new Point( workingArea.Location.X + horizontalMargin / 2, workingArea.Location.Y + verticalMargin / 2 );

            // Removing the handler before adding it leaves exactly one subscription even if
            // InitForm runs more than once, so a theme change does not reload the icons twice.
            Get.SkinManager.SkinThemeChanged -= m_skinManager_SkinThemeChanged;
            Get.SkinManager.SkinThemeChanged += m_skinManager_SkinThemeChanged;
        }

        /// <summary>
        /// Starts the capture from the paint path so the form is already on screen, showing the
        /// waiting label, when the capture begins, rather than in OnLoad before the window is first
        /// shown.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Because the flag is set before TakeUltraFrame is called, any repaint raised during
            // or after the capture skips this block.
            if (!m_frameTakingStarted)
            {
                m_pictureBox.Visible = false;
                m_labelTakingUltraFrame.Visible = true;
                m_frameTakingStarted = true;

                TakeUltraFrame();
            }
        }

        /// <summary>
        /// Writes the current frame as a JPEG with a unique name into the user's chosen pictures
        /// folder.
        /// </summary>
        private void m_buttonSavePicture_Click( object sender, EventArgs e )
        {
            // The WaitCursor is disposed when the using block ends, including when an exception
            // was caught inside it.
            using ( new WaitCursor() )
            {
                try
                {
                    // Set the path where we will save the snapshot.
                    string path = Get.PritezaSettings.UseCustomOutputPictureFolder ? Get.PritezaSettings.CustomOutputPictureFolder : DocumentUtils.PicturesFolder( Get.Document );
                    // The folder is either the custom picture folder from settings or the
                    // document's pictures folder. It is created when missing so the save does not
                    // fail on a nonexistent directory; CreateDirectory also builds any missing
                    // parent folders.
                    if ( !Directory.Exists( path ) )
                        Directory.CreateDirectory( path );
                    // Unique file name for the new file
                    string name = ("_UltraFrame" + Guid.NewGuid().ToString( "N" ) + ".jpg");
                    // The name is "_UltraFrame" followed by the GUID in "N" format, which is 32
                    // hex digits without hyphens. Repeated saves therefore get distinct files
                    // instead of overwriting earlier ones.
                    string file = Path.Combine( path, name );

                    ImageUtil.SaveJpeg( file, UltraFrame, 80 );
                }
                catch ( Exception ex )
                {
                    // A failure from folder creation or encoding is written to the console and
                    // shown in an error box, so the exception does not leave the click handler.
                    Console.WriteLine( ex );
                    PritezaMessageBox.Show( this, ex.Message, PritezaMessageBoxTypes.Error );
                }
            }
        }

        /// <summary>
        /// Writes the frame to a JPEG in an "UltraFrame" subfolder of the temp path, then passes
        /// that file to an operation that the operation manager resolves by its signature text.
        /// </summary>
        private void m_buttonPublishUltraFrame_Click( object sender, EventArgs e )
        {
            try
            {
                // Save UltraFrme
                string tempFolder = Path.Combine( Get.PritezaSettings.TempPath, "UltraFrame" );

                // Creates the temp subfolder on first use so SaveJpeg has a directory to write
                // into.
                if ( !Directory.Exists( tempFolder ) )
                    Directory.CreateDirectory( tempFolder );

                // The GUID comes first here, unlike the save handler, so temp names are 32 hex
                // digits followed by "_UltraFrame.jpg".
                string name = ( Guid.NewGuid().ToString( "N" ) + "_UltraFrame.jpg" );
                string file = Path.Combine( tempFolder, name );

                ImageUtil.SaveJpeg( file, UltraFrame, 80 );

                // The object array is the argument list for the named operation: this dialog as
                // the owner form, then the path of the JPEG just written. This handler leaves the
                // file in the temp folder.
                Get.OperationManager.Execute( "void ShowOnlineFileUploadingDialog(Form, List<object>)", new object[]{this, file} );
            }
            catch ( Exception ex )
            {
                // Unlike the save handler, errors here are only shown in the box, not written to
                // the console, and no wait cursor is active.
                PritezaMessageBox.Show( this, ex.Message, PritezaMessageBoxTypes.Error );
            }
        }

        /// <summary>
        /// Raised by the skin manager whenever the theme changes; it reloads the icons so the
        /// buttons match the new skin.
        /// </summary>
        private void m_skinManager_SkinThemeChanged( object sender, EventArgs e )
        {
            UpdateSkinIcons();
        }

        /// <summary>
        /// Called from InitForm and on each theme change. Two icons are looked up by id at size 32,
        /// and the cancel icon comes from its dedicated getter.
        /// </summary>
        private void UpdateSkinIcons()
        {
            m_buttonSavePicture.Icon = Get.SkinManager.GetIconById( "Main\\savePicture.ico", 32 );
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonPublishToPriteza360.Icon = Get.SkinManager.GetIconById( "Main\\PriteZa360_s.ico", 32 );
        }

        /// <summary>
        /// Creates and configures every child control. Layout of the panel, the form and the
        /// picture box is held off until all properties are set and is resumed at the end.
        /// </summary>
        private void InitializeComponents()
        {
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonPublishToPriteza360 = new AdvancedButton();
            this.m_buttonSavePicture = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_labelTakingUltraFrame = new System.Windows.Forms.Label();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            // The panel hosts the three action buttons; their positions below are relative to the
            // panel, not the form.
            this.m_panelBottom.Controls.Add(this.m_buttonPublishToPriteza360);
            this.m_panelBottom.Controls.Add(this.m_buttonSavePicture);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 155 ) ) ) ), ( (int)( ( (byte)( 140 ) ) ) ) );
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            // These designer sizes assume an 1100x823 client area. InitForm replaces the form size
            // at run time, and Dock and Anchor keep the children placed.
            this.m_panelBottom.Location = new System.Drawing.Point(0, 739);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(1100, 84);
            this.m_panelBottom.TabIndex = 11;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_buttonPublishToPriteza360
            // 
            this.m_buttonPublishToPriteza360.AdvancedMode = false;
            // Anchored Top|Right, while the other two buttons use Bottom|Right. The panel docks to
            // the bottom at a fixed height, so all three stay near the panel's right edge as the
            // form is resized.
            this.m_buttonPublishToPriteza360.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonPublishToPriteza360.AutoCheck = false;
            this.m_buttonPublishToPriteza360.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPublishToPriteza360.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPublishToPriteza360.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPublishToPriteza360.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPublishToPriteza360.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPublishToPriteza360.Checked = false;
            this.m_buttonPublishToPriteza360.DarkShadeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 155 ) ) ) ), ( (int)( ( (byte)( 140 ) ) ) ) );
            this.m_buttonPublishToPriteza360.Description = "";
            this.m_buttonPublishToPriteza360.DisabledIcon = null;
            this.m_buttonPublishToPriteza360.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonPublishToPriteza360.ForeColorGradient = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
            this.m_buttonPublishToPriteza360.Icon = null;
            this.m_buttonPublishToPriteza360.IconMouseDown = null;
            this.m_buttonPublishToPriteza360.IconMouseOver = null;
            this.m_buttonPublishToPriteza360.IgnoreSkin = false;
            this.m_buttonPublishToPriteza360.Location = new System.Drawing.Point(819, 6);
            this.m_buttonPublishToPriteza360.Name = "m_buttonPublishToPriteza360";
            this.m_buttonPublishToPriteza360.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPublishToPriteza360.ShowDialogIndicator = false;
            this.m_buttonPublishToPriteza360.ShowSettingsIndicator = false;
            this.m_buttonPublishToPriteza360.Size = new System.Drawing.Size(96, 72);
            this.m_buttonPublishToPriteza360.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonPublishToPriteza360.TabIndex = 3;
            this.m_buttonPublishToPriteza360.Text = "Publish to Priteza360";
            this.m_buttonPublishToPriteza360.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPublishToPriteza360.TextAntiAlias = false;
            this.m_buttonPublishToPriteza360.TextOffset = 0;
            this.m_buttonPublishToPriteza360.UseVisualStyleBackColor = false;
            // The publish handler is attached here, and the button stays hidden until ShowFrame
            // makes it visible.
            this.m_buttonPublishToPriteza360.Click += new System.EventHandler(this.m_buttonPublishUltraFrame_Click);
            // 
            // m_buttonSavePicture
            // 
            this.m_buttonSavePicture.AdvancedMode = false;
            this.m_buttonSavePicture.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonSavePicture.AutoCheck = false;
            this.m_buttonSavePicture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSavePicture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSavePicture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSavePicture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSavePicture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSavePicture.Checked = false;
            this.m_buttonSavePicture.DarkShadeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 155 ) ) ) ), ( (int)( ( (byte)( 140 ) ) ) ) );
            this.m_buttonSavePicture.Description = "";
            // Carries the same Cancel result as the Close button, so a modal ShowDialog that ends
            // through this button also returns Cancel.
            this.m_buttonSavePicture.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonSavePicture.DisabledIcon = null;
            this.m_buttonSavePicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonSavePicture.ForeColorGradient = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
            this.m_buttonSavePicture.Icon = null;
            this.m_buttonSavePicture.IconMouseDown = null;
            this.m_buttonSavePicture.IconMouseOver = null;
            this.m_buttonSavePicture.IgnoreSkin = false;
            this.m_buttonSavePicture.Location = new System.Drawing.Point(922, 6);
            this.m_buttonSavePicture.Name = "m_buttonSavePicture";
            this.m_buttonSavePicture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSavePicture.ShowDialogIndicator = false;
            this.m_buttonSavePicture.ShowSettingsIndicator = false;
            this.m_buttonSavePicture.Size = new System.Drawing.Size(80, 72);
            this.m_buttonSavePicture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSavePicture.TabIndex = 0;
            this.m_buttonSavePicture.Text = "Save Picture";
            this.m_buttonSavePicture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSavePicture.TextAntiAlias = false;
            this.m_buttonSavePicture.TextOffset = 0;
            this.m_buttonSavePicture.UseVisualStyleBackColor = false;
            // The save handler runs on click before the button's dialog result takes effect.
            this.m_buttonSavePicture.Click += new System.EventHandler(this.m_buttonSavePicture_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 155 ) ) ) ), ( (int)( ( (byte)( 140 ) ) ) ) );
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(1008, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(80, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Close";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            // No Click handler is attached; Close works through its Cancel dialog result and
            // through being the form's CancelButton.
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.BackColor = System.Drawing.SystemColors.ControlLight;
            // Fill docking lets the picture take all the client space the bottom panel does not
            // use.
            this.m_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pictureBox.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Padding = new System.Windows.Forms.Padding(3);
            this.m_pictureBox.Size = new System.Drawing.Size(1100, 739);
            // Zoom scales the frame to fit the box while keeping its aspect ratio.
            this.m_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBox.TabIndex = 12;
            this.m_pictureBox.TabStop = false;
            // 
            // m_labelTakingUltraFrame
            // 
            this.m_labelTakingUltraFrame.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            // A transparent background lets the black form background, set in OnLoad, show behind
            // the white text.
            this.m_labelTakingUltraFrame.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTakingUltraFrame.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ));
            this.m_labelTakingUltraFrame.Location = new System.Drawing.Point(-8, 327);
            this.m_labelTakingUltraFrame.Name = "m_labelTakingUltraFrame";
            this.m_labelTakingUltraFrame.Size = new System.Drawing.Size(1108, 85);
            this.m_labelTakingUltraFrame.TabIndex = 13;
            this.m_labelTakingUltraFrame.Text = "Taking Ultra Frame";
            this.m_labelTakingUltraFrame.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TakeUltraFrameDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            // Pressing Escape activates the Close button.
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(1100, 823);
            // Add order matters. The label, added first, is top of the z-order and overlays the
            // picture box. The panel, added last, docks first and takes the bottom 84 px, and the
            // picture box then fills what remains.
            this.Controls.Add(this.m_labelTakingUltraFrame);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "TakeUltraFrameDialog";
            this.Text = "Take Ultra Frame ";
            // Layout resumes only after every control is added, so docking is computed once with
            // the final set of controls.
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Releases components and detaches from the skin manager.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                    components.Dispose();
                // Unsubscribing stops the skin manager from holding a reference to this dialog
                // after disposal and from calling UpdateSkinIcons on disposed buttons.
                Get.SkinManager.SkinThemeChanged -= m_skinManager_SkinThemeChanged;
            }

            base.Dispose( disposing );
        }

        #endregion
    }
}
