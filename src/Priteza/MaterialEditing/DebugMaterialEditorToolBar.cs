/*
 * A toolbar panel that lists material templates and applies a template to a material. The
 * constructor builds the controls, then subscribes to the main document closing and to object
 * invalidations from a change notifier. On Load the list box is filled from the templates storage,
 * and the Format handler shows each entry by name. Save material pushes the current template onto
 * the source material, Escape hides the panel, and closing the main document clears the active
 * object and hides the panel. One shared instance is created statically.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MaterialEditing
{
    /// <summary>
    /// Material Browser --> Debug material editor
    /// </summary>
    public partial class DebugMaterialEditorToolBar : AdvancedToolBar
    {
        // attributes

        private Material m_substanceTemplate;

        /// <summary>
        /// Read-only to callers through SourceMaterial; it is the target that UpdateMaterial
        /// applies the template to.
        /// </summary>
        protected Material OriginalMaterial;
        /// <summary>
        /// Exposed as ActiveObject and reset to null when the main document closes.
        /// </summary>
        private object m_object;
        private IContainer visualComponentCollector;


        private PropertyGrid m_propertyGridMaterial;
        private AdvancedButton m_buttonCreationStack;
        private AdvancedButton m_buttonUpdate;
        private ListBox m_listBoxTemplates;

        #region  access to attributes;
        protected Material CurrentMaterial
        {
            get { return m_substanceTemplate; }
        }
        #endregion

        #region  constructor;
        public DebugMaterialEditorToolBar()
        {
            InitializeComponent();
            Get.DocumentManager.OnCloseMainDocument += new DocumentManager.MainDocumentHandler(m_documentManager_OnCloseMainDocument);
            CreateChangeNotifier().ObjectInvalidated += new EventHandler<ObjectInvalidatedEventArgs>(Viewer3DBrowserToolBar_ObjectInvalidated);
        }
        #endregion

        #region overridden event handlers;
        /// <summary>
        /// The reference is dropped before hiding, so ActiveObject reads null even if the panel was
        /// already hidden and Hide is skipped.
        /// </summary>
        protected virtual void m_documentManager_OnCloseMainDocument()
        {
            m_object = null;
            if (Visible)
                Hide();
        }
        #endregion

        /// <summary>
        /// Runs from the Save material button and passes the source material first and the current
        /// template second to the binding hub.
        /// </summary>
        protected void UpdateMaterial()
        {
            EditCommands.MaterialBindingHub.ApplyTemplate(SourceMaterial, m_substanceTemplate);
        }

        public Material SourceMaterial
        {
            get { return OriginalMaterial; }
        }

        public object ActiveObject
        {
            get { return m_object; }
        }


        #region  processCmdKey;
        /// <summary>
        /// Returning true marks Escape as handled so it goes no further; every other key falls
        /// through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Hide();

                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region control event handlers

        private void m_buttonCreationStack_Click(object sender, EventArgs e)
        {
        }

        private void m_buttonUpdate_Click(object sender, EventArgs e)
        {
            UpdateMaterial();
        }

        /// <summary>
        /// Templates are added as objects rather than strings, so the text shown for each row comes
        /// from the Format handler below.
        /// </summary>
        private void Viewer3DBrowserToolBar_Load(object sender, EventArgs e)
        {
            foreach (MaterialTemplate materialTemplate in Get.MaterialsManager.TemplatesStorage)
            {
                m_listBoxTemplates.Items.Add(materialTemplate);
            }
        }

        private void m_listBoxTemplates_Format(object sender, ListControlConvertEventArgs e)
        {
            // The cast assumes every list item is a MaterialTemplate; any other item type would
            // throw here while the list is drawn.
            MaterialTemplate template = (MaterialTemplate)e.ListItem;
            e.Value = template.Name;
        }
        #endregion

        #region original code;
        /// <summary>
        /// Disposes the resources used by this instance of <see cref="DebugMaterialEditorToolBar"/>;
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && visualComponentCollector != null)
            {
                visualComponentCollector.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialization of internal elements;
        /// </summary>
        private void InitializeComponent()
        {
            m_propertyGridMaterial = new System.Windows.Forms.PropertyGrid();
            m_buttonCreationStack = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonUpdate = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_listBoxTemplates = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // m_propertyGridMaterial
            // 
            this.m_propertyGridMaterial.HelpVisible = false;
            this.m_propertyGridMaterial.Location = new System.Drawing.Point(3, 3);
            this.m_propertyGridMaterial.Name = "m_propertyGridMaterial";
            this.m_propertyGridMaterial.Size = new System.Drawing.Size(284, 252);
            this.m_propertyGridMaterial.TabIndex = 0;
            this.m_propertyGridMaterial.ToolbarVisible = false;
            // 
            // m_buttonCreationStack
            // 
            this.m_buttonCreationStack.AdvancedMode = false;
            this.m_buttonCreationStack.AutoCheck = false;
            this.m_buttonCreationStack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCreationStack.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreationStack.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreationStack.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreationStack.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreationStack.Checked = false;
            this.m_buttonCreationStack.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreationStack.Description = "";
            this.m_buttonCreationStack.DisabledIcon = null;
            this.m_buttonCreationStack.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCreationStack.Icon = null;
            this.m_buttonCreationStack.IconMouseDown = null;
            this.m_buttonCreationStack.IconMouseOver = null;
            this.m_buttonCreationStack.Location = new System.Drawing.Point(3, 429);
            this.m_buttonCreationStack.Name = "m_buttonCreationStack";
            this.m_buttonCreationStack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreationStack.ShowDialogIndicator = false;
            this.m_buttonCreationStack.ShowSettingsIndicator = false;
            this.m_buttonCreationStack.Size = new System.Drawing.Size(112, 32);
            this.m_buttonCreationStack.Style = Priteza.Framework.Skin.Controls.ButtonStyles.XBar;
            this.m_buttonCreationStack.TabIndex = 1;
            this.m_buttonCreationStack.Text = "Creation stack";
            this.m_buttonCreationStack.TextOffset = 0;
            this.m_buttonCreationStack.UseVisualStyleBackColor = true;
            this.m_buttonCreationStack.Click += new System.EventHandler(this.m_buttonCreationStack_Click);
            // 
            // m_buttonUpdate
            // 
            this.m_buttonUpdate.AdvancedMode = false;
            this.m_buttonUpdate.AutoCheck = false;
            this.m_buttonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonUpdate.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUpdate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonUpdate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonUpdate.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUpdate.Checked = false;
            this.m_buttonUpdate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonUpdate.Description = "";
            this.m_buttonUpdate.DisabledIcon = null;
            this.m_buttonUpdate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonUpdate.Icon = null;
            this.m_buttonUpdate.IconMouseDown = null;
            this.m_buttonUpdate.IconMouseOver = null;
            this.m_buttonUpdate.Location = new System.Drawing.Point(121, 429);
            this.m_buttonUpdate.Name = "m_buttonUpdate";
            this.m_buttonUpdate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUpdate.ShowDialogIndicator = false;
            this.m_buttonUpdate.ShowSettingsIndicator = false;
            this.m_buttonUpdate.Size = new System.Drawing.Size(112, 32);
            this.m_buttonUpdate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.XBar;
            this.m_buttonUpdate.TabIndex = 2;
            this.m_buttonUpdate.Text = "Save material";
            this.m_buttonUpdate.TextOffset = 0;
            this.m_buttonUpdate.UseVisualStyleBackColor = true;
            this.m_buttonUpdate.Click += new System.EventHandler(this.m_buttonUpdate_Click);
            // 
            // m_listBoxTemplates
            // 
            this.m_listBoxTemplates.FormattingEnabled = true;
            this.m_listBoxTemplates.Location = new System.Drawing.Point(3, 261);
            this.m_listBoxTemplates.Name = "m_listBoxTemplates";
            this.m_listBoxTemplates.Size = new System.Drawing.Size(284, 160);
            this.m_listBoxTemplates.TabIndex = 3;
            this.m_listBoxTemplates.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.m_listBoxTemplates_Format);
            // 
            // DebugMaterialEditorToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_listBoxTemplates);
            this.Controls.Add(this.m_buttonUpdate);
            this.Controls.Add(this.m_buttonCreationStack);
            this.Controls.Add(this.m_propertyGridMaterial);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DebugMaterialEditorToolBar";
            this.Size = new System.Drawing.Size(290, 464);
            this.Load += new System.EventHandler(this.Viewer3DBrowserToolBar_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The shared instance of the debug material editor;
        /// </summary>
        public static readonly DebugMaterialEditorToolBar Instance = new DebugMaterialEditorToolBar();
    }
}
