/*
 * A fixed-size About dialog built in code, showing the product name, the assembly version and a
 * licence state. SetTMan fills the label, so it must run before the dialog is shown.
 */
using System.Reflection;
using System.Windows.Forms;

namespace FtpCopy
{
	/// <summary>
	/// The program's name, version and trial state.
	/// </summary>
	public class AboutBox1 : Form
	{
		private Label info;
		private Button ok;

		public AboutBox1()
		{
			info = new Label();
			ok = new Button();
			info.Location = new System.Drawing.Point(12, 12);
			info.Size = new System.Drawing.Size(300, 60);
			ok.Location = new System.Drawing.Point(237, 80);
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			this.AcceptButton = ok;
			this.ClientSize = new System.Drawing.Size(324, 115);
			this.Controls.Add(info);
			this.Controls.Add(ok);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About " + Application.ProductName;
		}

		public void SetTMan(ThemeSI tman)
		{
			// A build that is not a trial reads Registered; a trial then reads expired or not. For
			// example, IsTrial true with IsExpired false gives "Trial version".
			string state = !tman.IsTrial ? "Registered" : tman.IsExpired ? "Trial version, expired" : "Trial version";
			info.Text = string.Format("{0}\r\nVersion {1}\r\n{2}", Application.ProductName, Assembly.GetExecutingAssembly().GetName().Version, state);
		}
	}
}
