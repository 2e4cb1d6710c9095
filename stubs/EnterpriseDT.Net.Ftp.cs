// Stand-in for the EnterpriseDT.Net.Ftp FTP client: only the members the uploader, the server browser and the
// settings call (FTPClient, FTPFile, FTPConnectMode, FTPTransferType, BytesTransferredEventArgs), handing the work
// on to FluentFTP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using FluentFTP;
using FluentFTP.Exceptions;

namespace EnterpriseDT.Net.Ftp
{
    /// <summary>How the data connection is made: the client connects to the server (PASV) or the server to
    /// the client (ACTIVE).</summary>
    public enum FTPConnectMode
    {
        ACTIVE,
        PASV
    }

    public enum FTPTransferType
    {
        ASCII,
        BINARY
    }

    /// <summary>One entry of a directory listing.</summary>
    public class FTPFile
    {
        public string Name { get; }
        public bool Dir { get; }

        /// <summary>DateTime.MinValue when the server did not tell.</summary>
        public DateTime LastModified { get; }

        public FTPFile(string name, bool dir, DateTime lastModified)
        {
            Name = name;
            Dir = dir;
            LastModified = lastModified;
        }
    }

    public class BytesTransferredEventArgs : EventArgs
    {
        /// <summary>The bytes of the current file sent so far.</summary>
        public long ByteCount { get; }

        public BytesTransferredEventArgs(long byteCount)
        {
            ByteCount = byteCount;
        }
    }

    /// <summary>
    /// One FTP connection at a time. FluentFTP opens the connection and logs in in one step, so Connect makes
    /// the client and Login opens the connection with the credentials. A failed login leaves the connection
    /// open (Connected is true) until QuitImmediately drops it.
    /// </summary>
    public class FTPClient
    {
        private FtpClient client;
        private FTPConnectMode connectMode = FTPConnectMode.PASV;
        private FTPTransferType transferType = FTPTransferType.BINARY;
        private volatile bool cancelled;
        private volatile bool quitWhenDone;
        private volatile Thread transferThread;

        public string RemoteHost { get; set; }
        public int ControlPort { get; set; } = 21;
        public Encoding ControlEncoding { get; set; }

        /// <summary>A failed or cancelled Put deletes what reached the server of the file.</summary>
        public bool DeleteOnFailure { get; set; }

        public event EventHandler<BytesTransferredEventArgs> BytesTransferred;

        public FTPConnectMode ConnectMode
        {
            get { return connectMode; }
            set
            {
                connectMode = value;

                if (client != null)
                    client.Config.DataConnectionType = DataConnectionType(value);
            }
        }

        public FTPTransferType TransferType
        {
            get { return transferType; }
            set
            {
                transferType = value;

                if (client != null)
                    client.Config.UploadDataType = DataType(value);
            }
        }

        public bool Connected
        {
            get
            {
                FtpClient c = client;
                return c != null && c.IsConnected;
            }
        }

        public bool IsConnected
        {
            get { return Connected; }
        }

        public void Connect()
        {
            if (string.IsNullOrEmpty(RemoteHost))
                throw new InvalidOperationException("No remote host is set");

            QuitImmediately();
            cancelled = false;
            quitWhenDone = false;

            FtpClient c = new FtpClient(RemoteHost, ControlPort);

            if (ControlEncoding != null)
                c.Encoding = ControlEncoding;

            c.Config.DataConnectionType = DataConnectionType(connectMode);
            c.Config.UploadDataType = DataType(transferType);
            client = c;
        }

        public void Login(string user, string password)
        {
            FtpClient c = Client();
            c.Credentials = new NetworkCredential(user, password);

            try
            {
                c.Connect();
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }
        }

        public void ChDir(string dir)
        {
            try
            {
                Client().SetWorkingDirectory(dir);
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }
        }

        /// <summary>The server's current directory.</summary>
        public string Pwd()
        {
            try
            {
                return Client().GetWorkingDirectory();
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }
        }

        /// <summary>The entries of a directory, without "." and "..".</summary>
        public FTPFile[] DirDetails(string dir)
        {
            FtpListItem[] items;

            try
            {
                items = Client().GetListing(dir);
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }

            List<FTPFile> files = new List<FTPFile>(items.Length);

            foreach (FtpListItem item in items)
            {
                if (item.Name == "." || item.Name == "..")
                    continue;

                files.Add(new FTPFile(item.Name, item.Type == FtpObjectType.Directory, item.Modified));
            }

            return files.ToArray();
        }

        /// <summary>Makes one directory; its parent must exist, and it fails if the name is taken.</summary>
        public void MkDir(string dir)
        {
            bool made;

            try
            {
                made = Client().CreateDirectory(dir, false);
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }

            if (!made)
                throw new FtpException("The directory '" + dir + "' already exists");
        }

        /// <summary>Renames or moves a file or directory.</summary>
        public void Rename(string from, string to)
        {
            try
            {
                Client().Rename(from, to);
            }
            catch (Exception ex) when (Cause(ex) != ex)
            {
                throw new FtpException(Cause(ex).Message, ex);
            }
        }

        /// <summary>Uploads the local file under the remote name into the current directory, replacing a file
        /// of that name.</summary>
        public void Put(string localPath, string remoteFile)
        {
            FtpClient c = Client();
            transferThread = Thread.CurrentThread;

            try
            {
                FtpStatus status = c.UploadFile(localPath, remoteFile, FtpRemoteExists.Overwrite, false, FtpVerify.None, OnProgress);

                if (status != FtpStatus.Success)
                    throw new FtpException("The server did not take the file '" + remoteFile + "'");
            }
            catch (Exception ex)
            {
                if (DeleteOnFailure)
                {
                    try
                    {
                        if (c.IsConnected && c.FileExists(remoteFile))
                            c.DeleteFile(remoteFile);
                    }
                    catch { }
                }

                if (cancelled)
                    throw new OperationCanceledException("The transfer of '" + remoteFile + "' was cancelled", ex);

                if (Cause(ex) != ex)
                    throw new FtpException(Cause(ex).Message, ex);

                throw;
            }
            finally
            {
                transferThread = null;

                if (quitWhenDone)
                    QuitImmediately();
            }
        }

        /// <summary>Stops the Put running on another thread at its next block, or the next Put, until the next
        /// Connect.</summary>
        public void CancelTransfer()
        {
            cancelled = true;
        }

        /// <summary>Drops the connection without waiting for the server; errors are ignored. Called while a Put
        /// runs on another thread, it cancels that Put, which drops the connection once it has deleted the
        /// partial file.</summary>
        public void QuitImmediately()
        {
            Thread t = transferThread;

            if (t != null && t != Thread.CurrentThread)
            {
                cancelled = true;
                quitWhenDone = true;
                return;
            }

            quitWhenDone = false;
            FtpClient c = client;
            client = null;

            if (c == null)
                return;

            try
            {
                c.Dispose();
            }
            catch { }
        }

        private void OnProgress(FtpProgress p)
        {
            if (cancelled)
                throw new OperationCanceledException();

            BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(p.TransferredBytes));
        }

        private FtpClient Client()
        {
            FtpClient c = client;

            if (c == null)
                throw new InvalidOperationException("Not connected to an FTP server");

            return c;
        }

        private static FtpDataConnectionType DataConnectionType(FTPConnectMode mode)
        {
            return mode == FTPConnectMode.ACTIVE ? FtpDataConnectionType.AutoActive : FtpDataConnectionType.AutoPassive;
        }

        private static FtpDataType DataType(FTPTransferType type)
        {
            return type == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
        }

        /// <summary>FluentFTP wraps the cause of a failure in exceptions that only say to look inside: this
        /// finds the one whose message names the cause.</summary>
        private static Exception Cause(Exception ex)
        {
            while (ex.InnerException != null && ex.Message.IndexOf("InnerException", StringComparison.Ordinal) >= 0)
                ex = ex.InnerException;

            return ex;
        }
    }
}
