/*
 * Wraps an edtFTPnet client in FTPAccess, which connects, logs in and then lists, transfers,
 * creates and deletes remote files and folders. It writes a log line around each step and turns
 * the library's transfer events into progress calls on LogClass.Log. Connect must succeed before
 * the other operations, since login and binary mode are set only there. FTPFolderBrowser is a
 * dialog that holds its own FTPAccess: SetFTP stores the account, the first idle moment connects
 * and lists the root, and double-clicks walk a slash-terminated current path up or down. Closing
 * the form disconnects, and the chosen folder is read from SelectedFolder afterwards.
 */
using System;
using System.Collections.Generic;
using EnterpriseDT.Net.Ftp;
using System.IO;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// Keeps one FTPClient for its whole lifetime. The account fields are read only by the
    /// parameterless Connect, and every operation other than Connect expects a logged-in session.
    /// </summary>
    public class FTPAccess
    {
        #region fields
        private FTPClient ftp;
        /// <summary>
        /// Backing delegates for the OnConnected and OnDisconnected events; they stay null until a
        /// handler is added, so callers check for null before invoking them.
        /// </summary>
        private MethodInvoker onConnected;
        private MethodInvoker onDisconnected;

        /// <summary>
        /// Read only by the parameterless Connect; the four-argument overload takes its own values,
        /// and its pwd parameter hides the field of the same name.
        /// </summary>
        private string userName;
        private string pwd;
        private string serverAddress;
        #endregion

        #region events
        /// <summary>
        /// Raised after a successful login in Connect, not when the control connection opens.
        /// </summary>
        public event MethodInvoker OnConnected
        {
            add { onConnected += value; }
            remove { onConnected -= value; }
        }

        /// <summary>
        /// Raised only after Quit succeeds; if there is no connection or Quit throws, handlers are
        /// not called.
        /// </summary>
        public event MethodInvoker OnDisconnected
        {
            add { onDisconnected += value; }
            remove { onDisconnected -= value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Configures the client once; Connect later overwrites RemoteHost and ControlPort on every
        /// call.
        /// </summary>
        public FTPAccess()
        {
            ftp = new FTPClient();
            ftp.ConnectMode = FTPConnectMode.PASV;
            ftp.DeleteOnFailure = true;
            ftp.ParsingCulture = new System.Globalization.CultureInfo("");
            ftp.ControlPort = 21;
            ftp.StrictReturnCodes = true;
            ftp.Timeout = 0;
            ftp.TransferBufferSize = 4096;
            ftp.TransferNotifyInterval = 4096;

            // Progress flow: DownloadFile calls PrgInit with the remote size, BytesTransferred
            // reports counts through PrgChange, and TransferCompleteEx ends with PrgDone; uploads
            // get PrgChange and PrgDone without a PrgInit.
            ftp.BytesTransferred += new EnterpriseDT.Net.Ftp.BytesTransferredHandler(ftp_BytesTransferred);
            ftp.TransferStartedEx += new TransferHandler(ftp_TransferStartedEx);
            ftp.TransferCompleteEx += new TransferHandler(ftp_TransferCompleteEx);
            // This second assignment replaces the 4096 set above, so it is the value the client
            // keeps.
            ftp.TransferNotifyInterval = 10 * 1000; //10s
        }

        private void ftp_TransferCompleteEx(object sender, TransferEventArgs e)
        {
            LogClass.Log.PrgDone();
        }

        /// <summary>
        /// Subscribed in the constructor but does nothing.
        /// </summary>
        private void ftp_TransferStartedEx(object sender, TransferEventArgs e)
        {

        }
        #endregion

        #region members

        public bool IsConnected
        {
            get { return ftp.Connected; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string PWD
        {
            get { return pwd; }
            set { pwd = value; }
        }

        public string ServerAddress
        {
            get { return serverAddress; }
            set { serverAddress = value; }
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        public void Disconnect()
        {
            // The start and finish lines are logged even when there was no connection; a failing
            // Quit is logged and not rethrown, so callers never see it.
            LogClass.Log.AddLog("FTP Disconnect started...");
            if (ftp.Connected)
            {
                try
                {
                    ftp.Quit();
                    if (onDisconnected != null) onDisconnected();
                }
                catch (Exception ex)
                {
                    LogClass.Log.AddLog(ex.Message, true);
                }
            }
            LogClass.Log.AddLog("FTP Disconnect finished...");
        }

        /// <summary>
        /// set ftp timeout
        /// </summary>
        public int Timeout
        {
            // Passes straight through to the client with no range check.
            get { return ftp.Timeout; }
            set { ftp.Timeout = value; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Connect to FTP
        /// </summary>
        public bool Connect()
        {
            // Always uses control port 21 together with the stored ServerAddress, UserName and
            // PWD.
            return(this.Connect(serverAddress, 21, userName, pwd));
        }

        /// <summary>
        /// Returns true only when the connect step succeeded and the client reports itself
        /// connected; login runs only then, and a failed login throws to the caller instead of
        /// returning false.
        /// </summary>
        public bool Connect(string remoteHost, int controlPort, string loginID, string pwd)
        {

            ftp.RemoteHost = remoteHost;
            ftp.ControlPort = controlPort;

            LogClass.Log.AddLog("FTP Connection started...");

            // Connect errors are caught inside connectionWithTimeout and arrive here as false.
            bool b = connectionWithTimeout();

            if (b)
            {
                if (!ftp.Connected)
                {
                    LogClass.Log.AddLog("OK, but not connected!");
                    b = false;
                }
            }

            LogClass.Log.AddLog("FTP Connection finishe...");

            if (b)
            {
                LogClass.Log.AddLog("FTP Login started...");
                ftp.Login(loginID, pwd);
                LogClass.Log.AddLog("FTP Login finished...");
                if (onConnected != null) onConnected();
                // Every later Get and Put on this session uses binary transfer.
                ftp.TransferType = FTPTransferType.BINARY;
            }
            return b;
        }

        /// <summary>
        /// Connection with timeout 10s
        /// </summary>
        private bool connectionWithTimeout()
        {
            // Returns true only when ftp.Connect returns without throwing; any exception is logged
            // and turns into false.
            bool connected = false;

            // A Windows Forms timer whose tick handler throws; it is stopped on both the success
            // and the failure path so it does not tick once the attempt has ended. It cannot tick
            // while Connect blocks the UI thread, so an unset client timeout is set to the same
            // 10s for the connect alone.
            Timer t = new Timer();
            int timeout = ftp.Timeout;
            try
            {
                t.Interval = 10 * 1000; //10s
                t.Tick += new EventHandler(t_Tick);
                t.Start();

                LogClass.Log.AddLog("FTP Connection Timer started...");

                if (timeout == 0) ftp.Timeout = t.Interval;
                ftp.Connect();

                t.Stop();

                connected = true;
            }
            catch (Exception e)
            {
                t.Stop();
                LogClass.Log.AddLog(e.Message);
            }
            ftp.Timeout = timeout;
            return connected;
        }

        private void t_Tick(object sender, System.EventArgs e)
        {
            throw new Exception("Break FTP Connection due to timeout!");
        }

        /// <summary>
        /// Get Files Array
        /// </summary>
        public string[] GetFiles(string dir)
        {
            // Returns the names from a plain listing without the '.' and '..' entries; when
            // nothing remains it returns null rather than an empty array, so callers must check
            // for null.
            LogClass.Log.AddLog("FTP GetFiles started...");
            string[] retval = null;
            string[] fileList = null;
            List<string> files = new List<string>();
            //vrati aj . and .. , teba odlisit

            fileList = ftp.Dir(dir, false);
            if (fileList != null)
            {
                foreach (string s in fileList)
                {
                    // FileInfo only supplies the last segment of each name for the dot checks; the
                    // original string is what gets added.
                    FileInfo f = new FileInfo(s);
                    if (f.Name == ".") continue;
                    if (f.Name == "..") continue;
                    files.Add(s);
                }
            }
            if (files.Count > 0)
            {
                retval = files.ToArray();
            }

            LogClass.Log.AddLog("FTP GetFiles finished...");
            return retval;
        }

        /// <summary>
        /// Delete file on server
        /// </summary>
        /// <param name="remote">remote path</param>
        public void DeleteFile(string remote)
        {
            // Client exceptions are not caught here, unlike in DownloadFile and UploadFile; the
            // same holds for CreateDirectory and DeleteDirectory.
            LogClass.Log.AddLog("FTP Deleting started...");
            ftp.Delete(remote);
            LogClass.Log.AddLog("FTP Deleting finished...");
        }

        /// <summary>
        /// Download remote file to local
        /// </summary>
        /// <param name="local">local path</param>
        /// <param name="remote">remote path</param>
        public bool DownloadFile(string local, string remote)
        {
            // Returns true only when no error other than reply 226 occurred and the local file
            // exists afterwards.
            LogClass.Log.AddLog("FTP Download started...");
            bool b = false;
            try
            {
                // The remote size is read first so the progress log has its total before bytes
                // start arriving.
                long l = ftp.Size(remote);
                LogClass.Log.PrgInit(l);
                ftp.Get(local, remote);
                b = true;
            }
            catch (FTPException ftpE) //nemalo by nastat
            {
                // FTP reply 226 means the data connection closed after a completed transfer, so
                // this exception still counts as success.
                if (ftpE.ReplyCode == 226)
                {
                    b = true;
                }
                else
                {
                    // On any other FTP error, a partly written local file is removed so it is not
                    // taken for a good download.
                    if (File.Exists(local))
                    {
                        File.Delete(local);
                    }
                    LogClass.Log.AddLog(ftpE.Message, true);
                }
            }
            catch (Exception e)
            {
                // Non-FTP errors are logged, but any local file is left in place.
                LogClass.Log.AddLog(e.Message, true);
            }

            if (b)
            {
                // Success also requires the local file to exist, so a 226 with no file still
                // returns false.
                b = File.Exists(local);
            }

            LogClass.Log.AddLog("FTP Download finished...");

            return b;
        }

        /// <summary>
        /// Upload file on FTP server
        /// </summary>
        /// <param name="local">local path</param>
        /// <param name="remote">remote path</param>
        public bool UploadFile(string local, string remote)
        {
            // Returns true when Put finishes, or fails only with reply 226; other errors are
            // logged and give false, and no local or remote check follows.
            LogClass.Log.AddLog("FTP Upload started...");
            bool returnVal = false;
            try
            {
                ftp.Put(local, remote);
                returnVal = true;
            }
            catch (FTPException ftpe)
            {
                if (ftpe.ReplyCode == 226)
                {
                    returnVal = true;
                }
                else
                {
                    LogClass.Log.AddLog(ftpe.Message, true);
                }
            }
            catch (Exception e)
            {
                LogClass.Log.AddLog(e.Message, true);
            }

            LogClass.Log.AddLog("FTP Upload finished...");
            return returnVal;
        }

        private void ftp_BytesTransferred(object sender, EnterpriseDT.Net.Ftp.BytesTransferredEventArgs e)
        {
            // The count is passed on unchanged; how it shows as progress depends on the total
            // given to PrgInit.
            LogClass.Log.PrgChange(e.ByteCount);
        }

        /// <summary>
        /// Create directory on ftp
        /// </summary>
        public void CreateDirectory(string dir)
        {
            LogClass.Log.AddLog("FTP MKDir started...");
            ftp.MkDir(dir);
            LogClass.Log.AddLog("FTP MKDir finished...");
        }

        /// <summary>
        /// Change curr working directory on ftp
        /// </summary>
        public bool ChangeWorkingDirectory(string dir)
        {
            // Reports failure as false and logs it instead of throwing.
            bool retval = false;
            LogClass.Log.AddLog("FTP CHDir started...");
            try
            {
                ftp.ChDir(dir);
                retval = true;
            }
            catch (Exception e)
            {
                LogClass.Log.AddLog("FTP CHDir error: " + e.Message);
            }
            LogClass.Log.AddLog("FTP CHDir finished...");
            return retval;
        }

        /// <summary>
        /// Delete remote directory
        /// </summary>
        public void DeleteDirectory(string dest)
        {
            LogClass.Log.AddLog("FTP Directory deleting started...");
            ftp.RmDir(dest);
            LogClass.Log.AddLog("FTP Directory deleting finished...");
        }

        /// <summary>
        /// Return all files/subforlders as FTPFile info objects
        /// </summary>
        public FTPFile[] GetFileInfos(string path)
        {
            // Wraps each detailed entry in this namespace's FTPFile, which the folder browser
            // reads for Dir and Name; unlike GetFiles, '.' and '..' are kept and the result is an
            // array, not null.
            EnterpriseDT.Net.Ftp.FTPFile[] ftpFiles = ftp.DirDetails(path);

            List<FTPFile> files = new List<FTPFile>();
            foreach (EnterpriseDT.Net.Ftp.FTPFile ff in ftpFiles)
            {
                files.Add(new FTPFile(ff));
            }
            return files.ToArray();
        }
        #endregion


    }

    /// <summary>
    /// Dialog to select folder on ftp server - use SetFTP then via Show
    /// </summary>
    public class FTPFolderBrowser : Form
    {
        #region fields
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bSelect;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label lSelected;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Current remote folder, always starting and ending with '/'; '/' alone is the root, which
        /// loadDirs detects by its length of 1.
        /// </summary>
        private string curPath = "/";
        /// <summary>
        /// Selected folder
        /// </summary>
        public string SelectedFolder { get { return selFolder; } }
        /// <summary>
        /// Set only by the Select and Cancel buttons; it stays null if the dialog is closed any
        /// other way.
        /// </summary>
        private string selFolder;
        /// <summary>
        /// Created by SetFTP, which must be called before the dialog is shown, because the idle
        /// handler and FormClosing use it.
        /// </summary>
        private FTPAccess ftp;
        #endregion

        #region FTP settings
        /// <summary>
        /// Connecting waits for the first idle moment after construction, so it runs on the UI
        /// thread once the message loop is running and SetFTP has been called.
        /// </summary>
        public FTPFolderBrowser()
        {
            InitializeComponent();
            Application.Idle += new EventHandler(Application_Idle);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Unsubscribes at once, so the connect and the first listing run only on the first
            // idle event.
            Application.Idle -= new EventHandler(Application_Idle);

            // Any exception thrown here, such as a failed login or a refused connection, replaces
            // the list with a message and disables selecting.
            try
            {
                if (!ftp.Connect()) throw new Exception("Could not connect to " + ftp.ServerAddress);
                loadDirs();
            }
            catch (Exception ex)
            {
                listBox1.Items.Add("Connection problem:");
                listBox1.Items.Add(ex.Message);
                listBox1.Items.Add("Please close window and correct connection settings");
                bSelect.Enabled = false;
                listBox1.Enabled = false;
            }           
        }

        /// <summary>
        /// Set FTP account details
        /// </summary>
        public void SetFTP(string host, string user, string pw)
        {
            // Each call creates a new FTPAccess; the stored values are only used when the idle
            // handler calls Connect.
            ftp = new FTPAccess();

            ftp.ServerAddress = host;
            ftp.UserName = user;
            ftp.PWD = pw;
        }
        #endregion

        /// <summary>
        /// Load curr directory content; false when the listing fails, which is logged and leaves
        /// the list as it was.
        /// </summary>
        private bool loadDirs()
        {
            try
            {
                // The wait cursor is reset in finally whatever happens while listing.
                Various.SetMouseCursorWaiting(true);

                // curPath is sent as an absolute path, so the server's working directory is never
                // changed.
                FTPFile[] fileArray = ftp.GetFileInfos(curPath);
                //clear first

                listBox1.Items.Clear();
                // Lets the cleared list repaint before the entries are added.
                Application.DoEvents();

                foreach (FTPFile ff in fileArray)
                {
                    if (ff.Dir == false) continue; //zobraz len adresare
                    if (ff.Name == ".") continue; //nechceme to
                    if (ff.Name == ".." && curPath.Length == 1) continue; //ak je root, .. nezobrazuj
                    listBox1.Items.Add(ff);
                }

                Application.DoEvents();
            }
            catch (Exception e)
            {
                LogClass.Log.AddLog(e.Message, true);
                return false;
            }
            finally
            {
                Various.SetMouseCursorWaiting(false);
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bCancel = new System.Windows.Forms.Button();
            this.bSelect = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.lSelected = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(234, 265);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bSelect
            // 
            this.bSelect.Location = new System.Drawing.Point(333, 265);
            this.bSelect.Name = "bSelect";
            this.bSelect.Size = new System.Drawing.Size(83, 23);
            this.bSelect.TabIndex = 2;
            this.bSelect.Text = "Select folder";
            this.bSelect.UseVisualStyleBackColor = true;
            this.bSelect.Click += new System.EventHandler(this.bSelect_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(-1, 26);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(417, 225);
            this.listBox1.TabIndex = 3;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // lSelected
            // 
            this.lSelected.AutoSize = true;
            this.lSelected.Location = new System.Drawing.Point(70, 9);
            this.lSelected.Name = "lSelected";
            this.lSelected.Size = new System.Drawing.Size(12, 13);
            this.lSelected.TabIndex = 4;
            this.lSelected.Text = "/";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Selected:";
            // 
            // FTPFolderBrowser
            // 
            this.AcceptButton = this.bSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(417, 291);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lSelected);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.bSelect);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FTPFolderBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FTP Folder Browser";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FTPFolderBrowser_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Runs on every close path, including Select and Cancel, which both call Close.
        /// </summary>
        private void FTPFolderBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ftp.IsConnected) ftp.Disconnect();
        }

        #region events
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Double-clicking a folder enters it and '..' goes up; the list is then reloaded for the
        /// new curPath, and a folder that cannot be listed leaves curPath as it was.
        /// </summary>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            FTPFile ff = (FTPFile)listBox1.SelectedItem;
            if (ff != null)
            {
                string oldPath = curPath;
                updateCurPath(ff);
                if (!loadDirs())
                {
                    curPath = oldPath;
                    lSelected.Text = curPath;
                }
            }
        }

        /// <summary>
        /// update (go up or go down) curr path
        /// </summary>
        private void updateCurPath(FTPFile ff)
        {
            // Going up drops the last segment: for '/a/b/' the last '/' is at 4 and the one before
            // it at 2, so curPath becomes '/a/'. loadDirs hides '..' at the root, so this branch
            // never runs on '/'.
            if (ff.Name == "..")
            {
                int pos = curPath.LastIndexOf("/");
                pos = curPath.LastIndexOf("/", pos - 1); //predch.
                curPath = curPath.Substring(0, pos + 1);
            }
            else
            {
                // Going down appends the name and a trailing slash, e.g. '/a/' with 'c' gives
                // '/a/c/'.
                curPath = curPath + ff.Name + "/";
            }
            lSelected.Text = curPath;
            Application.DoEvents();
        }

        /// <summary>
        /// A single click only previews: the label shows the folder Select would return and curPath
        /// stays the same; picking '..' shows the current folder, not its parent.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            FTPFile ff = (FTPFile)listBox1.SelectedItem;
            if (ff != null)
            {
                if (ff.Name == "..")
                {
                    lSelected.Text = curPath;
                }
                else
                {
                    lSelected.Text = curPath + ff.Name + "/";
                }
            }
        }

        private void bSelect_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // The label text, not curPath, is returned, so a folder highlighted with a single
            // click is chosen without being entered.
            selFolder = lSelected.Text;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // An empty string marks a cancel for callers reading SelectedFolder.
            selFolder = "";
            Close();
        }
        #endregion


    }
}
