/*
 * Main window, made of a menu, a tool and work-mode strip, the shared 3D toolbar, the main 3D
 * view, a tab strip of function panels and a status bar. The constructor fills the combo boxes
 * from enums and subscribes to change events on the framework managers. Those handlers rebuild the
 * view layout or the Operations menu, or resync the combo boxes, and OnFormClosed unsubscribes
 * them again. An operation picked from the menu gets its arguments from OperationArguments.Ask and
 * runs through the operation manager. Its result is shown in the status bar, opened as an image
 * window, or placed as a room object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Import;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D.Objects3d;

namespace App
{
    public class MainPritezaForm : Form
    {
        /// <summary>
        /// Path at which the view panel manager holds the main 3D view; MainView looks it up.
        /// </summary>
        public const string MainViewPath = "MAINVIEW/3DVIEW";
        /// <summary>
        /// Panels whose path starts with this go into the function tabs, titled by the rest of the
        /// path: FUNCPANEL/VIEW/Material would become the tab Material.
        /// </summary>
        public const string FunctionPanelPrefix = "FUNCPANEL/VIEW/";

        private MenuStrip m_menu;
        private ToolStripMenuItem m_fileMenuItem;
        private ToolStripMenuItem m_importMenuItem;
        private ToolStripMenuItem m_browserMenuItem;
        private ToolStripMenuItem m_exitMenuItem;
        private ToolStripMenuItem m_operationsMenuItem;
        private ToolStrip m_toolStrip;
        private ToolStripLabel m_toolLabel;
        private ToolStripComboBox m_toolComboBox;
        private ToolStripLabel m_workModeLabel;
        private ToolStripComboBox m_workModeComboBox;
        private Panel m_viewPanel;
        private TabControl m_functionTabs;
        private Splitter m_splitter;
        private StatusStrip m_statusStrip;
        private ToolStripStatusLabel m_statusLabel;

        public MainPritezaForm()
        {
            InitializeComponent();
            ToolStrip toolBar3D = Get.UIManager.StandardToolBar3D.ToolStrip;
            toolBar3D.Dock = DockStyle.Top;
            Controls.Add(toolBar3D);
            // Gives the shared toolbar the child index of m_toolStrip, which decides where it
            // docks relative to that strip along the top edge.
            Controls.SetChildIndex(toolBar3D, Controls.GetChildIndex(m_toolStrip));
            // Items are the boxed enum values themselves, so the handlers can pattern-match
            // SelectedItem straight back to ToolTypes.
            m_toolComboBox.Items.AddRange(Enum.GetValues(typeof(ToolTypes)).Cast<object>().ToArray());
            // This raises SelectedIndexChanged, but that handler sees the same tool type and does
            // not call back into UIManager.
            m_toolComboBox.SelectedItem = Get.UIManager.CurrentToolType;
            Get.UIManager.CurrentToolTypeChanged += OnCurrentToolTypeChanged;
            m_workModeComboBox.Items.AddRange(Enum.GetValues(typeof(WorkModes)).Cast<object>().ToArray());
            m_workModeComboBox.SelectedItem = Get.UIManager.WorkMode;
            Get.UIManager.WorkModeChanged += OnWorkModeChanged;
            Get.ViewPanelManager.ViewPanelsChanged += OnViewPanelsChanged;
            Get.OperationManager.OperationsChanged += OnOperationsChanged;
            // Both run once here for the initial state; the events subscribed above rebuild them
            // later.
            ShowViewPanels();
            BuildOperationsMenu();
        }

        /// <summary>
        /// The Fill panel is added first and the edge-docked controls after it, because docking is
        /// laid out from the last-added control backwards, so the bars and tabs claim their edges
        /// before m_viewPanel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            m_menu = new MenuStrip();
            m_fileMenuItem = new ToolStripMenuItem();
            m_importMenuItem = new ToolStripMenuItem();
            m_browserMenuItem = new ToolStripMenuItem();
            m_exitMenuItem = new ToolStripMenuItem();
            m_operationsMenuItem = new ToolStripMenuItem();
            m_toolStrip = new ToolStrip();
            m_toolLabel = new ToolStripLabel();
            m_toolComboBox = new ToolStripComboBox();
            m_workModeLabel = new ToolStripLabel();
            m_workModeComboBox = new ToolStripComboBox();
            m_viewPanel = new Panel();
            m_functionTabs = new TabControl();
            m_splitter = new Splitter();
            m_statusStrip = new StatusStrip();
            m_statusLabel = new ToolStripStatusLabel();
            m_menu.SuspendLayout();
            m_toolStrip.SuspendLayout();
            m_statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // m_menu
            // 
            m_menu.Items.AddRange(new ToolStripItem[] { m_fileMenuItem, m_operationsMenuItem });
            m_menu.Name = "m_menu";
            // 
            // m_fileMenuItem
            // 
            m_fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { m_importMenuItem, m_browserMenuItem, m_exitMenuItem });
            m_fileMenuItem.Name = "m_fileMenuItem";
            m_fileMenuItem.Text = "&File";
            // 
            // m_importMenuItem
            // 
            m_importMenuItem.Name = "m_importMenuItem";
            m_importMenuItem.Text = "&Import...";
            m_importMenuItem.Click += new EventHandler(m_importMenuItem_Click);
            // 
            // m_browserMenuItem
            // 
            m_browserMenuItem.Name = "m_browserMenuItem";
            m_browserMenuItem.Text = "&Browser...";
            m_browserMenuItem.Click += new EventHandler(m_browserMenuItem_Click);
            // 
            // m_exitMenuItem
            // 
            m_exitMenuItem.Name = "m_exitMenuItem";
            m_exitMenuItem.Text = "E&xit";
            m_exitMenuItem.Click += new EventHandler(m_exitMenuItem_Click);
            // 
            // m_operationsMenuItem
            // 
            m_operationsMenuItem.Name = "m_operationsMenuItem";
            m_operationsMenuItem.Text = "&Operations";
            // 
            // m_toolStrip
            // 
            m_toolStrip.Items.AddRange(new ToolStripItem[] { m_toolLabel, m_toolComboBox, m_workModeLabel, m_workModeComboBox });
            m_toolStrip.Name = "m_toolStrip";
            // 
            // m_toolLabel
            // 
            m_toolLabel.Name = "m_toolLabel";
            m_toolLabel.Text = "Tool:";
            // 
            // m_toolComboBox
            // 
            m_toolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_toolComboBox.Name = "m_toolComboBox";
            m_toolComboBox.Size = new Size(200, 23);
            m_toolComboBox.SelectedIndexChanged += new EventHandler(m_toolComboBox_SelectedIndexChanged);
            // 
            // m_workModeLabel
            // 
            m_workModeLabel.Name = "m_workModeLabel";
            m_workModeLabel.Text = "Work mode:";
            // 
            // m_workModeComboBox
            // 
            m_workModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_workModeComboBox.Name = "m_workModeComboBox";
            m_workModeComboBox.Size = new Size(200, 23);
            m_workModeComboBox.SelectedIndexChanged += new EventHandler(m_workModeComboBox_SelectedIndexChanged);
            // 
            // m_viewPanel
            // 
            m_viewPanel.Dock = DockStyle.Fill;
            m_viewPanel.Name = "m_viewPanel";
            // 
            // m_functionTabs
            // 
            m_functionTabs.Dock = DockStyle.Right;
            m_functionTabs.Name = "m_functionTabs";
            m_functionTabs.Width = 300;
            // 
            // m_splitter
            // 
            m_splitter.Dock = DockStyle.Right;
            m_splitter.Name = "m_splitter";
            // 
            // m_statusStrip
            // 
            m_statusStrip.Items.AddRange(new ToolStripItem[] { m_statusLabel });
            m_statusStrip.Name = "m_statusStrip";
            // 
            // m_statusLabel
            // 
            m_statusLabel.Name = "m_statusLabel";
            // 
            // MainPritezaForm
            // 
            ClientSize = new Size(1200, 800);
            Controls.Add(m_viewPanel);
            Controls.Add(m_splitter);
            Controls.Add(m_functionTabs);
            Controls.Add(m_toolStrip);
            Controls.Add(m_menu);
            Controls.Add(m_statusStrip);
            MainMenuStrip = m_menu;
            Name = "MainPritezaForm";
            Text = "Priteza";
            m_menu.ResumeLayout(false);
            m_menu.PerformLayout();
            m_toolStrip.ResumeLayout(false);
            m_toolStrip.PerformLayout();
            m_statusStrip.ResumeLayout(false);
            m_statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        public Control MainView
        {
            // Null when no panel is registered at MainViewPath, which ShowViewPanels checks.
            get { return Get.ViewPanelManager.GetViewPanel(MainViewPath); }
        }

        private void ShowViewPanels()
        {
            Control mainView = MainView;
            // The parent check lets this method rerun on every ViewPanelsChanged without adding
            // the main view twice.
            if (mainView != null && mainView.Parent != m_viewPanel)
            {
                mainView.Dock = DockStyle.Fill;
                m_viewPanel.Controls.Add(mainView);
                Get.ViewPanelManager.SetCurrentViewPanel(MainViewPath);
            }
            foreach (string path in Get.ViewPanelManager.GetPaths(FunctionPanelPrefix))
            {
                Control panel = Get.ViewPanelManager.GetViewPanel(path);
                // Panels already sitting in a tab page are skipped, so reruns add tabs only for
                // newly registered paths.
                if (panel.Parent is TabPage)
                {
                    continue;
                }
                var page = new TabPage(path.Substring(FunctionPanelPrefix.Length));
                panel.Dock = DockStyle.Fill;
                page.Controls.Add(panel);
                m_functionTabs.TabPages.Add(page);
            }
        }

        private void BuildOperationsMenu()
        {
            // Cleared first so that a rebuild on OperationsChanged does not duplicate items.
            m_operationsMenuItem.DropDownItems.Clear();
            foreach (Operation operation in Get.OperationManager.Operations)
            {
                // The operation travels in Tag, so one shared click handler can serve every item.
                var item = new ToolStripMenuItem(operation.Key) { Tag = operation, ToolTipText = operation.Description };
                item.Click += new EventHandler(OnOperationClick);
                m_operationsMenuItem.DropDownItems.Add(item);
            }
        }

        private void OnOperationClick(object sender, EventArgs e)
        {
            var operation = (Operation)((ToolStripItem)sender).Tag;
            object[] args = OperationArguments.Ask(operation.Key, this);
            // A null array means a prompt was cancelled or a required value was missing, so
            // nothing is executed.
            if (args == null)
            {
                return;
            }
            object result = Get.OperationManager.Execute(operation.Key, args);
            // Shows the key alone, or "key -> result" when the operation returned something.
            m_statusLabel.Text = operation.Key + (result != null ? " -> " + result : string.Empty);
            var image = result as Image;
            if (image != null)
            {
                ShowImage(operation.Key, image);
            }
            // A result may be an image, an Object3D, or neither; only these two kinds get extra
            // handling.
            if (result is Object3D object3D)
            {
                PlaceObject3D(object3D);
            }
        }

        private static void PlaceObject3D(Object3D object3D)
        {
            // Wraps the object in a RoomObject carrying the same name and hands it to
            // BasketBrowser.Choose.
            BasketBrowser.Choose(new RoomObject(object3D) { Name = object3D.Name });
        }

        private void ShowImage(string title, Image image)
        {
            // The window is sized to the image and shown modeless, owned by this form.
            var form = new Form { Text = title, ClientSize = image.Size, StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
            form.Show(this);
        }

        private void OnViewPanelsChanged(object sender, EventArgs e)
        {
            ShowViewPanels();
        }

        private void OnOperationsChanged(object sender, EventArgs e)
        {
            BuildOperationsMenu();
        }

        private void OnCurrentToolTypeChanged(object sender, EventArgs e)
        {
            // Setting SelectedItem re-enters the combo handler, whose equality check keeps it from
            // calling SetCurrentToolType back.
            m_toolComboBox.SelectedItem = Get.UIManager.CurrentToolType;
        }

        private void m_toolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null or non-ToolTypes selections are ignored, and skipping an unchanged value breaks
            // the loop with OnCurrentToolTypeChanged.
            if (m_toolComboBox.SelectedItem is ToolTypes toolType && toolType != Get.UIManager.CurrentToolType)
            {
                Get.UIManager.SetCurrentToolType(toolType);
            }
        }

        private void OnWorkModeChanged(object sender, EventArgs e)
        {
            m_workModeComboBox.SelectedItem = Get.UIManager.WorkMode;
        }

        private void m_workModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same guard as for the tool combo, preventing a loop with OnWorkModeChanged.
            if (m_workModeComboBox.SelectedItem is WorkModes workMode && workMode != Get.UIManager.WorkMode)
            {
                Get.UIManager.SwitchWorkMode(workMode);
            }
        }

        private void m_importMenuItem_Click(object sender, EventArgs e)
        {
            ImportDialog dialog = View3DResources.ImportDialog;
            // Only a confirmed dialog that actually produced an object places anything.
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.ImportedObject != null)
            {
                PlaceObject3D(dialog.ImportedObject);
            }
        }

        private void m_browserMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the operation registered under this exact key, with no arguments.
            Get.OperationManager.Execute("void ShowBaksetBrowser(object)");
        }

        private void m_exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Removes the four handlers the constructor attached, so the global managers stop
            // calling into a closed form.
            Get.UIManager.CurrentToolTypeChanged -= OnCurrentToolTypeChanged;
            Get.UIManager.WorkModeChanged -= OnWorkModeChanged;
            Get.ViewPanelManager.ViewPanelsChanged -= OnViewPanelsChanged;
            Get.OperationManager.OperationsChanged -= OnOperationsChanged;
            base.OnFormClosed(e);
        }
    }
}
