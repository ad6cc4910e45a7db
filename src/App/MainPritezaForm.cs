using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The program's main window: the 3D view panel, the view panels beside it, the 3D toolbar,
    /// the tool choice and the menu of registered operations.
    /// </summary>
    public class MainPritezaForm : Form
    {
        private MenuStrip m_menu;
        private ToolStripMenuItem m_fileMenuItem;
        private ToolStripMenuItem m_exitMenuItem;
        private Panel m_viewPanel;

        public MainPritezaForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_menu = new MenuStrip();
            m_fileMenuItem = new ToolStripMenuItem();
            m_exitMenuItem = new ToolStripMenuItem();
            m_viewPanel = new Panel();
            m_menu.SuspendLayout();
            SuspendLayout();
            // 
            // m_menu
            // 
            m_menu.Items.AddRange(new ToolStripItem[] { m_fileMenuItem });
            m_menu.Name = "m_menu";
            // 
            // m_fileMenuItem
            // 
            m_fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { m_exitMenuItem });
            m_fileMenuItem.Name = "m_fileMenuItem";
            m_fileMenuItem.Text = "&File";
            // 
            // m_exitMenuItem
            // 
            m_exitMenuItem.Name = "m_exitMenuItem";
            m_exitMenuItem.Text = "E&xit";
            m_exitMenuItem.Click += new EventHandler(m_exitMenuItem_Click);
            // 
            // m_viewPanel
            // 
            m_viewPanel.Dock = DockStyle.Fill;
            m_viewPanel.Name = "m_viewPanel";
            // 
            // MainPritezaForm
            // 
            ClientSize = new Size(1024, 720);
            Controls.Add(m_viewPanel);
            Controls.Add(m_menu);
            MainMenuStrip = m_menu;
            Name = "MainPritezaForm";
            Text = "Priteza";
            m_menu.ResumeLayout(false);
            m_menu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void m_exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
