using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace obteNix
{
    /// <summary>
    /// Wraps SFTP.dll. Instances share the static Initialized flag, so the native Initialize
    /// succeeds at most once per process.
    /// </summary>
    public class SFTP
    {
        #region Variables
        /// <summary>
        /// Indicates if a SFTP connection has been established.
        /// </summary>
        public bool IsConnected;
        /// <summary>
        /// The SFTP site's current directory after GetFileList is successfully called.
        /// </summary>
        public string CurrentDirectory;
        public string User;
        public string Password;
        public string HostAddr;
        public ushort Port;
        /// <summary>
        /// The files currently being uploaded.
        /// </summary>
        public List<string> Files;
        /// <summary>
        /// Whether the current upload has been cancelled.
        /// </summary>
        private volatile bool canceled;
        /// <summary>
        /// Whether the internal SFTP API has been initialized.
        /// </summary>
        private static bool Initialized;
        /// <summary>
        /// Fires every time a new file starts uploading.
        /// </summary>
        public event SFTPProgressDelegate SFTPFileStarted;
        #endregion 

        /// <summary>
        /// Credentials are stored only after the native connect succeeds, so a failed Connect
        /// leaves HostAddr null and blocks a reconnect.
        /// </summary>
        public void Connect(string user, string password, string hostAddr, ushort port)
        {
            if (!Initialized)
            {
                if (Native.Initialize())
                {
                    Initialized = true;
                }
                else
                {
                    ThrowError();
                }
            }

            //The 'hostAddr' could be an internet address or the server's IP, so we must
            //always resolve it first.

            IPHostEntry serverHostInfo = Dns.GetHostEntry(hostAddr);
            // Uses the first address DNS returns, which may be IPv4 or IPv6. An empty address list
            // leaves this null and throws below.
            string serverIP = null;
            foreach (IPAddress address in serverHostInfo.AddressList)
            {
                serverIP = address.ToString();
                if (!string.IsNullOrEmpty(serverIP))
                    break;
            }
            if (string.IsNullOrEmpty(serverIP))
            {
                throw new System.Exception("Failed to resolve IP address for the host \"" + hostAddr + "\".");
            }

            if (!Native.Connect(user, password, serverIP, port))
            {
                ThrowError();
            }
            User = user;
            Password = password;
            HostAddr = hostAddr;
            Port = port;
            IsConnected = true;
        }

        public void Disconnect()
        {
            // This clears the stored credentials, so any reconnect must copy them before calling
            // it.
            Native.Disconnect();
            User = null;
            Password = null;
            HostAddr = null;
            Port = 0;
            IsConnected = false;
        }

        public SFTP_FINFOW[] GetFileList(string path)
        {
            // FetchDirListing sets the count. The array must be allocated with exactly that size
            // before ReturnDirListing fills it.
            uint fileCount = 0;
            //FetchDirListing() returns the file count if it was successful.
            if (!Native.FetchDirListing(path, ref fileCount))
            {
                //If the connection was lost try to reconnect automagically.
                ReconnectOrThrowError();

                //Try to fetch the dir listing again.
                if (!Native.FetchDirListing(path, ref fileCount))
                {
                    ThrowError();
                }
            }

            //retrieve dir information
            var files = new SFTP_FINFOW[fileCount];
            Native.ReturnDirListing(files);
            // Updated only after a successful listing.
            CurrentDirectory = path;
            return files;
        }

        public void Rename(string source, string dest)
        {
            // One retry after a reconnect. If the failure was not a lost connection,
            // ReconnectOrThrowError throws and no retry happens.
            if (!Native.Rename(source, dest))
            {
                //If the connection was lost try to reconnect automagically.
                ReconnectOrThrowError();

                //Try the rename again.
                if (!Native.Rename(source, dest))
                {
                    ThrowError();
                }
            }
        }

        public void MakeDir(string path)
        {
            if (!Native.MakeDir(path))
            {
                ReconnectOrThrowError();
                if (!Native.MakeDir(path))
                {
                    ThrowError();
                }
            }
        }


        /// <summary>
        /// Examples: share "\\srv\a\b\" gives "\\srv\a". FTP "/a/b/" gives "/a". FTP "/a" or "a"
        /// gives "/". S3 "a/b" gives "a", and S3 "a" gives "".
        /// </summary>
        public static string GetUpDirectory(string path, UploadSiteType st)
        {
            int pos;
            if (st == UploadSiteType.WindowsFileShare)
            {
                //clean it up first
                path = path.Trim().TrimEnd('\\');

                //then go
                pos = path.LastIndexOf('\\');

                // a folder named without a backslash has no folder above it
                if (pos == -1)
                    return path;
            }
            else
            {
                path = path.Trim().TrimEnd('/');

                pos = path.LastIndexOf('/');

                //paths should start with a /
                if (pos == -1 || pos == 0)
                {
                    if (st == UploadSiteType.S3)
                        return string.Empty;

                    return "/";
                }
            }

            return path.Substring(0, pos);
        }

        /// <summary>
        /// Examples: FTP "/a"+"b" gives "/a/b", and "/"+"b" gives "/b". S3 ""+"b" gives "b", with
        /// no leading slash. Share "\\srv\x"+"y" gives "\\srv\x\y".
        /// </summary>
        public static string CombineDirs(string path, string subDir, UploadSiteType st)
        {
            if (st == UploadSiteType.WindowsFileShare)
            {
                if (!path.EndsWith("\\"))
                    return path + "\\" + subDir;

                return path + subDir;

            }
            if (!path.EndsWith("/"))
            {
                if (!(st == UploadSiteType.S3 && path == string.Empty))
                    return path + "/" + subDir;
            }

            return path + subDir;
        }
        
        /// <summary>
        /// Examples: FTP " \a\b\ " gives "/a/b", and an empty path gives "/". S3 "/a/b/" gives
        /// "a/b". Share "//srv/x/" gives "\\srv\x".
        /// </summary>
        public static string CleanPath(string path, UploadSiteType st)
        {
            if (st == UploadSiteType.WindowsFileShare)
            {
                path = path.Trim().Replace('/', '\\').TrimEnd('\\');
            }
            else
            {
                path = path.Trim().Replace('\\', '/').TrimEnd('/');

                //S3 doesn't start with a '/'
                if (st == UploadSiteType.S3)
                    path = path.TrimStart('/');
                else if (path == string.Empty)
                    path = "/";
            }

            return path;
        }

        /// <summary>
        /// Attempts to establish a new connection and throws an error 
        /// if the error encounterd was not a disconnect error.
        /// </summary>
        private void ReconnectOrThrowError()
        {
            // -7 seem to be the error code for when the socket is closed.
            var err = new StringBuilder(100);
            // Only codes -7 and -30 trigger a reconnect. Any other code throws with the native
            // message.
            int errCode = 0;
            // The error is read before the reconnect, so the exception below reports the original
            // failure even if the reconnect fails and is swallowed.
            Native.GetError(err, ref errCode);
            if (errCode == -7 || errCode == -30)
            {
                try
                {
                    //Cannot reconnect to a connection that was never established.
                    if (HostAddr == null)
                    {
                        throw new System.Exception("Can\'t reconnect to a connection that was never established.");
                    }

                    //Copy 'Connect' variables in 'Disconnect'.
                    string _user = User;
                    string _pass = Password;
                    string _hostaddr = HostAddr;
                    ushort _port = Port;

                    //disconnect
                    Disconnect();

                    //reconnect
                    Connect(_user, _pass, _hostaddr, _port);

                    return;
                }
                catch
                {
                }
            }

            //throws the exception for the original error
            throw new System.Exception(err + " Error code: " + errCode);

        }

        private static void ThrowError()
        {
            // This buffer receives the native error text. Its capacity of 100 characters is the
            // space offered to the native side.
            var err = new StringBuilder(100);
            int errCode = 0;
            Native.GetError(err, ref errCode);
            throw new System.Exception(err + " Error code: " + errCode);
        }

        #region Internal Types

        /// <summary>
        /// The progress callback passed to the DLL.
        /// </summary>
        /// <param name="fileOn">The index of the file being uploaded.</param>
        private delegate bool SFTPDLLProgress(int fileOn);

        /// <summary>
        /// Handles the DLL's progress callback and reports whether the upload was cancelled.
        /// </summary>
        /// <param name="fileOn">The index of the file being uploaded.</param>
        private bool UploadingProgress(int fileOn)
        {
            //pass the file index on to the subscribers
            if (SFTPFileStarted != null)
                SFTPFileStarted(fileOn);

            // Returning true tells the native upload to stop.
            return canceled;
        }

        private delegate bool IsCancelledDelegate();


        #endregion

        /// <summary>
        /// Does not use Connect or the stored credentials. It leaves IsConnected unchanged and
        /// resolves the host itself.
        /// </summary>
        public void Upload(List<string> files, string username, 
            string pass, string hostAddr, ushort port, string path, bool async)
        {
            // a Cancel of an earlier upload doesn't stop this one
            canceled = false;

            if (!Initialized)
            {
                if (Native.Initialize())
                {
                    Initialized = true;
                }
                else
                {
                    ThrowError();
                }
            }

            
            SFTPDLLProgress progressCallback;
            IsCancelledDelegate callback;

            // When async is false, both callbacks are null. Then no SFTPFileStarted events fire,
            // and Cancel cannot reach the native transfer.
            if (async)
            {
                progressCallback = UploadingProgress;
                callback = IsCancelled;
            }
            else
            {
                progressCallback = null;
                callback = null;
            }
            
            IPHostEntry serverHostInfo = Dns.GetHostEntry(hostAddr);
            string serverIP = null;
            foreach (IPAddress address in serverHostInfo.AddressList)
            {
                serverIP = address.ToString();
                if (!string.IsNullOrEmpty(serverIP))
                    break;
            }
            if (string.IsNullOrEmpty(serverIP))
            {
                throw new System.Exception("Failed to resolve IP address for the host \"" + hostAddr + "\".");
            }

            // A trailing slash is always added, so "/up" becomes "/up/" and "/up/" becomes
            // "/up//".
            path += "/";
            // A failure after Cancel does not throw, so a cancelled upload returns normally.
            if (!Native.Upload(files.ToArray(), files.Count, username, pass, serverIP, port, path, progressCallback, callback) 
                && !canceled)
            {
                ThrowError();
            }
        }

        public bool IsCancelled()
        {
            return canceled;
        }

        /// <summary>
        /// canceled is volatile, so this write is seen by the callback reads without locking.
        /// </summary>
        public void Cancel()
        {
            canceled = true;
        }

        #region CPP Methods Exposure

        #pragma warning disable 1591

        /// <summary>
        /// Signatures, CharSet and Cdecl must match the DLL exports. Initialize and GetError use
        /// ANSI, the rest Unicode. A bool return is marshalled as a 4-byte BOOL.
        /// </summary>
        private static class Native
        {
            [DllImport("SFTP.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Initialize();

            [DllImport("SFTP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Connect(string user, string password, string ipAddress, ushort port);

            [DllImport("SFTP.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            public static extern void GetError(StringBuilder lpErrStr, ref int errorCode);

            [DllImport("SFTP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool FetchDirListing(string path, ref uint fileCount);

            [DllImport("SFTP.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ReturnDirListing([Out] SFTP_FINFOW[] files);

            [DllImport("SFTP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Rename(string sourcefile, string destfile);

            [DllImport("SFTP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool MakeDir(string path);

            [DllImport("SFTP.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Disconnect();

            [DllImport("SFTP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Upload(string[] files, int numOfFiles, string user, string password,
                string ipAddress, ushort port, string path, SFTPDLLProgress deltaProgress, IsCancelledDelegate isCancelled);


        }
        #pragma warning restore 1591


        #endregion
    }
}
