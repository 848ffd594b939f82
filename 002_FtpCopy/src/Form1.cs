/*
 * Keeps named FTP copy profiles (local source folder, FTP host, login, password, remote folder and
 * exclude patterns), loads them from *.profile files in the startup folder and lists them in a
 * ribbon drop-down. Find Changes walks the local tree into htLocWebFiles, loads the snapshot saved
 * at the last publish into htRemWebFiles, and turns their differences into sorted CommandItem rows
 * in the cmds list view. Publish connects, runs the checked rows in order and, on success and
 * confirmation, saves the local tree as the new snapshot. Used Space walks the remote tree and
 * sums file sizes per directory. The current profile, both hashtables, cmdList and the single ftp
 * object are shared by all handlers, and bindAttrs must run whenever profile is replaced so the
 * editors and cm follow it.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using Utils;

namespace FtpCopy {
	/// <summary>
	/// Main window; every operation runs on the UI thread and stays responsive by calling
	/// Application.DoEvents during long loops.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form {
		/// <summary>
		/// Passed with ProdID to ThemeSI; Publish refuses to run when tman reports a trial that has
		/// expired.
		/// </summary>
		public const int ExpDays = 30;
		public const string ProdID = "YOUR_PRODUCT_ID";

		/// <summary>
		/// Used for every SettingProfile.Load and Save, so all profile files go through the same
		/// Cryption settings.
		/// </summary>
		Cryption crp = new Cryption("FtpCopy",1);
		/// <summary>
		/// CommandItems built by addCmd during a comparison; fillCmds sorts them into cmds, and it
		/// is cleared whenever the profile changes or the snapshot is saved.
		/// </summary>
		ArrayList cmdList = new ArrayList();

		/// <summary>
		/// Tree nodes for the remote directories one and two levels below the remote folder, filled
		/// by getFtpDirFiles and printed as the Used Space result.
		/// </summary>
		ArrayList usedSpaceDirs = new ArrayList();
		/// <summary>
		/// Recursion depth of getFtpDirFiles: the top folder runs at 1, its subfolders at 2, so
		/// only directories found at levels 1 and 2 are recorded.
		/// </summary>
		int level = 0;

		/// <summary>
		/// Trial and registration state, checked by Publish and handed to the About box.
		/// </summary>
		ThemeSI tman = new ThemeSI(Form1.ProdID, Form1.ExpDays);
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Ribbon ribbon1;
		private System.Windows.Forms.RibbonTab rtFTP;
		private System.Windows.Forms.RibbonPanel rpFTP;
		private System.Windows.Forms.RibbonButton bGetChanges;
		private System.Windows.Forms.RibbonButton bPublish;
		private System.Windows.Forms.RibbonButton bSaveSettings;
		private System.Windows.Forms.RibbonButton bAcceptActual;
		private System.Windows.Forms.RibbonButton bHelp;
		private System.Windows.Forms.RibbonButton bUsedSpace;
		private DevExpress.XtraTab.XtraTabControl tc;
		private DevExpress.XtraTab.XtraTabPage tpFiles;
		private DevExpress.XtraTab.XtraTabPage tpLog;
		private DevExpress.XtraTab.XtraTabPage tpSettings;
		private DevExpress.XtraTab.XtraTabPage tbExcludes;
		private DevExpress.XtraEditors.ListBoxControl log;
		private System.Windows.Forms.ListView cmds;
		private System.Windows.Forms.RichTextBox excludes;
		private System.Windows.Forms.RibbonPanel rpOther;
		private System.Windows.Forms.RibbonPanel rpSetts;
		private System.Windows.Forms.RibbonButton bProfile;
		private System.Windows.Forms.RibbonSeparator ribbonSeparator1;
		private System.Windows.Forms.RibbonButton bProfileCommands;
		private DevExpress.XtraEditors.PanelControl pSettings;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.TextEdit eFTPRemoteFolder;
		private DevExpress.XtraEditors.TextEdit eFTPPassword;
		private DevExpress.XtraEditors.TextEdit eFTPLogin;
		private DevExpress.XtraEditors.TextEdit eFTPHost;
		private DevExpress.XtraEditors.TextEdit eLocalSourcePath;
		private DevExpress.XtraEditors.TextEdit eProfileName;
		private System.Windows.Forms.ColumnHeader src;
		private System.Windows.Forms.ColumnHeader dst;
		private System.Windows.Forms.ColumnHeader type;
		private System.Windows.Forms.DataGridView excludeGrid;
		private DevExpress.XtraEditors.DataNavigator excludeNav;
		private DevExpress.XtraEditors.SimpleButton bDelProfile;
		private System.Windows.Forms.RibbonButton bAbout;
		private DevExpress.XtraEditors.SimpleButton dirFTP;
		private DevExpress.XtraEditors.SimpleButton dirLocal;
		private DevExpress.XtraEditors.SimpleButton bTestConnection;
		private System.Windows.Forms.FolderBrowserDialog fld;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider errors;
    private System.Windows.Forms.RibbonButton bCopyCurrentProfile;
    private System.Windows.Forms.RibbonButton bNewProfile;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel status;
    
    /// <summary>
    /// Profile being edited or used; null after a profile is deleted.
    /// </summary>
    SettingProfile profile;
		/// <summary>
		/// Binding manager for profile; EndCurrentEdit pushes editor text into the profile before
		/// saving or after a folder picker sets a field in code.
		/// </summary>
		System.Windows.Forms.PropertyManager cm;
		/// <summary>
		/// Current local tree, FileItem keyed by FileName; this table is what gets serialized as
		/// the snapshot.
		/// </summary>
		Hashtable htLocWebFiles;
		/// <summary>
		/// Snapshot from the data file, describing what was on the server after the last saved
		/// publish.
		/// </summary>
		Hashtable htRemWebFiles;

		private Utils.FTPAccess ftp;
		/// <summary>
		/// An empty profile is bound at once so cm is not null and the exclude grid has the columns
		/// loadProfiles adjusts.
		/// </summary>
		public Form1() {
			InitializeComponent();
			profile = new SettingProfile();
			bindAttrs();

			htLocWebFiles = new Hashtable();

			ftp = new FTPAccess();
      // The cursor shows waiting while the FTP connection is open.
      ftp.OnConnected += new MethodInvoker(ftpAccess_OnConnected);
      ftp.OnDisconnected += new MethodInvoker(ftpAccess_OnDisconnected);

      this.Text = String.Format("Rapid FTP Copy Version {0}",System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

			loadProfiles();
		}
    private void ftpAccess_OnDisconnected() {
      Utils.Various.SetMouseCursorWaiting(false);
    }
    private void ftpAccess_OnConnected() {
      Utils.Various.SetMouseCursorWaiting(true);
    }
		/// <summary>
		/// Loads every *.profile in the startup folder (no subfolders) and adds a drop-down button
		/// for each; the grid column setup relies on the columns created by the binding done in the
		/// constructor.
		/// </summary>
		private void loadProfiles() {
			string[] fileprnames = Directory.GetFiles(Application.StartupPath, "*.profile", SearchOption.TopDirectoryOnly);
			foreach (string fn in fileprnames) {
        SettingProfile sp = SettingProfile.Load(fn, crp);
				addProfileButton(sp, fn);
			}
			excludeGrid.Columns[0].Width = 300;
			excludeGrid.Columns[0].HeaderText = "Exclude pattern";
		}
		/// <summary>
		/// Button text is "Name (file.profile)"; Tag and spx.Button link button and profile both
		/// ways so a click finds the profile and deletion can remove the button.
		/// </summary>
		private void addProfileButton(SettingProfile spx, string filePath) {
			System.IO.FileInfo fi = new System.IO.FileInfo(filePath);

			RibbonButton b = new RibbonButton();
      

			bProfile.DropDownItems.Add(b);

			b.AltKey = null;
			b.DropDownArrowSize = new System.Drawing.Size(5, 3);
			b.Enabled = true;
			b.SetBounds(new Rectangle(0,0,50, 20));
			b.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
			b.Tag = null;
			b.ToolTip = null;
			b.ToolTipImage = null;
			b.ToolTipTitle = null;
			b.Text = spx.Name + " ("+fi.Name+")";
      b.Tag = spx;

      spx.Button = b;

			b.Click += new System.EventHandler(profileSelected_Click);
		}

		/// <summary>
		/// Activates the clicked profile and clears the command list, since rows built for the
		/// previous profile point at its paths.
		/// </summary>
		private void profileSelected_Click(object sender, System.EventArgs e) {
			RibbonButton rb = (RibbonButton)sender;
			SettingProfile sp = (SettingProfile) rb.Tag;
			fillProfileFrom(sp);

			bAcceptActual.Enabled = true;
			bUsedSpace.Enabled = true;
			bGetChanges.Enabled = true;
			bPublish.Enabled = true;
			bSaveSettings.Enabled = true;
      bCopyCurrentProfile.Enabled = true;
            
			updateTitle();

			// The name is locked for saved profiles because it determines the profile file name.
			eProfileName.Enabled = false;
			bDelProfile.Enabled = true;

			cmds.Items.Clear();
			cmdList.Clear();
		}

		/// <summary>
		/// Disconnects first because the FTP credentials are replaced with the new profile's before
		/// rebinding.
		/// </summary>
		private void fillProfileFrom(SettingProfile spx) {
			if (ftp.IsConnected) {
				ftp.Disconnect();
			}
			profile = spx;

			ftp.UserName = profile.FTPLogin;
			ftp.PWD = profile.FTPPassword;
			ftp.ServerAddress = profile.FTPHost;

			bindAttrs();
		}

		private void bSaveSettings_Click(object sender, System.EventArgs e) {
			saveProfile();
		}
		
		/// <summary>
		/// Commits editor text into profile, then validates; a new profile is refused if a file
		/// with its profile name already exists, otherwise it gets a drop-down button once before
		/// being saved.
		/// </summary>
		private void saveProfile() {
			// Without this, validation and Save would see the values from before the last edit.
			cm.EndCurrentEdit();

			string pn = eProfileName.Text.Trim();
			if (pn.Length == 0) {
				MessageBox.Show("Profile name is empty");
				eProfileName.Focus();
				return;
			}

      string errList;
			if (!profile.IsValid(out errList)) {
				MessageBox.Show(errList, "Profile settings problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tc.SelectedTabPage = this.tpSettings;
				return;
			}

			if (profile.IsNew) {
				if (File.Exists(profile.GetProfileName())) {
					MessageBox.Show("Profile name with the same name already exists. Set another profile name.");
					eProfileName.Focus();
					return;					
				}
				addProfileButton(profile, profile.GetProfileName());
			}

			profile.Save(crp);
			// Rebinds and reloads the FTP credentials from the just-saved values.
			fillProfileFrom(profile);
			updateTitle();
			eProfileName.Enabled = false;
      bCopyCurrentProfile.Enabled = true;
      
			buttonsSelectedProfile();
		}
		private void updateTitle() {
			if (profile != null) {
				this.Text = string.Format("Rapid FTP Copy Version {0}, Profile: {1}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), profile.Name);
			} else {
				this.Text = string.Format("Rapid FTP Copy Version {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
			}
		}
		/// <summary>
		/// Starts an unsaved profile: the name field is unlocked, and the actions that need a saved
		/// profile are disabled until saveProfile runs.
		/// </summary>
		private void bNewProfile_Click(object sender, System.EventArgs e) {
      bCopyCurrentProfile.Enabled = false;
			profile = new SettingProfile();
			profile.Reset();
			bindAttrs();
      
			bSaveSettings.Enabled = true;

			tc.SelectedTabPage = this.tpSettings;
			// Lets the tab switch be processed before the name field takes focus.
			Application.DoEvents();
			eProfileName.Focus();
			Application.DoEvents();
			eProfileName.Enabled = true;

			buttonsNoProfile();

			bTestConnection.Enabled = true;
			dirFTP.Enabled = true;
			dirLocal.Enabled = true;
		}
		private void buttonsNoProfile() {
			bool b = false;
			bAcceptActual.Enabled = b;
			bDelProfile.Enabled = b;
			bGetChanges.Enabled = b;
			bPublish.Enabled = b;
			bUsedSpace.Enabled = b;
		}

		private void buttonsSelectedProfile() {
			bool b = true;
			bAcceptActual.Enabled = b;
			bDelProfile.Enabled = b;
			bGetChanges.Enabled = b;
			bPublish.Enabled = b;
			bUsedSpace.Enabled = b;
		}

		/// <summary>
		/// Existing bindings are cleared first, because WinForms throws when a second binding is
		/// added for the same Text property; with no profile the editors are blanked and cm becomes
		/// null.
		/// </summary>
		private void bindAttrs() {
			eProfileName.DataBindings.Clear();
			eFTPHost.DataBindings.Clear();
			eFTPLogin.DataBindings.Clear();
			eFTPPassword.DataBindings.Clear();
			eFTPRemoteFolder.DataBindings.Clear();
			eLocalSourcePath.DataBindings.Clear();

			if (profile != null) {
				eProfileName.DataBindings.Add("Text", profile, "Name");
				eFTPHost.DataBindings.Add("Text", profile, "FTPHost");
				eFTPLogin.DataBindings.Add("Text", profile, "FTPLogin");
				eFTPPassword.DataBindings.Add("Text", profile, "FTPPassword");
				eFTPRemoteFolder.DataBindings.Add("Text", profile, "FTPRemoteFolder");
				eLocalSourcePath.DataBindings.Add("Text", profile, "LocalSourcePath");
			
				excludeGrid.DataSource = profile.Excludes;

				excludeNav.DataSource = excludeGrid.DataSource;
				// The form's BindingContext gives one PropertyManager per profile object, so cm is
				// re-fetched after every profile change.
				cm =(System.Windows.Forms.PropertyManager) this.BindingContext[profile];
			} else {

				excludeGrid.DataSource = null;
				excludeNav.DataSource = null;
				eProfileName.Text = "";
				eFTPHost.Text = "";
				eFTPLogin.Text = "";
				eFTPPassword.Text = "";
				eFTPRemoteFolder.Text = "";
				eLocalSourcePath.Text = "";
				cm = null;
			}
		}
    /// <summary>
    /// Order matters: the local walk fills htLocWebFiles, the snapshot fills htRemWebFiles, and
    /// only then can compareFiles diff them.
    /// </summary>
    private void bFindChanges_Click(object sender, System.EventArgs e) {
      string errList;
      if (!profile.IsValid(out errList)) {
        MessageBox.Show(errList, "Profile settings problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        tc.SelectedTabPage = this.tpSettings;
        return;
      }
      tc.SelectedTabPage = this.tpFiles;
      Application.DoEvents();
			log.Items.Clear();
			l("Comparison begin");
			cmds.Items.Clear();
      cmdList.Clear();


      loadCurLocalWeb();
      loadSavedFiles();
      compareFiles();
      l("Comparison end");
    }

    /// <summary>
    /// Runs the checked rows over FTP; if doCmds reports success and the user agrees, the local
    /// tree becomes the new snapshot and the list is cleared.
    /// </summary>
    private void bPublish_Click(object sender, System.EventArgs e) {
			refresfPG();
			if (tman.IsTrial && tman.IsExpired) {
				MessageBox.Show("Application use is expired.\r\nPlease buy and register Rapid FTP Copy\r\nContact: sales@vendor.example","Rapid FTP Copy expiration", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			log.Items.Clear();
			bool b = false;
			// Nothing connects unless at least one row is checked.
			if (cmds.CheckedIndices.Count > 0) {
				l("Copy begin");
				try {
					ftp.Timeout = 10000;
					ftp.Connect();
					if (!ftp.IsConnected) {
						MessageBox.Show("FTP connection problem. Please check connection settings", "FTP connection problem", MessageBoxButtons.OK, MessageBoxIcon.Information);
            tc.SelectedTabPage = this.tpSettings;
						Application.DoEvents();
						return;
					}

					ftp.Timeout = 10000;
					l("FTP connected");
					b = doCmds();
					ftp.Disconnect();
					l("FTP disconnected");
					if (b) {
						// Declining keeps the old snapshot, so the next Find Changes lists the
						// same commands again.
						if (MessageBox.Show("Save ?", "?", MessageBoxButtons.YesNo) == DialogResult.Yes) {
							saveFiles();
							cmdList.Clear();
							cmds.Items.Clear();
						}
					}
				} catch(Exception ex) {
					l(getError(ex));
					ftp.Disconnect();
					l("FTP disconnected");

					tc.SelectedTabPage = this.tpLog;
					Application.DoEvents();
				}
				l("Copy end");
			} else {

				l("Nothing to copy");
			}
		}

		private void refresfPG() {
		}
    /// <summary>
    /// Connects and walks the remote folder, logging each directory, then prints the recorded
    /// directories with their sizes and the total, and copies that list to the clipboard.
    /// </summary>
    private void rbUsedSpace_Click(object sender, System.EventArgs e) {
      string errList;
      if (!profile.IsValid(out errList)) {
        MessageBox.Show(errList, "Profile settings problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        tc.SelectedTabPage = this.tpSettings;
        return;
      }
      tc.SelectedTabPage = this.tpLog;
			Application.DoEvents();

			usedSpaceDirs.Clear();
			log.Items.Clear();

			l("Connection to FTP...");
			log.Update();
			try {
					ftp.Connect();
					ftp.Timeout = 10000;
					l("Data calculation begin...");
					log.Update();
					// This FileInfo is the tree node type with ParentDir, MySize and Path, not
					// System.IO.FileInfo, which the file names in full where it means that one.
					FileInfo top = new FileInfo();
					top.ParentDir = null;
					top.MySize = 0;
					top.Path = profile.FTPRemoteFolder;

					Application.DoEvents();
					getFtpDirFiles(top);
					Application.DoEvents();
					ftp.Disconnect();
					Application.DoEvents();

					string txt = "";
					string ln = "";

					l("--Results--");
					foreach(FileInfo f in usedSpaceDirs) {
						Application.DoEvents();
						// The format adds group separators, e.g. 1234567 prints as "1,234,567",
						// and 0 prints as "0".
						ln = f.Path +" : "+ f.MySize.ToString("###,###,###,##0");
						l(ln);
						txt += f.Path +" : "+ f.MySize.ToString("###,###,###,##0")+"\r\n";
					}
					l("Total: "+ top.MySize.ToString("###,###,###,##0"));
					Clipboard.SetDataObject(txt);

					l("Done");

			}catch(Exception ex){
				l("Error: "+ ex.Message);
			} finally {
				// Makes sure the connection is closed even after an error in the walk.
				if (ftp.IsConnected) ftp.Disconnect();
			}


		}

    /// <summary>
    /// Records the current local tree as the snapshot without uploading anything, for when the
    /// server already matches the local folder.
    /// </summary>
    private void bAcceptActual_Click(object sender, System.EventArgs e) {
			string errList;
			if (!profile.IsValid(out errList)) {
				MessageBox.Show(errList, "Profile settings problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        tc.SelectedTabPage = this.tpSettings;
				return;
			}
			try {
				loadCurLocalWeb();
				saveFiles();
				l("Saved");
				cmds.Items.Clear();
				cmdList.Clear();
			} catch(Exception ex) {
				l(ex.Message);
				tc.SelectedTabPage = tpLog;
			}
		}
		/// <summary>
		/// Overwrites the profile's data file with htLocWebFiles, so it must be filled by
		/// loadCurLocalWeb before this runs.
		/// </summary>
		private void saveFiles() {
			string fileName = profile.GetDataName();
			IFormatter formatter = new BinaryFormatter();
			Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			formatter.Serialize(stream, htLocWebFiles);
			stream.Close();

		}

    private void bHelp_Click(object sender, System.EventArgs e) {
			System.Diagnostics.Process.Start("http://www.vendor.example/app/ftpcopy/");
		}

    /// <summary>
    /// After confirmation, removes the data and profile files and the drop-down button, then
    /// unbinds, leaving no profile selected.
    /// </summary>
    private void bDelProfile_Click(object sender, System.EventArgs e) {
			if (MessageBox.Show("Delete selected profile?", "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				File.Delete(profile.GetDataName());
				File.Delete(profile.GetProfileName());
				bProfile.DropDownItems.Remove(profile.Button);
				profile = null;
				bindAttrs();
				disableBtns();
        bDelProfile.Enabled = false;
        bCopyCurrentProfile.Enabled = false;
        bProfile.ShowDropDown();
			}
		}

    private void disableBtns() {
			bAcceptActual.Enabled = false;
			bUsedSpace.Enabled = false;
			bGetChanges.Enabled = false;
			bPublish.Enabled = false;
      bSaveSettings.Enabled = false;
			updateTitle();
		}

    private void bAbout_Click(object sender, System.EventArgs e) {
			AboutBox1 fm = new AboutBox1();
			fm.SetTMan(tman);
			fm.ShowDialog();
		}

    /// <summary>
    /// Setting Text in code does not update the binding by itself, so EndCurrentEdit copies the
    /// chosen path into profile.
    /// </summary>
    private void dirLocal_Click(object sender, System.EventArgs e) {
			if (fld.ShowDialog() == DialogResult.OK) {
				if (fld.SelectedPath.Length > 0) {
					string pth = fld.SelectedPath;
					Strings.SetLastChar(ref pth,'\\');
					eLocalSourcePath.Text = pth;
					cm.EndCurrentEdit();
				}
			}
		}

    /// <summary>
    /// Tests the host, login and password typed in the editors on port 21, then changes into the
    /// remote folder held by profile; each failure marks the matching fields, and a passing test
    /// offers to save.
    /// </summary>
    private void bTestConnection_Click(object sender, System.EventArgs e) {
			refresfPG();
			bool pass = true;

			errors.ClearErrors();
			log.Items.Clear();

			l("Connection testing started...");
			try {
				pass = ftp.Connect( this.eFTPHost.Text, 21, this.eFTPLogin.Text, this.eFTPPassword.Text);
				if (!pass) {
					l("Connection login failed...");
					errors.SetError(eFTPHost, "Connection test failed. Check this value");
					errors.SetError(eFTPLogin, "Connection test failed. Check this value");
					errors.SetError(eFTPPassword, "Connection test failed. Check this value");
				} 
			
				if (pass)	{
					// Only reached after a successful login.
					pass = ftp.ChangeWorkingDirectory(profile.FTPRemoteFolder);
					if (!pass) {
						l("Directory changing failed...");

						errors.SetError(this.eFTPRemoteFolder, "Connection test failed. Check this value");
					}
				}
			} catch(Exception e3) {
				pass = false;
				l("Connection login failed...");
				l(e3.Message);
				errors.SetError(eFTPHost, "Connection test failed. Check this value");
				errors.SetError(eFTPLogin, "Connection test failed. Check this value");
				errors.SetError(eFTPPassword, "Connection test failed. Check this value");
				MessageBox.Show(e3.Message, "Connection test", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				if (ftp.IsConnected) ftp.Disconnect();
			}

			if (!pass) { 
				l("Connection testing failed...");
			} else {
				l("Connection testing passed...");
				if (MessageBox.Show("Test passed.\r\n\r\nSave configuration?", "Connection test", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					saveProfile();
				}
			}
			l("Connection testing finished...");
		}

    /// <summary>
    /// Lets the user browse the server with the typed credentials and writes the chosen folder back
    /// through the binding.
    /// </summary>
    private void dirFTP_Click(object sender, System.EventArgs e) {
			FTPFolderBrowser fm = new FTPFolderBrowser();
			fm.SetFTP(this.eFTPHost.Text, this.eFTPLogin.Text, this.eFTPPassword.Text);
			fm.ShowIcon = false;
			if (fm.ShowDialog() == DialogResult.OK) {
				eFTPRemoteFolder.Text = fm.SelectedFolder;
				cm.EndCurrentEdit();
			}
		}

    /// <summary>
    /// The test and browse buttons follow the delete button, so they are enabled only while a
    /// profile is active.
    /// </summary>
    private void bDelProfile_EnabledChanged(object sender, System.EventArgs e) {
      bTestConnection.Enabled = bDelProfile.Enabled;
      dirLocal.Enabled = bDelProfile.Enabled;
      dirFTP.Enabled = bDelProfile.Enabled;
		}

    /// <summary>
    /// Builds a new profile from the current settings but not its name, so the user must enter one
    /// before saving; the same ExcludeItem objects are added to both profiles.
    /// </summary>
    private void bProfileNewCopy_Click(object sender, System.EventArgs e) {
			//copy profile
			SettingProfile spn = new SettingProfile();
			spn.Reset();
			foreach(ExcludeItem ei in profile.Excludes) {
				spn.Excludes.Add(ei);
			}
			spn.FTPHost = profile.FTPHost;
			spn.FTPLogin = profile.FTPLogin;
			spn.FTPPassword = profile.FTPPassword;
			spn.FTPRemoteFolder = profile.FTPRemoteFolder;
			spn.LocalSourcePath = profile.LocalSourcePath;
			profile = spn;

			bindAttrs();
      
			bSaveSettings.Enabled = true;

			tc.SelectedTabPage = this.tpSettings;
			Application.DoEvents();
			eProfileName.Focus();
			Application.DoEvents();
			eProfileName.Enabled = true;

			buttonsNoProfile();

			bTestConnection.Enabled = true;
			dirFTP.Enabled = true;
			dirLocal.Enabled = true;
		}

    /// <summary>
    /// The status bar shows the button's tooltip, falls back to its text when the tooltip is empty,
    /// and stays blank when it is null.
    /// </summary>
    private void bButton_MouseEnter(object sender, MouseEventArgs e) {
      RibbonButton rb = (RibbonButton)sender;
      string s = "";
      if (rb.ToolTip != null) {
        s = rb.ToolTip;
        if (s.Length == 0) s = rb.Text;
      }
      status.Text = s;
    }

    private void bButton_MouseLeave(object sender, MouseEventArgs e) {
      status.Text = "";
    }
		/// <summary>
		/// Appends a line, selects it so the list scrolls to the end, and repaints at once, since
		/// callers run long loops on the UI thread.
		/// </summary>
		public void l(string str) {
			log.Items.Add(str);
			log.SelectedIndex = log.Items.Count - 1;
			log.Update();
			Application.DoEvents();
		}

		void loadCurLocalWeb() {
			htLocWebFiles.Clear();
			addFiles(profile.LocalSourcePath);
		}
		/// <summary>
		/// With no data file the snapshot is empty, so every local file and directory is treated as
		/// new.
		/// </summary>
		void loadSavedFiles() {
			string fileName = profile.GetDataName();
			if (File.Exists(fileName)) {
				IFormatter formatter = new BinaryFormatter();
				// Deserialization goes through SavedFilesBinder, so a file naming any other type
				// fails with a SerializationException.
				formatter.Binder = new SavedFilesBinder();
				Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
				try {
					htRemWebFiles = (Hashtable)formatter.Deserialize(stream);
				} finally {
					stream.Close();
				}
			} else {
				if (htRemWebFiles == null) {
					htRemWebFiles = new Hashtable();
				} else {
					htRemWebFiles.Clear();
				}
			}
		}

		/// <summary>
		/// Resolves each type named in the data file and throws unless isAllowed accepts it.
		/// </summary>
		class SavedFilesBinder : SerializationBinder {
			public override Type BindToType(string assemblyName, string typeName) {
				Type t = Type.GetType(typeName + ", " + assemblyName, false);
				if (t == null || !isAllowed(t)) throw new SerializationException("Type not allowed in saved file: " + typeName);
				return t;
			}
			/// <summary>
			/// Arrays are judged by their element type; types of this application pass, and types
			/// of the core library pass only if they are not delegates and sit in the listed
			/// namespaces.
			/// </summary>
			static bool isAllowed(Type t) {
				if (t.IsArray) return isAllowed(t.GetElementType());
				if (t.Assembly == typeof(Form1).Assembly) return true;
				if (t.Assembly != typeof(object).Assembly) return false;
				if (typeof(Delegate).IsAssignableFrom(t) || t.FullName == "System.DelegateSerializationHolder") return false;
				return t.Namespace == "System" || t.Namespace == "System.Collections" || t.Namespace == "System.Collections.Generic"
					|| t.Namespace == "System.Globalization" || t.Namespace == "System.IO";
			}
		}

		/// <summary>
		/// Codes: "1" make a directory present only locally, "3" copy a new or changed file, "2"
		/// delete a file present only in the snapshot, "4" delete such a directory. For example, a
		/// local file missing from the snapshot gives "3", and a snapshot directory missing locally
		/// gives "4".
		/// </summary>
		void compareFiles() {
			FileItem f3;
			foreach(object o in htLocWebFiles.Values) {
				FileItem f = (FileItem)o;
				if (!htRemWebFiles.ContainsKey(f.FileName)) {
					if (f.Directory) {
            addCmd("1",f);
					} else {
            addCmd("3",f);
					}
				}
			}

			foreach(object o in htRemWebFiles.Values) {
				FileItem f = (FileItem)o;
				if (!htLocWebFiles.ContainsKey(f.FileName)) {
					if (f.Directory) {
						addCmd("4",f);

					} else {
            addCmd("2",f);
					}

				}
			}


			// Files present on both sides are copied again when FileItem.Equal reports a
			// difference; the local item supplies the source path.
			foreach(FileItem fw in htRemWebFiles.Values) {
				f3 = (FileItem)htLocWebFiles[fw.FileName];
				if (f3 == null) continue;
				if (f3.Directory) continue;
				if (!fw.Equal(f3)) {
          addCmd("3",f3);
				}
			}
      fillCmds();
		}
		/// <summary>
		/// Expects pth to end in a backslash; the segment between the last two backslashes is the
		/// directory name tested against the excludes, and an excluded directory drops its whole
		/// subtree.
		/// </summary>
		void addFiles(string pth) {
			int skip = pth.Length;
			string st = pth.Trim().ToLower();
			int p1 = st.LastIndexOf('\\');
			int p2 = st.LastIndexOf('\\',p1 -1);
			// Example: "c:\web\img\" gives p1 = 10 and p2 = 6, so dirName is "img".
			string dirName = st.Substring(p2 + 1, p1 - p2 - 1);
			if (dirName != null) {
				if (profile.ExcludeThis(dirName)) return;
			}
			System.IO.FileInfo fi = new System.IO.FileInfo(pth);
			FileItem fio = new FileItem(fi);
			if (fio.FileName != null) htLocWebFiles.Add(fio.FileName, fio);
			try {
				string[] ss = Directory.GetDirectories(pth);
				DirectoryInfo di = new DirectoryInfo(pth);
				System.IO.FileInfo[] fis = di.GetFiles();

				foreach(System.IO.FileInfo fff in fis) {
					// Files starting with "~" and hidden files never enter the table.
					if (fff.Name[0] == '~') continue;
					if ((fff.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) continue;
					fio = new FileItem(fff);
					htLocWebFiles.Add(fio.FileName, fio);
				}

				foreach(string fileName in ss) {
					addFiles(fileName + "\\");
				}
			} catch {
        l("Error at directory reading: "+pth);
			}

		}
		/// <summary>
		/// Destination path: strip TrimLeft characters from the local name, prefix the remote
		/// folder, turn backslashes into slashes; e.g. with TrimLeft 7, "c:\web\img\a.png" and
		/// remote "/www/" gives "/www/img/a.png".
		/// </summary>
		void addCmd(string sort, FileItem fi) {
			string cmdLine;
			string dstr="";
      switch (sort) {
        case "1": dstr = "Make dir"; break;
        case "2": dstr = "Del file"; break;
        case "3": dstr = "Copy"; break;
        case "4": dstr = "Del Dir"; break;
      }

			// Names shorter than TrimLeft produce no command.
			if (fi.FileName.Length < profile.TrimLeft) return;
      string s2 = fi.FileName.Substring(profile.TrimLeft);
			s2 = profile.FTPRemoteFolder + s2;
			s2 = s2.Replace("\\", "/");

			// The sort key starts with the code, so sorting puts all "1" rows first, then "2", "3"
			// and "4", each group ordered by source path so a parent directory precedes its
			// contents; doCmds later splits this key on ";".
			cmdLine = sort+";" +fi.FileName+";"+ s2 +";"+ dstr;

			CommandItem ci = new CommandItem();
			ci.Src = fi.FileName;
			ci.Dst = s2;
			ci.Oper = sort;
			ci.OperStr = dstr;
			ci.SortString = cmdLine;
			cmdList.Add(ci);
    }
    /// <summary>
    /// Rows enter cmds in SortString order, so doCmds runs them in that order.
    /// </summary>
    private void fillCmds() {
			SortedList sl = new SortedList();
			foreach(CommandItem ci in cmdList) sl.Add(ci.SortString, ci);
			cmds.BeginUpdate();
			for(int x=0; x< sl.Count; x++) {
				CommandItem ci = (CommandItem) sl.GetByIndex(x);
				cmds.Items.Add(ci.CreateListViewItem());
			}
			cmds.EndUpdate();
		}
		/// <summary>
		/// Joins the messages of the exception and all inner exceptions with ", ".
		/// </summary>
		string getError(Exception e) {
			string msg = "";
			for (Exception x = e; x != null; x = x.InnerException) {
				if (msg.Length > 0) msg += ", ";
				msg += x.Message;
			}
			return msg;
		}

		/// <summary>
		/// The forward pass runs codes 1 to 3, so directories exist before files are copied into
		/// them; the backward pass runs code 4, deleting the deepest directories first. A delete
		/// that reports "No such file or directory" counts as success; any other delete error is
		/// logged and makes the result false.
		/// </summary>
		bool doCmds() {
			string[] ss;
			string sort;
			string src;
			string dest;
			int i =0;
			bool bSucceeded= true;

			cmds.Focus();
			Application.DoEvents();
			for(i =0; i< cmds.Items.Count; i++) {
				ListViewItem lvi = cmds.Items[i];
				if (!lvi.Checked) continue;
				cmds.SelectedIndices.Clear();
				lvi.Selected = true;
				lvi.EnsureVisible();
				cmds.Update();
				Application.DoEvents();

				CommandItem ci =(CommandItem) lvi.Tag;
				string s2 = ci.SortString;
				Application.DoEvents();
				// Waits half a second before each checked row.
				System.Threading.Thread.Sleep(500);
				ss = s2.Split(';');
				src= ss[1];
				dest = ss[2];
				sort = ss[0];
				switch(sort) {
					case "1": ftpMD(dest); break;
					case "2":
						try{
							ftp.DeleteFile(dest);
						}catch(Exception e) { 
							//*** server returns following when file not exists:
							//DELE - 550 No such file or directory
							if (e.Message.IndexOf("No such file or directory") == -1) {
								l(getError(e));
							bSucceeded = false;
							continue;
							}
						}
						break;
					case "3": ftpUpload(src, dest);break;
				}
			}

			for(i = cmds.Items.Count -1 ; i >= 0; i--) {
				ListViewItem lvi = cmds.Items[i];
				if (!lvi.Checked) continue;

				lvi.EnsureVisible();
				CommandItem ci =(CommandItem) lvi.Tag;
				string s2 = ci.SortString;
				Application.DoEvents();
				ss = s2.Split(';');
				src= ss[1];
				dest = ss[2];
				sort = ss[0];
				switch(sort) {
					case "4":
						try{
							ftp.DeleteDirectory(dest);
						}catch(Exception e) {//*** server returns following when file not exists:
							//DELE - 550 No such file or directory
							
							if (e.Message.IndexOf("No such file or directory") == -1) {
								l(getError(e));
							bSucceeded = false;
							continue;
							}
						}
						break;
				}
			}

			// An empty list reports failure, so there is no save prompt.
			if (cmds.Items.Count == 0) bSucceeded = false;

			return bSucceeded;
		}
		/// <summary>
		/// The parent path of dest, e.g. "/www/img/" for "/www/img/a.png", is probed by listing it;
		/// if the listing throws, the directories are created before the upload.
		/// </summary>
		void ftpUpload(string src, string dest) {
			string pth;

			int p1 = dest.LastIndexOf("/");
			pth = dest.Substring(0,p1) + "/";
			try {
				ftp.GetFiles(pth);
			} catch {
				ftpMD(pth);
			}
			ftp.UploadFile(src, dest);
		}
		/// <summary>
		/// Starts at the server root and enters each segment in turn, creating missing ones; empty
		/// segments from leading or trailing slashes are skipped, and the working directory ends at
		/// the deepest one.
		/// </summary>
		void ftpMD(string pth) {
			string[] ss = pth.Split('/');
			bool b = ftp.ChangeWorkingDirectory("/");
			foreach(string st in ss) {
				if (st.Length == 0) continue;
				b = ftp.ChangeWorkingDirectory(st);
				if (!b){
					ftp.CreateDirectory(st);
					b = ftp.ChangeWorkingDirectory(st);
				}
			}
		}
		/// <summary>
		/// A listing error is logged and treated as an empty directory; entries whose names start
		/// with "." are skipped, and each file's size is added to its directory and every ancestor.
		/// </summary>
		void getFtpDirFiles(FileInfo parent) {
			level += 1;
			Utils.FTPFile[] ss =null;
			try {
				Application.DoEvents();
				ss = ftp.GetFileInfos(parent.Path);
				Application.DoEvents();
			}catch(Exception e) {
				l(e.Message);
			}
			l(parent.Path);
			if (ss != null) {
				foreach(Utils.FTPFile f in ss) {
					Application.DoEvents();
					if (f.Dir) {
						if (f.Name[0] == '.') continue;
						FileInfo fi = new FileInfo();
						fi.ParentDir = parent;
						fi.Path = parent.Path + f.Name + "/";
						if (level < 3) {
							usedSpaceDirs.Add(fi);
						}
						getFtpDirFiles(fi);
					} else {
						addSize(parent, f.Size);
					}
				}
			}
			level -= 1;
		}
		/// <summary>
		/// Walks up the ParentDir chain, e.g. 100 bytes in a subfolder of top adds 100 to that
		/// subfolder and 100 to top, so top.MySize ends as the grand total.
		/// </summary>
		void addSize(FileInfo parent, long size) {
			FileInfo f = parent;
			while(f != null) {
				f.MySize += size;
				f = f.ParentDir;
			}
		}




		#region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.ribbon1 = new System.Windows.Forms.Ribbon();
      this.rtFTP = new System.Windows.Forms.RibbonTab();
      this.rpFTP = new System.Windows.Forms.RibbonPanel();
      this.bProfile = new System.Windows.Forms.RibbonButton();
      this.ribbonSeparator1 = new System.Windows.Forms.RibbonSeparator();
      this.bGetChanges = new System.Windows.Forms.RibbonButton();
      this.bPublish = new System.Windows.Forms.RibbonButton();
      this.rpSetts = new System.Windows.Forms.RibbonPanel();
      this.bProfileCommands = new System.Windows.Forms.RibbonButton();
      this.bNewProfile = new System.Windows.Forms.RibbonButton();
      this.bCopyCurrentProfile = new System.Windows.Forms.RibbonButton();
      this.bSaveSettings = new System.Windows.Forms.RibbonButton();
      this.rpOther = new System.Windows.Forms.RibbonPanel();
      this.bUsedSpace = new System.Windows.Forms.RibbonButton();
      this.bAcceptActual = new System.Windows.Forms.RibbonButton();
      this.bHelp = new System.Windows.Forms.RibbonButton();
      this.bAbout = new System.Windows.Forms.RibbonButton();
      this.tc = new DevExpress.XtraTab.XtraTabControl();
      this.tpFiles = new DevExpress.XtraTab.XtraTabPage();
      this.cmds = new System.Windows.Forms.ListView();
      this.src = new System.Windows.Forms.ColumnHeader();
      this.dst = new System.Windows.Forms.ColumnHeader();
      this.type = new System.Windows.Forms.ColumnHeader();
      this.tpLog = new DevExpress.XtraTab.XtraTabPage();
      this.log = new DevExpress.XtraEditors.ListBoxControl();
      this.tpSettings = new DevExpress.XtraTab.XtraTabPage();
      this.pSettings = new DevExpress.XtraEditors.PanelControl();
      this.bTestConnection = new DevExpress.XtraEditors.SimpleButton();
      this.dirFTP = new DevExpress.XtraEditors.SimpleButton();
      this.dirLocal = new DevExpress.XtraEditors.SimpleButton();
      this.bDelProfile = new DevExpress.XtraEditors.SimpleButton();
      this.eFTPRemoteFolder = new DevExpress.XtraEditors.TextEdit();
      this.eFTPPassword = new DevExpress.XtraEditors.TextEdit();
      this.eFTPLogin = new DevExpress.XtraEditors.TextEdit();
      this.eFTPHost = new DevExpress.XtraEditors.TextEdit();
      this.eLocalSourcePath = new DevExpress.XtraEditors.TextEdit();
      this.eProfileName = new DevExpress.XtraEditors.TextEdit();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.tbExcludes = new DevExpress.XtraTab.XtraTabPage();
      this.excludeGrid = new System.Windows.Forms.DataGridView();
      this.excludeNav = new DevExpress.XtraEditors.DataNavigator();
      this.excludes = new System.Windows.Forms.RichTextBox();
      this.fld = new System.Windows.Forms.FolderBrowserDialog();
      this.errors = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.status = new System.Windows.Forms.ToolStripStatusLabel();
      ((System.ComponentModel.ISupportInitialize)(this.tc)).BeginInit();
      this.tc.SuspendLayout();
      this.tpFiles.SuspendLayout();
      this.tpLog.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.log)).BeginInit();
      this.tpSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pSettings)).BeginInit();
      this.pSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPRemoteFolder.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPLogin.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPHost.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eLocalSourcePath.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eProfileName.Properties)).BeginInit();
      this.tbExcludes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.excludeGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errors)).BeginInit();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ribbon1
      // 
      this.ribbon1.Location = new System.Drawing.Point(0, 0);
      this.ribbon1.Minimized = false;
      this.ribbon1.Name = "ribbon1";
      this.ribbon1.Size = new System.Drawing.Size(797, 115);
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
      this.rpFTP.ButtonMoreVisible = false;
      this.rpFTP.Items.Add(this.bProfile);
      this.rpFTP.Items.Add(this.ribbonSeparator1);
      this.rpFTP.Items.Add(this.bGetChanges);
      this.rpFTP.Items.Add(this.bPublish);
      this.rpFTP.Tag = null;
      this.rpFTP.Text = "FTP Copying";
      // 
      // bProfile
      // 
      this.bProfile.AltKey = null;
      this.bProfile.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bProfile.Image = ((System.Drawing.Image)(resources.GetObject("bProfile.Image")));
      this.bProfile.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.DropDown;
      this.bProfile.SmallImage = ((System.Drawing.Image)(resources.GetObject("bProfile.SmallImage")));
      this.bProfile.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.bProfile.Tag = null;
      this.bProfile.Text = "Profile";
      this.bProfile.ToolTip = "Select profile for FTP optimized file copying";
      this.bProfile.ToolTipImage = null;
      this.bProfile.ToolTipTitle = null;
      this.bProfile.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bProfile.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // ribbonSeparator1
      // 
      this.ribbonSeparator1.AltKey = null;
      this.ribbonSeparator1.Enabled = false;
      this.ribbonSeparator1.Image = null;
      this.ribbonSeparator1.Tag = null;
      this.ribbonSeparator1.Text = null;
      this.ribbonSeparator1.ToolTip = null;
      this.ribbonSeparator1.ToolTipImage = null;
      this.ribbonSeparator1.ToolTipTitle = null;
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
      this.bGetChanges.Text = "Find Changes";
      this.bGetChanges.ToolTip = "Find changed, deleted and new files";
      this.bGetChanges.ToolTipImage = null;
      this.bGetChanges.ToolTipTitle = "Get Changes";
      this.bGetChanges.Click += new System.EventHandler(this.bFindChanges_Click);
      this.bGetChanges.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bGetChanges.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // bPublish
      // 
      this.bPublish.AltKey = null;
      this.bPublish.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bPublish.Enabled = false;
      this.bPublish.Image = ((System.Drawing.Image)(resources.GetObject("bPublish.Image")));
      this.bPublish.SmallImage = ((System.Drawing.Image)(resources.GetObject("bPublish.SmallImage")));
      this.bPublish.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bPublish.Tag = null;
      this.bPublish.Text = "Publish";
      this.bPublish.ToolTip = "Publish changed, deleted and new files to FTP";
      this.bPublish.ToolTipImage = null;
      this.bPublish.ToolTipTitle = "Publish";
      this.bPublish.Click += new System.EventHandler(this.bPublish_Click);
      this.bPublish.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bPublish.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // rpSetts
      // 
      this.rpSetts.ButtonMoreVisible = false;
      this.rpSetts.Items.Add(this.bProfileCommands);
      this.rpSetts.Items.Add(this.bSaveSettings);
      this.rpSetts.Tag = null;
      this.rpSetts.Text = "Profile Settings";
      // 
      // bProfileCommands
      // 
      this.bProfileCommands.AltKey = null;
      this.bProfileCommands.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bProfileCommands.DropDownItems.Add(this.bNewProfile);
      this.bProfileCommands.DropDownItems.Add(this.bCopyCurrentProfile);
      this.bProfileCommands.Image = ((System.Drawing.Image)(resources.GetObject("bProfileCommands.Image")));
      this.bProfileCommands.SmallImage = ((System.Drawing.Image)(resources.GetObject("bProfileCommands.SmallImage")));
      this.bProfileCommands.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.bProfileCommands.Tag = null;
      this.bProfileCommands.Text = "New/Copy";
      this.bProfileCommands.ToolTip = "Create new profile or copy current profile";
      this.bProfileCommands.ToolTipImage = null;
      this.bProfileCommands.ToolTipTitle = null;
      this.bProfileCommands.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bProfileCommands.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // bNewProfile
      // 
      this.bNewProfile.AltKey = null;
      this.bNewProfile.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bNewProfile.Image = null;
      this.bNewProfile.SmallImage = ((System.Drawing.Image)(resources.GetObject("bNewProfile.SmallImage")));
      this.bNewProfile.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bNewProfile.Tag = null;
      this.bNewProfile.Text = "Create New Profile";
      this.bNewProfile.ToolTip = "Create new profile";
      this.bNewProfile.ToolTipImage = null;
      this.bNewProfile.ToolTipTitle = null;
      this.bNewProfile.Click += new System.EventHandler(this.bNewProfile_Click);
      this.bNewProfile.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bNewProfile.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // bCopyCurrentProfile
      // 
      this.bCopyCurrentProfile.AltKey = null;
      this.bCopyCurrentProfile.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bCopyCurrentProfile.Enabled = false;
      this.bCopyCurrentProfile.Image = ((System.Drawing.Image)(resources.GetObject("bCopyCurrentProfile.Image")));
      this.bCopyCurrentProfile.SmallImage = ((System.Drawing.Image)(resources.GetObject("bCopyCurrentProfile.SmallImage")));
      this.bCopyCurrentProfile.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bCopyCurrentProfile.Tag = null;
      this.bCopyCurrentProfile.Text = "Copy Current Profile";
      this.bCopyCurrentProfile.ToolTip = "Create copy of current profile";
      this.bCopyCurrentProfile.ToolTipImage = null;
      this.bCopyCurrentProfile.ToolTipTitle = null;
      this.bCopyCurrentProfile.Click += new System.EventHandler(this.bProfileNewCopy_Click);
      this.bCopyCurrentProfile.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bCopyCurrentProfile.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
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
      this.bSaveSettings.Text = "Save";
      this.bSaveSettings.ToolTip = "Save current profile settings";
      this.bSaveSettings.ToolTipImage = null;
      this.bSaveSettings.ToolTipTitle = null;
      this.bSaveSettings.Click += new System.EventHandler(this.bSaveSettings_Click);
      this.bSaveSettings.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bSaveSettings.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // rpOther
      // 
      this.rpOther.ButtonMoreVisible = false;
      this.rpOther.Items.Add(this.bUsedSpace);
      this.rpOther.Items.Add(this.bAcceptActual);
      this.rpOther.Items.Add(this.bHelp);
      this.rpOther.Items.Add(this.bAbout);
      this.rpOther.Tag = null;
      this.rpOther.Text = "Advanced";
      // 
      // bUsedSpace
      // 
      this.bUsedSpace.AltKey = null;
      this.bUsedSpace.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bUsedSpace.Enabled = false;
      this.bUsedSpace.Image = ((System.Drawing.Image)(resources.GetObject("bUsedSpace.Image")));
      this.bUsedSpace.SmallImage = ((System.Drawing.Image)(resources.GetObject("bUsedSpace.SmallImage")));
      this.bUsedSpace.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bUsedSpace.Tag = null;
      this.bUsedSpace.Text = "Used Space";
      this.bUsedSpace.ToolTip = "Calculate used space at FTP";
      this.bUsedSpace.ToolTipImage = null;
      this.bUsedSpace.ToolTipTitle = null;
      this.bUsedSpace.Click += new System.EventHandler(this.rbUsedSpace_Click);
      this.bUsedSpace.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bUsedSpace.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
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
      this.bAcceptActual.ToolTip = "Accept actual state - local site is equal to FTP";
      this.bAcceptActual.ToolTipImage = null;
      this.bAcceptActual.ToolTipTitle = null;
      this.bAcceptActual.Click += new System.EventHandler(this.bAcceptActual_Click);
      this.bAcceptActual.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bAcceptActual.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // bHelp
      // 
      this.bHelp.AltKey = null;
      this.bHelp.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bHelp.Image = ((System.Drawing.Image)(resources.GetObject("bHelp.Image")));
      this.bHelp.SmallImage = ((System.Drawing.Image)(resources.GetObject("bHelp.SmallImage")));
      this.bHelp.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bHelp.Tag = null;
      this.bHelp.Text = "Help";
      this.bHelp.ToolTip = "Product web site";
      this.bHelp.ToolTipImage = null;
      this.bHelp.ToolTipTitle = null;
      this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
      this.bHelp.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bHelp.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // bAbout
      // 
      this.bAbout.AltKey = null;
      this.bAbout.DropDownArrowSize = new System.Drawing.Size(5, 3);
      this.bAbout.Image = ((System.Drawing.Image)(resources.GetObject("bAbout.Image")));
      this.bAbout.SmallImage = ((System.Drawing.Image)(resources.GetObject("bAbout.SmallImage")));
      this.bAbout.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
      this.bAbout.Tag = null;
      this.bAbout.Text = "About";
      this.bAbout.ToolTip = "About && Registration";
      this.bAbout.ToolTipImage = null;
      this.bAbout.ToolTipTitle = null;
      this.bAbout.Click += new System.EventHandler(this.bAbout_Click);
      this.bAbout.MouseEnter += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseEnter);
      this.bAbout.MouseLeave += new System.Windows.Forms.MouseEventHandler(this.bButton_MouseLeave);
      // 
      // tc
      // 
      this.tc.Appearance.BackColor = System.Drawing.Color.LightSteelBlue;
      this.tc.Appearance.Options.UseBackColor = true;
      this.tc.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tc.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Right;
      this.tc.Location = new System.Drawing.Point(0, 115);
      this.tc.Name = "tc";
      this.tc.SelectedTabPage = this.tpFiles;
      this.tc.Size = new System.Drawing.Size(797, 328);
      this.tc.TabIndex = 2;
      this.tc.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpFiles,
            this.tpLog,
            this.tpSettings,
            this.tbExcludes});
      // 
      // tpFiles
      // 
      this.tpFiles.Controls.Add(this.cmds);
      this.tpFiles.Image = ((System.Drawing.Image)(resources.GetObject("tpFiles.Image")));
      this.tpFiles.Name = "tpFiles";
      this.tpFiles.Size = new System.Drawing.Size(788, 295);
      this.tpFiles.Text = "Files";
      // 
      // cmds
      // 
      this.cmds.CheckBoxes = true;
      this.cmds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.src,
            this.dst,
            this.type});
      this.cmds.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmds.FullRowSelect = true;
      this.cmds.GridLines = true;
      this.cmds.Location = new System.Drawing.Point(0, 0);
      this.cmds.Name = "cmds";
      this.cmds.Size = new System.Drawing.Size(788, 295);
      this.cmds.TabIndex = 0;
      this.cmds.UseCompatibleStateImageBehavior = false;
      this.cmds.View = System.Windows.Forms.View.Details;
      this.src.Text = "Source";
      this.src.Width = 342;
      this.dst.Text = "Destination";
      this.dst.Width = 369;
      this.type.Text = "Type";
      // 
      // tpLog
      // 
      this.tpLog.Controls.Add(this.log);
      this.tpLog.Image = ((System.Drawing.Image)(resources.GetObject("tpLog.Image")));
      this.tpLog.Name = "tpLog";
      this.tpLog.Size = new System.Drawing.Size(788, 295);
      this.tpLog.Text = "Log";
      // 
      // log
      // 
      this.log.Dock = System.Windows.Forms.DockStyle.Fill;
      this.log.Location = new System.Drawing.Point(0, 0);
      this.log.Name = "log";
      this.log.Size = new System.Drawing.Size(788, 295);
      this.log.TabIndex = 0;
      // 
      // tpSettings
      // 
      this.tpSettings.Controls.Add(this.pSettings);
      this.tpSettings.Image = ((System.Drawing.Image)(resources.GetObject("tpSettings.Image")));
      this.tpSettings.Name = "tpSettings";
      this.tpSettings.Size = new System.Drawing.Size(788, 295);
      this.tpSettings.Text = "Settings";
      // 
      // pSettings
      // 
      this.pSettings.Controls.Add(this.bTestConnection);
      this.pSettings.Controls.Add(this.dirFTP);
      this.pSettings.Controls.Add(this.dirLocal);
      this.pSettings.Controls.Add(this.bDelProfile);
      this.pSettings.Controls.Add(this.eFTPRemoteFolder);
      this.pSettings.Controls.Add(this.eFTPPassword);
      this.pSettings.Controls.Add(this.eFTPLogin);
      this.pSettings.Controls.Add(this.eFTPHost);
      this.pSettings.Controls.Add(this.eLocalSourcePath);
      this.pSettings.Controls.Add(this.eProfileName);
      this.pSettings.Controls.Add(this.labelControl6);
      this.pSettings.Controls.Add(this.labelControl5);
      this.pSettings.Controls.Add(this.labelControl4);
      this.pSettings.Controls.Add(this.labelControl3);
      this.pSettings.Controls.Add(this.labelControl2);
      this.pSettings.Controls.Add(this.labelControl1);
      this.pSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pSettings.Location = new System.Drawing.Point(0, 0);
      this.pSettings.Name = "pSettings";
      this.pSettings.Size = new System.Drawing.Size(788, 295);
      this.pSettings.TabIndex = 0;
      // 
      // bTestConnection
      // 
      this.bTestConnection.Enabled = false;
      this.bTestConnection.Location = new System.Drawing.Point(224, 232);
      this.bTestConnection.Name = "bTestConnection";
      this.bTestConnection.Size = new System.Drawing.Size(94, 23);
      this.bTestConnection.TabIndex = 16;
      this.bTestConnection.Text = "Test connection";
      this.bTestConnection.Click += new System.EventHandler(this.bTestConnection_Click);
      // 
      // dirFTP
      // 
      this.dirFTP.Enabled = false;
      this.dirFTP.Image = ((System.Drawing.Image)(resources.GetObject("dirFTP.Image")));
      this.dirFTP.Location = new System.Drawing.Point(556, 147);
      this.dirFTP.Name = "dirFTP";
      this.dirFTP.Size = new System.Drawing.Size(43, 23);
      this.dirFTP.TabIndex = 15;
      this.dirFTP.Text = "...";
      this.dirFTP.Click += new System.EventHandler(this.dirFTP_Click);
      // 
      // dirLocal
      // 
      this.dirLocal.Enabled = false;
      this.dirLocal.Image = ((System.Drawing.Image)(resources.GetObject("dirLocal.Image")));
      this.dirLocal.Location = new System.Drawing.Point(556, 43);
      this.dirLocal.Name = "dirLocal";
      this.dirLocal.Size = new System.Drawing.Size(43, 23);
      this.dirLocal.TabIndex = 13;
      this.dirLocal.Text = "...";
      this.dirLocal.Click += new System.EventHandler(this.dirLocal_Click);
      // 
      // bDelProfile
      // 
      this.bDelProfile.Enabled = false;
      this.bDelProfile.Location = new System.Drawing.Point(133, 232);
      this.bDelProfile.Name = "bDelProfile";
      this.bDelProfile.Size = new System.Drawing.Size(75, 23);
      this.bDelProfile.TabIndex = 12;
      this.bDelProfile.Text = "Delete Profile";
      this.bDelProfile.Click += new System.EventHandler(this.bDelProfile_Click);
      this.bDelProfile.EnabledChanged += new System.EventHandler(this.bDelProfile_EnabledChanged);
      // 
      // eFTPRemoteFolder
      // 
      this.eFTPRemoteFolder.Location = new System.Drawing.Point(133, 150);
      this.eFTPRemoteFolder.Name = "eFTPRemoteFolder";
      this.eFTPRemoteFolder.Size = new System.Drawing.Size(405, 20);
      this.eFTPRemoteFolder.TabIndex = 11;
      // 
      // eFTPPassword
      // 
      this.eFTPPassword.Location = new System.Drawing.Point(133, 124);
      this.eFTPPassword.Name = "eFTPPassword";
      this.eFTPPassword.Properties.PasswordChar = '*';
      this.eFTPPassword.Size = new System.Drawing.Size(405, 20);
      this.eFTPPassword.TabIndex = 9;
      // 
      // eFTPLogin
      // 
      this.eFTPLogin.Location = new System.Drawing.Point(132, 98);
      this.eFTPLogin.Name = "eFTPLogin";
      this.eFTPLogin.Size = new System.Drawing.Size(405, 20);
      this.eFTPLogin.TabIndex = 7;
      // 
      // eFTPHost
      // 
      this.eFTPHost.Location = new System.Drawing.Point(132, 72);
      this.eFTPHost.Name = "eFTPHost";
      this.eFTPHost.Size = new System.Drawing.Size(405, 20);
      this.eFTPHost.TabIndex = 5;
      // 
      // eLocalSourcePath
      // 
      this.eLocalSourcePath.Location = new System.Drawing.Point(133, 46);
      this.eLocalSourcePath.Name = "eLocalSourcePath";
      this.eLocalSourcePath.Size = new System.Drawing.Size(405, 20);
      this.eLocalSourcePath.TabIndex = 3;
      // 
      // eProfileName
      // 
      this.eProfileName.Enabled = false;
      this.eProfileName.Location = new System.Drawing.Point(133, 20);
      this.eProfileName.Name = "eProfileName";
      this.eProfileName.Size = new System.Drawing.Size(405, 20);
      this.eProfileName.TabIndex = 1;
      // 
      // labelControl6
      // 
      this.labelControl6.Location = new System.Drawing.Point(63, 23);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(64, 13);
      this.labelControl6.TabIndex = 0;
      this.labelControl6.Text = "Profile Name:";
      // 
      // labelControl5
      // 
      this.labelControl5.Location = new System.Drawing.Point(27, 153);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(99, 13);
      this.labelControl5.TabIndex = 10;
      this.labelControl5.Text = "FTP Remoter Folder:";
      // 
      // labelControl4
      // 
      this.labelControl4.Location = new System.Drawing.Point(55, 127);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(71, 13);
      this.labelControl4.TabIndex = 8;
      this.labelControl4.Text = "FTP Password:";
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(76, 101);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(50, 13);
      this.labelControl3.TabIndex = 6;
      this.labelControl3.Text = "FTP Login:";
      // 
      // labelControl2
      // 
      this.labelControl2.Location = new System.Drawing.Point(79, 75);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(47, 13);
      this.labelControl2.TabIndex = 4;
      this.labelControl2.Text = "FTP Host:";
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(38, 49);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(89, 13);
      this.labelControl1.TabIndex = 2;
      this.labelControl1.Text = "Local Source Path:";
      // 
      // tbExcludes
      // 
      this.tbExcludes.Controls.Add(this.excludeGrid);
      this.tbExcludes.Controls.Add(this.excludeNav);
      this.tbExcludes.Controls.Add(this.excludes);
      this.tbExcludes.Image = ((System.Drawing.Image)(resources.GetObject("tbExcludes.Image")));
      this.tbExcludes.Name = "tbExcludes";
      this.tbExcludes.Size = new System.Drawing.Size(788, 295);
      this.tbExcludes.Text = "Exclude Files && Dirs";
      // 
      // excludeGrid
      // 
      this.excludeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.excludeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.excludeGrid.Location = new System.Drawing.Point(0, 24);
      this.excludeGrid.Name = "excludeGrid";
      this.excludeGrid.Size = new System.Drawing.Size(788, 271);
      this.excludeGrid.TabIndex = 1;
      // 
      // excludeNav
      // 
      this.excludeNav.Dock = System.Windows.Forms.DockStyle.Top;
      this.excludeNav.Location = new System.Drawing.Point(0, 0);
      this.excludeNav.Name = "excludeNav";
      this.excludeNav.Size = new System.Drawing.Size(788, 24);
      this.excludeNav.TabIndex = 2;
      this.excludeNav.Text = "dataNavigator1";
      // 
      // excludes
      // 
      this.excludes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.excludes.Location = new System.Drawing.Point(0, 0);
      this.excludes.Name = "excludes";
      this.excludes.Size = new System.Drawing.Size(788, 295);
      this.excludes.TabIndex = 0;
      this.excludes.Text = "";
      // 
      // errors
      // 
      this.errors.ContainerControl = this;
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status});
      this.statusStrip1.Location = new System.Drawing.Point(0, 443);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(797, 22);
      this.statusStrip1.TabIndex = 3;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // status
      // 
      this.status.BackColor = System.Drawing.SystemColors.ActiveBorder;
      this.status.Name = "status";
      this.status.Size = new System.Drawing.Size(0, 17);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.ClientSize = new System.Drawing.Size(797, 465);
      this.Controls.Add(this.tc);
      this.Controls.Add(this.ribbon1);
      this.Controls.Add(this.statusStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Form1";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Rapid FTP Copy";
      ((System.ComponentModel.ISupportInitialize)(this.tc)).EndInit();
      this.tc.ResumeLayout(false);
      this.tpFiles.ResumeLayout(false);
      this.tpLog.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.log)).EndInit();
      this.tpSettings.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pSettings)).EndInit();
      this.pSettings.ResumeLayout(false);
      this.pSettings.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPRemoteFolder.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPLogin.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eFTPHost.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eLocalSourcePath.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eProfileName.Properties)).EndInit();
      this.tbExcludes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.excludeGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errors)).EndInit();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion
	}
}
