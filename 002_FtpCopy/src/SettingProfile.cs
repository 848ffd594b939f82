/*
 * Holds one FTP copy profile: local source folder, FTP host, login, password, remote folder,
 * display name and a list of exclude patterns. Save adjusts the trailing separators, serializes
 * the object to a base-64 string, encrypts it with the supplied Cryption and writes it beside the
 * executable. Load reverses those steps and then rebuilds the exclude list and TrimLeft. TrimLeft
 * always equals the length of the stored local path, because every setter path and Load recompute
 * it. IsValid and ExcludeThis work on the values held in memory.
 */
using DevExpress.XtraEditors;
using System;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utils;

namespace FtpCopy
{
	[Serializable]
	public class SettingProfile
	{
        [NonSerialized]
        private bool isNew;
        [NonSerialized]
        private System.Windows.Forms.RibbonButton btn;
        private string localPath;
        private string ftpHost, ftpLogin, ftpPwd, ftpRemoteFolder, name;
        [NonSerialized]
        private int trimLeft;

        private BindingList<ExcludeItem> excludes;

        #region properties
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        public RibbonButton Button
        {
            get { return btn; }
            set { btn = value; }
        }

        public string LocalSourcePath
        {
            get { return localPath; }
            set { setLocalPath( value); }
        }

        /// <summary>
        /// Calling Trim on a null value throws, so a null local path cannot be assigned through the
        /// property.
        /// </summary>
        private void setLocalPath( string value)
        {
            localPath = value.Trim();
            // For example, a path of "C:\Src\" gives 7.
            trimLeft = localPath.Length;
        }

        public string FTPHost
        {
            get { return ftpHost; }
            set { ftpHost = value; }
        }

        public string FTPLogin
        {
            get { return ftpLogin; }
            set { ftpLogin = value; }
        }

        public string FTPPassword
        {
            get { return ftpPwd; }
            set { ftpPwd = value; }
        }

        public string FTPRemoteFolder
        {
            get { return ftpRemoteFolder; }
            set { ftpRemoteFolder = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int TrimLeft
        {
            get { return trimLeft; }
        }
        #endregion

        public void Save(Cryption crp)
        {
            string fpth = GetProfileName();
            Strings.SetLastChar( ref ftpRemoteFolder, '/');
            Strings.SetLastChar( ref localPath, '\\');
            // Runs again after the separator change so that trimLeft matches the final path
            // length.
            setLocalPath( localPath);
            string data = Serialization.SerializeToString64(this);
            string cdata = crp.Encrypt( data);
            // Must use the same Unicode encoding that Load uses to read the file back.
            File.WriteAllText(fpth, cdata, System.Text.Encoding.Unicode);
            // Cleared only after the write succeeds, so a failed write leaves the profile marked
            // as new.
            IsNew = false;
        }

        public string GetProfileName()
        {
            return GetFileName( "profile");
        }
        public string GetDataName()
        {
            return GetFileName( "data");
        }
        /// <summary>
        /// The path is the startup folder plus the reduced profile name plus "." and ext. Two names
        /// that reduce to the same string share one file.
        /// </summary>
        public string GetFileName( string ext)
        {
            string fname = Strings.RemoveDiacriticsAndWhiteSpaces(name);
            string fpth = System.Windows.Forms.Application.StartupPath + "\\" + fname+"."+ext;
            return fpth;
        }

        public static SettingProfile Load(string fpth, Cryption crp)
        {
            string cdata = File.ReadAllText(fpth, System.Text.Encoding.Unicode);
            bool decrFailed;
            string data = crp.Decrypt(cdata, out decrFailed);
            // A failed decryption becomes an InvalidDataException that names the file, and no
            // partial profile is returned.
            if (decrFailed)
                throw new InvalidDataException("Profile can't be decrypted: " + fpth);
            SettingProfile ret = (SettingProfile)Serialization.DeserializeFromString64(data);
            // Deserialized data may carry no exclude list, so an empty one is supplied here.
            if ( ret.excludes == null)
                ret.excludes = new BindingList<ExcludeItem>();
            if ( ret.LocalSourcePath != null)
                ret.trimLeft = ret.LocalSourcePath.Length;
            return ret;
        }

        /// <summary>
        /// Only the name and the new flag change; the connection and path fields keep their current
        /// values.
        /// </summary>
        internal void Reset()
        {
            Name = "NewProfile";
            IsNew = true;
        }

        public BindingList<ExcludeItem> Excludes
        {
            get => getExcludes();
            set => excludes = value;
        }

        /// <summary>
        /// Creates the list lazily with AllowNew set, which also covers a null stored through the
        /// Excludes setter.
        /// </summary>
        private BindingList<ExcludeItem> getExcludes()
        {
            if (excludes == null)
            {
                excludes = new BindingList<ExcludeItem>();
                excludes.AllowNew = true;
            }
            return excludes;
        }
        public SettingProfile()
        {
            excludes = new BindingList<ExcludeItem>();
        }

        /// <summary>
        /// Only the exclude text is lowercased, so s2 must already be lowercase. For example, the
        /// entry "Bin" matches "c:\src\bin\a" but not "C:\Src\Bin\a". The first entry found inside
        /// s2 decides the result.
        /// </summary>
        internal bool ExcludeThis( string s2)
        {
            bool ret = false;
            if ( excludes.Count > 0)
            {
                foreach ( var e in excludes)
                {
                    // A row left blank excludes nothing.
                    if ( string.IsNullOrEmpty( e.Exclude))
                        continue;
                    if ( s2.IndexOf( e.Exclude.ToLower()) > -1)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Has side effects: a null password becomes "" and a null remote folder becomes "/". A
        /// value made only of spaces counts as empty. Each failed check adds one line to msg, and
        /// the method returns true only when msg is empty.
        /// </summary>
        internal bool IsValid(out string msg)
        {
            StringBuilder sb = new StringBuilder();
            if (ftpPwd == null)
                ftpPwd = "";
            if ( ftpRemoteFolder == null)
                ftpRemoteFolder = "/";

            if ( FTPHost == null)
                sb.AppendLine( "FTP Host setting is empty");
            else if ( FTPHost.Trim().Length == 0)
                sb.AppendLine( "FTP Host setting is empty");
            if ( FTPLogin == null)
                sb.AppendLine( "FTP Login setting is empty");
            else if ( FTPLogin.Trim().Length == 0)
                sb.AppendLine( "FTP Login setting is empty");
            if ( LocalSourcePath == null)
                sb.AppendLine( "Local path setting is empty");
            else if ( LocalSourcePath.Trim().Length == 0)
                sb.AppendLine( "Local path setting is empty");
            else if ( ! Directory.Exists( LocalSourcePath.Trim()))
                sb.AppendLine( "Local source path setting doesn't exist");
            msg = sb.ToString();
            return sb.Length == 0;
        }
    }
}
