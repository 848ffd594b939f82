/*
 * Stand-in for the FTP client API EnterpriseDT.Net.Ftp, which no package registry serves. It holds
 * only the members that FTPAccess calls and hands the work on to the FluentFTP package. An error
 * reply from the server is thrown as FTPException carrying the reply code and text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using FluentFTP;
using FluentFTP.Exceptions;

namespace EnterpriseDT.Net.Ftp
{
    public enum FTPConnectMode { ACTIVE, PASV }

    public enum FTPTransferType { ASCII, BINARY }

    public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);

    public delegate void TransferHandler(object sender, TransferEventArgs e);

    public class BytesTransferredEventArgs : EventArgs
    {
        public BytesTransferredEventArgs(string remoteFile, long byteCount)
        {
            RemoteFile = remoteFile;
            ByteCount = byteCount;
        }

        public string RemoteFile { get; private set; }
        public long ByteCount { get; private set; }
    }

    public class TransferEventArgs : EventArgs
    {
        public TransferEventArgs(string localFilePath, string remoteFilename)
        {
            LocalFilePath = localFilePath;
            RemoteFilename = remoteFilename;
        }

        public string LocalFilePath { get; private set; }
        public string RemoteFilename { get; private set; }
    }

    public class FTPException : Exception
    {
        public FTPException(string message, int replyCode) : base(message)
        {
            ReplyCode = replyCode;
        }

        public int ReplyCode { get; private set; }
    }

    public class FTPFile
    {
        public FTPFile(string name, bool dir, long size)
        {
            Name = name;
            Dir = dir;
            Size = size;
        }

        public string Name { get; private set; }
        public bool Dir { get; private set; }
        public long Size { get; private set; }
    }

    public class FTPClient
    {
        /// <summary>
        /// FluentFTP logs in as part of its connect, so Connect opens a control connection of its
        /// own and reads the server's greeting; Login closes it and connects FluentFTP with the
        /// account.
        /// </summary>
        private System.Net.Sockets.TcpClient control;
        private FtpClient client = new FtpClient();

        public FTPConnectMode ConnectMode { get; set; }
        public bool DeleteOnFailure { get; set; }
        public CultureInfo ParsingCulture { get; set; }
        public int ControlPort { get; set; } = 21;
        /// <summary>
        /// In this stub the flag is only stored and nothing reads it, unlike the EnterpriseDT
        /// client, where it makes the checks of reply codes strict.
        /// </summary>
        public bool StrictReturnCodes { get; set; }
        /// <summary>Milliseconds for the connect and each read; 0 keeps the library's own limits.</summary>
        public int Timeout { get; set; }
        public int TransferBufferSize { get; set; } = 4096;
        /// <summary>Bytes between two BytesTransferred events.</summary>
        public long TransferNotifyInterval { get; set; } = 4096;
        public string RemoteHost { get; set; }

        public FTPTransferType TransferType
        {
            get { return client.Config.UploadDataType == FtpDataType.Binary ? FTPTransferType.BINARY : FTPTransferType.ASCII; }
            set { client.Config.UploadDataType = client.Config.DownloadDataType = value == FTPTransferType.BINARY ? FtpDataType.Binary : FtpDataType.ASCII; }
        }

        public event BytesTransferredHandler BytesTransferred;
        public event TransferHandler TransferStartedEx;
        public event TransferHandler TransferCompleteEx;

        public bool Connected
        {
            get { return (control != null && control.Connected) || client.IsConnected; }
        }

        public void Connect()
        {
            control = new System.Net.Sockets.TcpClient();
            control.ReceiveTimeout = Timeout;
            run(() =>
            {
                IAsyncResult connecting = control.BeginConnect(RemoteHost, ControlPort, null, null);
                if (Timeout > 0 && !connecting.AsyncWaitHandle.WaitOne(Timeout))
                {
                    control.Close();
                    throw new TimeoutException("No connection to " + RemoteHost + " within " + Timeout + " ms");
                }
                control.EndConnect(connecting);
            });
            string greeting = new StreamReader(control.GetStream()).ReadLine() ?? "";
            if (!greeting.StartsWith("220")) throw new FTPException(greeting, code(greeting.Split(' ')[0]));
        }

        public void Login(string user, string password)
        {
            control.Close();
            client = new FtpClient(RemoteHost, user, password, ControlPort);
            client.Config.DataConnectionType = ConnectMode == FTPConnectMode.PASV ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            if (Timeout > 0)
            {
                client.Config.ConnectTimeout = client.Config.ReadTimeout = Timeout;
                client.Config.DataConnectionConnectTimeout = client.Config.DataConnectionReadTimeout = Timeout;
            }
            client.Config.TransferChunkSize = TransferBufferSize;
            if (ParsingCulture != null) client.Config.ListingCulture = ParsingCulture;
            client.Config.RetryAttempts = 1;
            run(() => client.Connect());
        }

        public void Quit()
        {
            if (control != null) control.Close();
            run(() => client.Disconnect());
        }

        /// <summary>Names in the folder; the full flag asks for the long listing lines.</summary>
        public string[] Dir(string dir, bool full)
        {
            return run(() =>
            {
                List<string> names = new List<string>();
                foreach (FtpListItem it in list(dir))
                    names.Add(full ? it.Input : it.Name);
                return names.ToArray();
            });
        }

        public FTPFile[] DirDetails(string dir)
        {
            return run(() =>
            {
                List<FTPFile> files = new List<FTPFile>();
                foreach (FtpListItem it in list(dir))
                    files.Add(new FTPFile(it.Name, it.Type == FtpObjectType.Directory, it.Size));
                return files.ToArray();
            });
        }

        /// <summary>
        /// FluentFTP answers a missing folder with an empty listing, so the folder is entered
        /// first: a server that refuses it throws its reply as an FTPException. Each listing
        /// starts with the folders "." and "..", which FluentFTP drops and FTPAccess's callers
        /// expect.
        /// </summary>
        private FtpListItem[] list(string dir)
        {
            string cwd = client.GetWorkingDirectory();
            client.SetWorkingDirectory(dir);
            client.SetWorkingDirectory(cwd);
            List<FtpListItem> items = new List<FtpListItem>();
            foreach (string dot in new[] { ".", ".." })
                items.Add(new FtpListItem { Name = dot, Input = dot, Type = FtpObjectType.Directory });
            items.AddRange(client.GetListing(dir));
            return items.ToArray();
        }

        public long Size(string remote)
        {
            return run(() => checkReply(client.Execute("SIZE " + remote), () => long.Parse(client.LastReply.Message.Trim())));
        }

        public void Get(string local, string remote)
        {
            transfer(local, remote, true, p => client.DownloadFile(local, remote, FtpLocalExists.Overwrite, FtpVerify.None, p));
        }

        public void Put(string local, string remote)
        {
            transfer(local, remote, false, p => client.UploadFile(local, remote, FtpRemoteExists.Overwrite, false, FtpVerify.None, p));
        }

        private void transfer(string local, string remote, bool download, Func<Action<FtpProgress>, FtpStatus> action)
        {
            TransferStartedEx?.Invoke(this, new TransferEventArgs(local, remote));
            long notified = 0;
            try
            {
                FtpStatus status = run(() => action(p =>
                {
                    if (p.TransferredBytes - notified < TransferNotifyInterval) return;
                    notified = p.TransferredBytes;
                    BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(remote, p.TransferredBytes));
                }));
                // FluentFTP reports a local file error as Failed, with no reply of the server's.
                if (status == FtpStatus.Failed)
                    throw new FTPException("Transfer failed: " + local + " - " + remote, 0);
            }
            catch (FTPException)
            {
                if (download && DeleteOnFailure && File.Exists(local)) File.Delete(local);
                throw;
            }
            TransferCompleteEx?.Invoke(this, new TransferEventArgs(local, remote));
        }

        public void Delete(string remote)
        {
            run(() => checkReply(client.Execute("DELE " + remote), () => 0));
        }

        public void MkDir(string dir)
        {
            run(() => checkReply(client.Execute("MKD " + dir), () => 0));
        }

        public void ChDir(string dir)
        {
            run(() => client.SetWorkingDirectory(dir));
        }

        /// <summary>Removes one empty folder.</summary>
        public void RmDir(string dir)
        {
            run(() => checkReply(client.Execute("RMD " + dir), () => 0));
        }

        private static T checkReply<T>(FtpReply reply, Func<T> result)
        {
            if (!reply.Success) throw new FtpCommandException(reply);
            return result();
        }

        private static int code(string replyCode)
        {
            int c;
            int.TryParse(replyCode, out c);
            return c;
        }

        private static void run(Action action)
        {
            run(() => { action(); return 0; });
        }

        /// <summary>Turns the library's errors into FTPException with the server's reply code.</summary>
        private static T run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (FTPException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                int reply = 0;
                for (Exception x = e; x != null; x = x.InnerException)
                {
                    if (x != e) msg += ", " + x.Message;
                    if (x is FtpCommandException) reply = code(((FtpCommandException)x).CompletionCode);
                }
                throw new FTPException(msg, reply);
            }
        }
    }
}
