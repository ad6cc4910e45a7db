#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.View3D.VRML.Properties;

using Priteza.View3D.VRML.Library.Files;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System.IO;
using Priteza.View3D.VRML.Library.Functionality;

#endregion

namespace Priteza.View3D.VRML.Export
{
	/// <summary>
	/// Summary description for ExportDialog.
	/// </summary>
	public partial class ExportDialog : StandardDialog
	{
		#region Private Members

		private System.ComponentModel.IContainer components;
		private string m_fileName;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBrowse;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxFilePath;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxFormat;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonWithoutFormatting;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonWithFormatting;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonCompressed;

		#endregion

		#region Construction and Destruction
		public ExportDialog()
		{
			InitializeComponent();
		}

	
		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if(Visible)
			{
				LoadDialogValues();
			}
		}

		protected override string CheckValidInputData()
		{
			return "";
		}

		protected override bool CheckValidInputDataEx()
		{
			return true;
		}

		#region properties

		public string SelectedFile
		{
			get{ return m_fileName; }
		}

		protected void SetSelectedFile(string i_fileName)
		{
			m_fileName = i_fileName;
		}	

		private string FolderFromFilePath
		{
			get
			{

				if (Settings.Default.LastPathOfWRLFile != null)
				{
					if (!Settings.Default.LastPathOfWRLFile.EndsWith(@"\"))
					{
						return Settings.Default.LastPathOfWRLFile + @"\";
					}

					return Settings.Default.LastPathOfWRLFile;
				}
				else
				{
					if (!Directory.GetCurrentDirectory().EndsWith(@"\"))
					{
						return Directory.GetCurrentDirectory() + @"\";
					}

					return Directory.GetCurrentDirectory();
				}

			}

			
		}

		public string LastWrlPath
		{
			get
			{
				return Settings.Default.LastPathOfWRLFile;
			}
		}
		public FileFormat Format
		{
			get
			{
				if(m_radioButtonWithFormatting.Checked)
					return FileFormat.WithFormatting;
				if(m_radioButtonWithoutFormatting.Checked)
					return FileFormat.WithoutFormatting;
				if (m_radioButtonCompressed.Checked)
					return FileFormat.Compressed;

				return FileFormat.WithFormatting;
			}
			set
			{
				if (value == FileFormat.WithFormatting)
					m_radioButtonWithFormatting.Checked = true;
				else if (value == FileFormat.WithoutFormatting)
					m_radioButtonWithoutFormatting.Checked = true;
				else if (value == FileFormat.Compressed)
					m_radioButtonCompressed.Checked = true;
			}

		}

		#endregion

		#region interface

		void LoadDialogValues()
		{
			Format = Settings.Default.FileFormat;

		}

		private void SetFileName()
		{
			string sFileName;
			
			
			string sSelectedFileName = "";
			if (Get.Document.FileName != null)
			{
				sSelectedFileName = FolderFromFilePath + Path.GetFileNameWithoutExtension(Get.Document.FileName) + ".wrl";
				sFileName = Path.GetFileName(sSelectedFileName);
			}
			else
			{
				sSelectedFileName = FileNameGenerator.GenerateNextFileName(FolderFromFilePath + "Unnamed.wrl");
				sFileName = Path.GetFileName(sSelectedFileName);
			}

			SetSelectedFile(sFileName);
			m_textBoxFilePath.Text = LastWrlPath;

		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_buttonBrowse = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_textBoxFilePath = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_groupBoxFormat = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_radioButtonWithoutFormatting = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioButtonWithFormatting = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioButtonCompressed = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_groupBoxFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonBrowse
			// 
			this.m_buttonBrowse.AdvancedMode = false;
			this.m_buttonBrowse.AutoCheck = false;
			this.m_buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBrowse.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonBrowse.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Etched;
			this.m_buttonBrowse.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Etched;
			this.m_buttonBrowse.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonBrowse.Checked = false;
			this.m_buttonBrowse.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonBrowse.Description = "Browse for file";
			this.m_buttonBrowse.DisabledIcon = null;
			this.m_buttonBrowse.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBrowse.Icon = null;
			this.m_buttonBrowse.IconMouseDown = null;
			this.m_buttonBrowse.IconMouseOver = null;
			this.m_buttonBrowse.Location = new System.Drawing.Point(307, 159);
			this.m_buttonBrowse.Name = "m_buttonBrowse";
			this.m_buttonBrowse.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonBrowse.ShowDialogIndicator = false;
			this.m_buttonBrowse.ShowSettingsIndicator = false;
			this.m_buttonBrowse.Size = new System.Drawing.Size(80, 20);
			this.m_buttonBrowse.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Explorer;
			this.m_buttonBrowse.TabIndex = 1;
			this.m_buttonBrowse.Text = "Browse...";
			this.m_buttonBrowse.TextOffset = 0;
			this.m_buttonBrowse.UseVisualStyleBackColor = false;
			this.m_buttonBrowse.Visible = false;
			this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
			// 
			// m_textBoxFilePath
			// 
			this.m_textBoxFilePath.Location = new System.Drawing.Point(10, 159);
			this.m_textBoxFilePath.Name = "m_textBoxFilePath";
			this.m_textBoxFilePath.Size = new System.Drawing.Size(298, 20);
			this.m_textBoxFilePath.TabIndex = 0;
			this.m_textBoxFilePath.Visible = false;
			// 
			// m_groupBoxFormat
			// 
			this.m_groupBoxFormat.BottomBorderImage = null;
			this.m_groupBoxFormat.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Apply;
			this.m_groupBoxFormat.Controls.Add(this.m_radioButtonWithoutFormatting);
			this.m_groupBoxFormat.Controls.Add(this.m_radioButtonWithFormatting);
			this.m_groupBoxFormat.Controls.Add(this.m_radioButtonCompressed);
			this.m_groupBoxFormat.DrawLeftLine = true;
			this.m_groupBoxFormat.Location = new System.Drawing.Point(-1, 12);
			this.m_groupBoxFormat.Name = "m_groupBoxFormat";
			this.m_groupBoxFormat.Size = new System.Drawing.Size(396, 125);
			this.m_groupBoxFormat.TabIndex = 2;
			this.m_groupBoxFormat.TabStop = false;
			this.m_groupBoxFormat.Text = "File Formatting";
			this.m_groupBoxFormat.TopBorderImage = null;
			this.m_groupBoxFormat.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Apply;
			// 
			// m_radioButtonWithoutFormatting
			// 
			this.m_radioButtonWithoutFormatting.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonWithoutFormatting.Location = new System.Drawing.Point(125, 57);
			this.m_radioButtonWithoutFormatting.Name = "m_radioButtonWithoutFormatting";
			this.m_radioButtonWithoutFormatting.Size = new System.Drawing.Size(200, 24);
			this.m_radioButtonWithoutFormatting.TabIndex = 1;
			this.m_radioButtonWithoutFormatting.Text = "Without formatting";
			this.m_radioButtonWithoutFormatting.UseVisualStyleBackColor = false;
			// 
			// m_radioButtonWithFormatting
			// 
			this.m_radioButtonWithFormatting.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonWithFormatting.Checked = true;
			this.m_radioButtonWithFormatting.Location = new System.Drawing.Point(125, 33);
			this.m_radioButtonWithFormatting.Name = "m_radioButtonWithFormatting";
			this.m_radioButtonWithFormatting.Size = new System.Drawing.Size(200, 24);
			this.m_radioButtonWithFormatting.TabIndex = 0;
			this.m_radioButtonWithFormatting.TabStop = true;
			this.m_radioButtonWithFormatting.Text = "With formatting";
			this.m_radioButtonWithFormatting.UseVisualStyleBackColor = false;
			// 
			// m_radioButtonCompressed
			// 
			this.m_radioButtonCompressed.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonCompressed.Location = new System.Drawing.Point(125, 81);
			this.m_radioButtonCompressed.Name = "m_radioButtonCompressed";
			this.m_radioButtonCompressed.Size = new System.Drawing.Size(200, 24);
			this.m_radioButtonCompressed.TabIndex = 2;
			this.m_radioButtonCompressed.Text = "Compressed";
			this.m_radioButtonCompressed.UseVisualStyleBackColor = false;
			// 
			// ExportDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(395, 291);
			this.Controls.Add(this.m_buttonBrowse);
			this.Controls.Add(this.m_textBoxFilePath);
			this.Controls.Add(this.m_groupBoxFormat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

			this.Name = "ExportDialog";
			this.Text = "Export to VRML";
			this.Controls.SetChildIndex(this.m_groupBoxFormat, 0);
			this.Controls.SetChildIndex(this.m_textBoxFilePath, 0);
			this.Controls.SetChildIndex(this.m_buttonBrowse, 0);
			this.m_groupBoxFormat.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
