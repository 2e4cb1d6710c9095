using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Amazon.S3;
using Amazon.S3.Model;
using EnterpriseDT.Net.Ftp;

namespace obteNix
{
    /// <summary>
    /// Browses the folders of one upload site at a time (FTP, SFTP, S3 or a Windows file share) for the
    /// upload-site panel. Paths are in the form SFTP.CleanPath gives for the site's type. ConnectedTo is
    /// Nothing until Connect succeeds, and again after Disconnect or after an error that lost the connection.
    /// </summary>
    public class ServerBrowser
    {
        /// <summary>
        /// The FTP connect mode and fallback are read from here when connecting.
        /// </summary>
        public Settings Settings;

        public ConnectedTo ConnectedTo { get; private set; }

        /// <summary>
        /// The directory of the last successful GetFileList; null while not connected.
        /// </summary>
        public string CurrentDirectory { get; private set; }

        private UploadSiteType siteType;
        private string bucket;

        private readonly FTPClient ftpClient = new FTPClient { ControlEncoding = new UTF8Encoding(false) };
        private readonly SFTP sftpClient = new SFTP();
        private AmazonS3Client s3Client;
        private NetworkConnection shareConnection;

        /// <summary>
        /// Drops any open connection first. On failure it throws and ConnectedTo stays Nothing.
        /// </summary>
        public void Connect(UploadSite site)
        {
            Disconnect();

            switch (site.Type)
            {
                case UploadSiteType.FTP:
                    ConnectToFTPSite(site);
                    ConnectedTo = ConnectedTo.FTP;
                    break;
                case UploadSiteType.SFTP:
                    sftpClient.Connect(site.Username, site.Password, site.HostAddress, site.Port);
                    ConnectedTo = ConnectedTo.SFTP;
                    break;
                case UploadSiteType.S3:
                    // S3 has no connection: the key pair and the bucket are first tried by the listing.
                    s3Client = new AmazonS3Client(site.Username, site.Password);
                    bucket = site.Bucket;
                    ConnectedTo = ConnectedTo.S3;
                    break;
                case UploadSiteType.WindowsFileShare:
                    shareConnection = new NetworkConnection(site.Path, site.Username, site.Password);
                    ConnectedTo = ConnectedTo.WindowsFileShare;
                    break;
            }

            siteType = site.Type;
        }

        /// <summary>
        /// Same two attempts as the uploader: if the first fails before a connection exists and fallback
        /// is allowed, the other connect mode is tried once.
        /// </summary>
        private void ConnectToFTPSite(UploadSite site)
        {
            ftpClient.ConnectMode = Settings.FTPConnectMode;

            while (true)
            {
                try
                {
                    ftpClient.RemoteHost = site.HostAddress;
                    ftpClient.ControlPort = site.Port;
                    ftpClient.Connect();
                    ftpClient.Login(site.Username, site.Password);
                    return;
                }
                catch
                {
                    // A failure while connected is a login failure, which the other mode would not mend.
                    bool wasConnected = ftpClient.Connected;
                    if (wasConnected)
                        ftpClient.QuitImmediately();

                    if (!wasConnected && Settings.AllowFTPConnectionFallback && ftpClient.ConnectMode == Settings.FTPConnectMode)
                    {
                        ftpClient.ConnectMode = Settings.FTPConnectMode == FTPConnectMode.ACTIVE
                                                    ? FTPConnectMode.PASV
                                                    : FTPConnectMode.ACTIVE;
                    }
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Lists a directory: one item per entry, with the modified date as its sub-item and a bool Tag
        /// (true for a directory), plus a ".." directory item first unless the directory is the top one.
        /// The path is cleaned first and becomes CurrentDirectory on success (for FTP, as the server
        /// reports it).
        /// </summary>
        public ListViewItem[] GetFileList(string path)
        {
            path = SFTP.CleanPath(path, siteType);
            List<ListViewItem> items = new List<ListViewItem>();

            try
            {
                switch (ConnectedTo)
                {
                    case ConnectedTo.FTP:
                        ftpClient.ChDir(path);
                        path = ftpClient.Pwd();

                        foreach (FTPFile file in ftpClient.DirDetails(path))
                            items.Add(NewItem(file.Name, file.Dir, file.LastModified));
                        break;
                    case ConnectedTo.SFTP:
                        foreach (SFTP_FINFOW file in sftpClient.GetFileList(path))
                        {
                            // mtime is in seconds since 1970 (UTC), 0 when unknown.
                            DateTime modified = file.mtime == 0
                                                    ? DateTime.MinValue
                                                    : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(file.mtime).ToLocalTime();

                            items.Add(NewItem(file.name, file.isDir, modified));
                        }
                        break;
                    case ConnectedTo.S3:
                        // Folders are the key prefixes up to the next "/"; a key equal to the prefix is the
                        // folder's own (empty) object.
                        string prefix = path.Length == 0 ? string.Empty : path + "/";
                        ListObjectsResponse response = s3Client.ListObjects(new ListObjectsRequest()
                            .WithBucketName(bucket)
                            .WithPrefix(prefix)
                            .WithDelimiter("/"));

                        foreach (string folder in response.CommonPrefixes)
                        {
                            string name = folder.Substring(prefix.Length).TrimEnd('/');

                            if (name.Length > 0)
                                items.Add(NewItem(name, true, DateTime.MinValue));
                        }

                        foreach (S3Object obj in response.S3Objects)
                        {
                            if (obj.Key.Length > prefix.Length)
                                items.Add(NewItem(obj.Key.Substring(prefix.Length), false, obj.LastModified));
                        }
                        break;
                    case ConnectedTo.WindowsFileShare:
                        DirectoryInfo dir = new DirectoryInfo(path);

                        foreach (DirectoryInfo subDir in dir.GetDirectories())
                            items.Add(NewItem(subDir.Name, true, subDir.LastWriteTime));

                        foreach (FileInfo file in dir.GetFiles())
                            items.Add(NewItem(file.Name, false, file.LastWriteTime));
                        break;
                    default:
                        throw new InvalidOperationException("Not connected to a server.");
                }
            }
            catch
            {
                DisconnectIfLost();
                throw;
            }

            CurrentDirectory = path;

            if (SFTP.GetUpDirectory(path, siteType) != path)
                items.Insert(0, NewItem("..", true, DateTime.MinValue));

            return items.ToArray();
        }

        public void MakeDirectory(string path)
        {
            try
            {
                switch (ConnectedTo)
                {
                    case ConnectedTo.FTP:
                        ftpClient.MkDir(path);
                        break;
                    case ConnectedTo.SFTP:
                        sftpClient.MakeDir(path);
                        break;
                    case ConnectedTo.S3:
                        // A folder is kept in the bucket as an empty object whose key ends with "/".
                        s3Client.PutObject(new PutObjectRequest()
                            .WithBucketName(bucket)
                            .WithKey(path + "/")
                            .WithContentBody(string.Empty));
                        break;
                    case ConnectedTo.WindowsFileShare:
                        if (Directory.Exists(path) || File.Exists(path))
                            throw new IOException("\"" + Path.GetFileName(path) + "\" already exists.");

                        Directory.CreateDirectory(path);
                        break;
                    default:
                        throw new InvalidOperationException("Not connected to a server.");
                }
            }
            catch
            {
                DisconnectIfLost();
                throw;
            }
        }

        /// <summary>
        /// Renames a file or directory (both paths full). S3 has no renaming.
        /// </summary>
        public void RenameFile(string from, string to)
        {
            try
            {
                switch (ConnectedTo)
                {
                    case ConnectedTo.FTP:
                        ftpClient.Rename(from, to);
                        break;
                    case ConnectedTo.SFTP:
                        sftpClient.Rename(from, to);
                        break;
                    case ConnectedTo.WindowsFileShare:
                        if (Directory.Exists(from))
                            Directory.Move(from, to);
                        else
                            File.Move(from, to);
                        break;
                    case ConnectedTo.S3:
                        throw new NotSupportedException("Files and folders on Amazon S3 cannot be renamed.");
                    default:
                        throw new InvalidOperationException("Not connected to a server.");
                }
            }
            catch
            {
                DisconnectIfLost();
                throw;
            }
        }

        /// <summary>
        /// Does nothing when not connected.
        /// </summary>
        public void Disconnect()
        {
            switch (ConnectedTo)
            {
                case ConnectedTo.FTP:
                    ftpClient.QuitImmediately();
                    break;
                case ConnectedTo.SFTP:
                    sftpClient.Disconnect();
                    break;
                case ConnectedTo.S3:
                    s3Client.Dispose();
                    s3Client = null;
                    bucket = null;
                    break;
                case ConnectedTo.WindowsFileShare:
                    shareConnection.Disconnect();
                    shareConnection = null;
                    break;
            }

            ConnectedTo = ConnectedTo.Nothing;
            CurrentDirectory = null;
        }

        /// <summary>
        /// After a failed call: FTP and SFTP can lose their connection (the SFTP class has already tried
        /// to reconnect), and then the browser is disconnected. S3 and shares have no connection to lose.
        /// </summary>
        private void DisconnectIfLost()
        {
            if ((ConnectedTo == ConnectedTo.FTP && !ftpClient.Connected)
                || (ConnectedTo == ConnectedTo.SFTP && !sftpClient.IsConnected))
                Disconnect();
        }

        private static ListViewItem NewItem(string name, bool isDirectory, DateTime modified)
        {
            int icon = Project.SystemImageList != null ? Project.SystemImageList.IconIndex(name, isDirectory) : 0;

            return new ListViewItem(new[] { name, modified == DateTime.MinValue ? string.Empty : modified.ToString("g") }, icon)
                       {
                           Tag = isDirectory
                       };
        }
    }
}
