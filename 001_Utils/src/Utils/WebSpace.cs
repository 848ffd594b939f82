/*
 * A Windows Forms user control that puts a toolbar at the top, a browser control filling the
 * middle and a status strip at the bottom with a text label and two image buttons. The constructor
 * builds this layout and then hands the control to the browser, and SetStatus lets code in the
 * assembly change the status text.
 */
using System.ComponentModel;
using System.Diagnostics; // for Debug
using System.Drawing;
using System.Globalization; // for the CultureInfo
using System.Windows.Forms;
using mshtml;

namespace Utils
{
	public class WebSpace : System.Windows.Forms.UserControl
	{
		#region variables

		private System.Windows.Forms.StatusStrip status;
		private System.Windows.Forms.ToolStrip tool;
		private MyWebControl web;
		private System.Windows.Forms.ToolStripStatusLabel statusText;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
		
		#endregion


		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The browser is added before the toolbar and status strip because WinForms docks the
		/// last-added controls first, so the Fill control gets only the space the two strips leave.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSpace));
			
			this.status = new System.Windows.Forms.StatusStrip();
			this.tool = new System.Windows.Forms.ToolStrip();
			this.web = new MyWebControl();
			this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
			
			this.status.SuspendLayout();
			this.SuspendLayout();
			// 
			// status
			// 
			this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.statusText, 
									this.toolStripDropDownButton1, 
									this.toolStripSplitButton1});
			this.status.Location = new System.Drawing.Point(0, 387);
			this.status.Name = "status";
			this.status.Size = new System.Drawing.Size(601, 22);
			this.status.TabIndex = 0;
			this.status.Text = "statusStrip1";
			// 
			// tool
			// 
			
			this.tool.Location = new System.Drawing.Point(0, 0);
			this.tool.Name = "tool";
			this.tool.Size = new System.Drawing.Size(601, 25);
			this.tool.TabIndex = 1;
			this.tool.Text = "toolStrip1";
			
			// 
			// web
			// 
			this.web.Dock = System.Windows.Forms.DockStyle.Fill;
			this.web.Location = new System.Drawing.Point(0, 25);
			this.web.MinimumSize = new System.Drawing.Size(20, 20);
			this.web.Name = "web";
			this.web.Size = new System.Drawing.Size(601, 362);
			this.web.TabIndex = 2;
			
			// 
			// statusText
			// 
			this.statusText.Name = "statusText";
			this.statusText.Size = new System.Drawing.Size(59, 17);
			this.statusText.Text = "statusText";
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 20);
			this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
			// 
			// toolStripSplitButton1
			// 
			this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
			this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 20);
			this.toolStripSplitButton1.Text = "toolStripSplitButton1";
			
			// 
			// WebSpace
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.web);
			this.Controls.Add(this.tool);
			this.Controls.Add(this.status);
			this.Name = "WebSpace";
			this.Size = new System.Drawing.Size(601, 409);
			this.status.ResumeLayout(false);
			this.status.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.ComponentModel.IContainer components = null;


		public WebSpace()
		{
			InitializeComponent();
			
			web.SetWebSpace(this);
		}


		/// <summary>
		/// Replaces the whole status label text.
		/// </summary>
		internal void SetStatus(string p) {
			statusText.Text = p;
		}


		public void ShowTestPage() {
			web.Navigate("http://www.sme.sk/");
		}

	}
}
