/*
 * Builds the main window: a ribbon with one tab of three panels above a tab control with left-side
 * headers holding a file list, a log list, a property grid and a rich text box. The constructor
 * creates it all through InitializeComponent, which loads button images from Form1's resources.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;

namespace FtpCopy
{
	public class FormTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Ribbon ribbon1;
		private System.Windows.Forms.RibbonTab rtFTP;
		private System.Windows.Forms.RibbonPanel rpFTP;
		/// <summary>
		/// Every ribbon button is created with Enabled set to false.
		/// </summary>
		private System.Windows.Forms.RibbonButton bGetChanges;
		private System.Windows.Forms.RibbonButton bSaveChanges;
		private System.Windows.Forms.RibbonButton bSaveSettings;
		private System.Windows.Forms.RibbonButton bAcceptActual;
		private System.Windows.Forms.RibbonButton bSampleConf;
		private System.Windows.Forms.RibbonButton bHelp;
		private System.Windows.Forms.RibbonButton bAbout;
		private System.Windows.Forms.RibbonButton rbUsedSpace;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private XtraTabPage tpFiles;
		private XtraTabPage tpLog;
		private XtraTabPage tpSettings;
		private ListBoxControl log;
		private PropertyGrid propertyGrid1;
		private System.Windows.Forms.ListView cmds;
		private XtraTabPage tbExcludes;
		private RichTextBox excludes;
		private RibbonPanel rpOther;
		private RibbonPanel rpSetts;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Control fields stay null until InitializeComponent runs.
		/// </summary>
		public FormTemplate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When called from the finalizer, disposing is false, so only the base form is
			// released.
			if( disposing )
			{
				// InitializeComponent never assigns components, so it can still be null here.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.ribbon1 = new System.Windows.Forms.Ribbon();
            this.rtFTP = new System.Windows.Forms.RibbonTab();
            this.rpFTP = new System.Windows.Forms.RibbonPanel();
            this.bGetChanges = new System.Windows.Forms.RibbonButton();
            this.bSaveChanges = new System.Windows.Forms.RibbonButton();
            this.rpSetts = new System.Windows.Forms.RibbonPanel();
            this.bSaveSettings = new System.Windows.Forms.RibbonButton();
            this.rpOther = new System.Windows.Forms.RibbonPanel();
            this.rbUsedSpace = new System.Windows.Forms.RibbonButton();
            this.bAcceptActual = new System.Windows.Forms.RibbonButton();
            this.bSampleConf = new System.Windows.Forms.RibbonButton();
            this.bHelp = new System.Windows.Forms.RibbonButton();
            this.bAbout = new System.Windows.Forms.RibbonButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpFiles = new DevExpress.XtraTab.XtraTabPage();
            this.cmds = new System.Windows.Forms.ListView();
            this.tpLog = new DevExpress.XtraTab.XtraTabPage();
            this.log = new DevExpress.XtraEditors.ListBoxControl();
            this.tpSettings = new DevExpress.XtraTab.XtraTabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.tbExcludes = new DevExpress.XtraTab.XtraTabPage();
            this.excludes = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpFiles.SuspendLayout();
            this.tpLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.log)).BeginInit();
            this.tpSettings.SuspendLayout();
            this.tbExcludes.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon1
            // 
            this.ribbon1.Location = new System.Drawing.Point(0, 0);
            this.ribbon1.Minimized = false;
            this.ribbon1.Name = "ribbon1";
            this.ribbon1.Size = new System.Drawing.Size(568, 115);
            this.ribbon1.TabIndex = 0;
            this.ribbon1.Tabs.Add(this.rtFTP);
            this.ribbon1.TabSpacing = 10;
            this.ribbon1.Text = "ribbon1";
            // 
            // rtFTP
            // 
            this.rtFTP.Panels.Add(this.rpFTP);
            this.rtFTP.Panels.Add(this.rpSetts);
            this.rtFTP.Panels.Add(this.rpOther);
            this.rtFTP.Tag = null;
            this.rtFTP.Text = "Functions";
            // 
            // rpFTP
            // 
            this.rpFTP.Items.Add(this.bGetChanges);
            this.rpFTP.Items.Add(this.bSaveChanges);
            this.rpFTP.Tag = null;
            this.rpFTP.Text = "FTP Copying";
            // 
            // bGetChanges
            // 
            this.bGetChanges.AltKey = null;
            this.bGetChanges.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bGetChanges.Enabled = false;
            this.bGetChanges.Image = ((System.Drawing.Image)(resources.GetObject("bGetChanges.Image")));
            this.bGetChanges.SmallImage = ((System.Drawing.Image)(resources.GetObject("bGetChanges.SmallImage")));
            this.bGetChanges.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bGetChanges.Tag = null;
            this.bGetChanges.Text = "Get Changes";
            this.bGetChanges.ToolTip = "Get Changes";
            this.bGetChanges.ToolTipImage = null;
            this.bGetChanges.ToolTipTitle = "Get Changes";
            // 
            // bSaveChanges
            // 
            this.bSaveChanges.AltKey = null;
            this.bSaveChanges.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bSaveChanges.Enabled = false;
            this.bSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("bSaveChanges.Image")));
            this.bSaveChanges.SmallImage = ((System.Drawing.Image)(resources.GetObject("bSaveChanges.SmallImage")));
            this.bSaveChanges.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bSaveChanges.Tag = null;
            this.bSaveChanges.Text = "Save Changes";
            this.bSaveChanges.ToolTip = "Save Changes";
            this.bSaveChanges.ToolTipImage = null;
            this.bSaveChanges.ToolTipTitle = "Save Changes";
            // 
            // rpSetts
            // 
            this.rpSetts.Items.Add(this.bSaveSettings);
            this.rpSetts.Tag = null;
            this.rpSetts.Text = "Settings";
            // 
            // bSaveSettings
            // 
            this.bSaveSettings.AltKey = null;
            this.bSaveSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bSaveSettings.Enabled = false;
            this.bSaveSettings.Image = ((System.Drawing.Image)(resources.GetObject("bSaveSettings.Image")));
            this.bSaveSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("bSaveSettings.SmallImage")));
            this.bSaveSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bSaveSettings.Tag = null;
            this.bSaveSettings.Text = "Save Settings";
            this.bSaveSettings.ToolTip = "Save Settings";
            this.bSaveSettings.ToolTipImage = null;
            this.bSaveSettings.ToolTipTitle = null;
            // 
            // rpOther
            // 
            this.rpOther.Items.Add(this.rbUsedSpace);
            this.rpOther.Items.Add(this.bAcceptActual);
            this.rpOther.Items.Add(this.bSampleConf);
            this.rpOther.Items.Add(this.bHelp);
            this.rpOther.Items.Add(this.bAbout);
            this.rpOther.Tag = null;
            this.rpOther.Text = "Advanced";
            // 
            // rbUsedSpace
            // 
            this.rbUsedSpace.AltKey = null;
            this.rbUsedSpace.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbUsedSpace.Enabled = false;
            this.rbUsedSpace.Image = ((System.Drawing.Image)(resources.GetObject("rbUsedSpace.Image")));
            this.rbUsedSpace.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbUsedSpace.SmallImage")));
            this.rbUsedSpace.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbUsedSpace.Tag = null;
            this.rbUsedSpace.Text = "Used Space";
            this.rbUsedSpace.ToolTip = null;
            this.rbUsedSpace.ToolTipImage = null;
            this.rbUsedSpace.ToolTipTitle = null;
            // 
            // bAcceptActual
            // 
            this.bAcceptActual.AltKey = null;
            this.bAcceptActual.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bAcceptActual.Enabled = false;
            this.bAcceptActual.Image = ((System.Drawing.Image)(resources.GetObject("bAcceptActual.Image")));
            this.bAcceptActual.SmallImage = ((System.Drawing.Image)(resources.GetObject("bAcceptActual.SmallImage")));
            this.bAcceptActual.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bAcceptActual.Tag = null;
            this.bAcceptActual.Text = "Accept actual";
            this.bAcceptActual.ToolTip = null;
            this.bAcceptActual.ToolTipImage = null;
            this.bAcceptActual.ToolTipTitle = null;
            // 
            // bSampleConf
            // 
            this.bSampleConf.AltKey = null;
            this.bSampleConf.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bSampleConf.Enabled = false;
            this.bSampleConf.Image = ((System.Drawing.Image)(resources.GetObject("bSampleConf.Image")));
            this.bSampleConf.SmallImage = ((System.Drawing.Image)(resources.GetObject("bSampleConf.SmallImage")));
            this.bSampleConf.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bSampleConf.Tag = null;
            this.bSampleConf.Text = "Show sample setting";
            this.bSampleConf.ToolTip = null;
            this.bSampleConf.ToolTipImage = null;
            this.bSampleConf.ToolTipTitle = null;
            // 
            // bHelp
            // 
            this.bHelp.AltKey = null;
            this.bHelp.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bHelp.Enabled = false;
            this.bHelp.Image = ((System.Drawing.Image)(resources.GetObject("bHelp.Image")));
            this.bHelp.SmallImage = ((System.Drawing.Image)(resources.GetObject("bHelp.SmallImage")));
            this.bHelp.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bHelp.Tag = null;
            this.bHelp.Text = "Help";
            this.bHelp.ToolTip = null;
            this.bHelp.ToolTipImage = null;
            this.bHelp.ToolTipTitle = null;
            // 
            // bAbout
            // 
            this.bAbout.AltKey = null;
            this.bAbout.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.bAbout.Enabled = false;
            this.bAbout.Image = ((System.Drawing.Image)(resources.GetObject("bAbout.Image")));
            this.bAbout.SmallImage = ((System.Drawing.Image)(resources.GetObject("bAbout.SmallImage")));
            this.bAbout.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.bAbout.Tag = null;
            this.bAbout.Text = "About";
            this.bAbout.ToolTip = null;
            this.bAbout.ToolTipImage = null;
            this.bAbout.ToolTipTitle = null;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.LightSteelBlue;
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 115);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpFiles;
            this.xtraTabControl1.Size = new System.Drawing.Size(568, 324);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpFiles,
            this.tpLog,
            this.tpSettings,
            this.tbExcludes});
            // 
            // tpFiles
            // 
            this.tpFiles.Controls.Add(this.cmds);
            this.tpFiles.Name = "tpFiles";
            this.tpFiles.Size = new System.Drawing.Size(559, 293);
            this.tpFiles.Text = "Files";
            // 
            // cmds
            // 
            this.cmds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmds.Location = new System.Drawing.Point(0, 0);
            this.cmds.Name = "cmds";
            this.cmds.Size = new System.Drawing.Size(559, 293);
            this.cmds.TabIndex = 0;
            this.cmds.UseCompatibleStateImageBehavior = false;
            // 
            // tpLog
            // 
            this.tpLog.Controls.Add(this.log);
            this.tpLog.Name = "tpLog";
            this.tpLog.Size = new System.Drawing.Size(559, 293);
            this.tpLog.Text = "Log";
            // 
            // log
            // 
            this.log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.log.Location = new System.Drawing.Point(0, 0);
            this.log.Name = "log";
            this.log.Size = new System.Drawing.Size(559, 293);
            this.log.TabIndex = 0;
            // 
            // tpSettings
            // 
            this.tpSettings.Controls.Add(this.propertyGrid1);
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.Size = new System.Drawing.Size(559, 293);
            this.tpSettings.Text = "Settings";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.propertyGrid1.CommandsBackColor = System.Drawing.Color.LightSteelBlue;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.HelpBackColor = System.Drawing.Color.LightSteelBlue;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(559, 293);
            this.propertyGrid1.TabIndex = 0;
            // 
            // tbExcludes
            // 
            this.tbExcludes.Controls.Add(this.excludes);
            this.tbExcludes.Name = "tbExcludes";
            this.tbExcludes.Size = new System.Drawing.Size(559, 293);
            this.tbExcludes.Text = "Exclude files";
            // 
            // excludes
            // 
            this.excludes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.excludes.Location = new System.Drawing.Point(0, 0);
            this.excludes.Name = "excludes";
            this.excludes.Size = new System.Drawing.Size(559, 293);
            this.excludes.TabIndex = 0;
            this.excludes.Text = "";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(568, 439);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.ribbon1);
            this.Name = "Form1";
            this.Text = "Rapid FTP Copy";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpFiles.ResumeLayout(false);
            this.tpLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.log)).EndInit();
            this.tpSettings.ResumeLayout(false);
            this.tbExcludes.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		
	}
}
