/*
 * Uploads a set of local files to each of a list of sites over FTP, SFTP, Amazon S3 or a Windows
 * file share. It also describes those sites with a type that can be parsed from a URL, printed
 * with the password masked, and read from or written to a tagged binary stream. A caller first
 * passes the files and sites to SetUploadFiles, then runs RunUploadFiles, usually on a worker
 * thread, and may call Cancel from another thread. While working, the uploader keeps counters of
 * finished files and of bytes of the current file, turns them into an overall percentage, and
 * posts it with a status text to a control through BeginInvoke when one was given. Failures are
 * gathered in Errors instead of being thrown, and a failure on one site skips the rest of that
 * site but not the sites after it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using EnterpriseDT.Net.Ftp;

namespace obteNix
{
    public class Uploader
    {
        /// <summary>
        /// True only when the constructor taking a control and a delegate was used; every progress
        /// report depends on this because ReportStatus posts to Sender without checking it.
        /// </summary>
        public bool Async { get { return (Sender != null); } }

        /// <summary>
        /// Control on whose thread SenderDelegate is invoked; the delegate is called with four
        /// arguments in this order: percentage, a done flag, a status or result text, and the error
        /// list, which is null while running.
        /// </summary>
        private readonly ContainerControl Sender;
        private readonly Delegate SenderDelegate;
        private Amazon.S3.Transfer.TransferUtility S3TransferUtility;
        /// <summary>
        /// UTF8Encoding(false) means no byte order mark is written on the control connection. This
        /// one client is reused for every FTP site, so each site first closes the previous
        /// connection.
        /// </summary>
        private readonly FTPClient ftpClient = new FTPClient{ ControlEncoding = new UTF8Encoding(false), DeleteOnFailure = true };
        private readonly SFTP sftpClient = new SFTP();

        /// <summary>
        /// Mode tried first for every FTP site; the other mode is only tried when
        /// AllowFTPConnectionFallback is set.
        /// </summary>
        private readonly FTPConnectMode FTPConnectMode;
        private readonly bool AllowFTPConnectionFallback;

        /// <summary>
        /// Progress counters read by ReportStatus: FilesUploaded counts files finished or given up
        /// on out of files × sites, while TransferredSoFar and TotalFilesize refer to the current
        /// file only.
        /// </summary>
        private int TotalFilesToBeUploaded;
        private int FilesUploaded;
        private long TotalFilesize;
        private long TransferredSoFar;

        /// <summary>
        /// In synchronous mode this list is the only way a caller learns of failures, since nothing
        /// is thrown out of a run.
        /// </summary>
        public readonly List<ErrorItem> Errors = new List<ErrorItem>(0);
        private List<string> FileLocations;
        private List<UploadSite> UploadSites;

        private UploadSite currentSite;
        /// <summary>
        /// Volatile because Cancel runs on a different thread from UploadFiles, and the flag is
        /// polled between sites, between files and between FTP connection attempts.
        /// </summary>
        private volatile bool cancelled;
        /// <summary>
        /// Holds -1 until the SFTP client announces a file, which is how a connection failure is
        /// told apart from a failure in a file.
        /// </summary>
        private int lastFileIndexStarted;

        public Uploader(FTPConnectMode connectMode, bool ftpConnectionFallback)
        {
            FTPConnectMode = connectMode;
            AllowFTPConnectionFallback = ftpConnectionFallback;
        }

        public Uploader(FTPConnectMode connectMode, bool ftpConnectionFallback, ContainerControl sender, Delegate senderDelegate)
            : this(connectMode, ftpConnectionFallback)
        {
            Sender = sender;
            SenderDelegate = senderDelegate;

            // Subscribing the progress handlers only here means ReportStatus, which needs Sender,
            // is reached through them only when Async is true.
            ftpClient.BytesTransferred += ftpClient_BytesTransferred;
            sftpClient.SFTPFileStarted += sftpClient_SFTPFileStarted;
        }

        public void SetUploadFiles(List<string> fileLocs, List<UploadSite> upSites)
        {
            // Every file goes to every site, so 3 files and 2 sites give 6; ReportStatus divides
            // by this value, so this method must run before RunUploadFiles.
            TotalFilesToBeUploaded = fileLocs.Count * upSites.Count;
            FilesUploaded = 0;
            FileLocations = fileLocs;
            UploadSites = upSites;
        }

        public void RunUploadFiles()
        {
            // A background thread does not keep the process alive if the application exits
            // mid-upload.
            Thread.CurrentThread.IsBackground = true;
            UploadFiles();

            // Closes an FTP connection left open when UploadFiles returned early on cancel.
            if (ftpClient.Connected)
                ftpClient.QuitImmediately();
            
            //This operation could be synchronous or asynchronous depending on whether this function had an attached Sender
            if (Async)
            {
                // a cancelled run reports no success, even without errors
                if (Errors.Count > 0 || cancelled)
                    Sender.BeginInvoke(SenderDelegate, 100, true, null, Errors);
                else
                    Sender.BeginInvoke(SenderDelegate, 100, true, "Uploaded files successfully", null);
            }
        }

        /// <summary>
        /// Walks the sites in order and, per type, connects, uploads each file under its own file
        /// name and releases the connection. Files that fail or are skipped are still added to
        /// FilesUploaded, so the percentage keeps its share after errors.
        /// </summary>
        private void UploadFiles()
        {
            foreach (UploadSite site in UploadSites)
            {
                if (cancelled)
                    return;

                switch (site.Type)
                {
                case UploadSiteType.FTP:
                    try
                    {
                        ConnectToFTPSite(site);
                    }
                    catch (Exception ex)
                    {
                        // All files of an unreachable site count as processed so the overall
                        // percentage stays consistent.
                        FilesUploaded += FileLocations.Count;
                        Errors.Add(new ErrorItem("Failed to connect to the site '" + site.HostAddress + site.Path + "' with the username '" + site.Username + "': " + ex.Message, 2, 2, null));

                        break;
                    }

                    for (int i = 0; i < FileLocations.Count; i++)
                    {
                        TotalFilesize = new FileInfo(FileLocations[i]).Length;
                        TransferredSoFar = 0;

                        // Returning here leaves the connection open; RunUploadFiles closes it
                        // afterwards.
                        if (cancelled)
                            return;

                        if (Async)
                            ReportStatus("Uploading file " + (i + 1) + " of " + FileLocations.Count + " to " + site.HostAddress + "...");

                        try
                        {
                            // The remote name is only the file name, placed in the folder selected
                            // by ChDir in ConnectToFTPSite.
                            ftpClient.Put(FileLocations[i], Path.GetFileName(FileLocations[i]));
                        }
                        catch (Exception ex)
                        {
                            // The failed file and all after it are counted; for example 4 files
                            // failing at i = 1 adds 3 and reports "Skipping the next 2 files."
                            FilesUploaded += FileLocations.Count - i;
                            string error = "Failed to upload file '" + Path.GetFileName(FileLocations[i]) + "': " + ex.Message;

                            if (i < FileLocations.Count - 1)
                                error += ". Skipping the next " + (FileLocations.Count - (i + 1)) + " files.";

                            Errors.Add(new ErrorItem(error, 2, 2, null));

                            break;
                        }
                        finally
                        {
                            // Clears byte progress so a later report does not add a stale partial
                            // file on top of FilesUploaded.
                            TransferredSoFar = 0;
                        }

                        FilesUploaded++;
                    }

                    //Quit because the user might want to connect to a different site...
                    ftpClient.QuitImmediately();

                    break;

                case UploadSiteType.SFTP:
                    currentSite = site;
                    TransferredSoFar = 0;
                    try
                    {
                        // Reset for each SFTP site so the catch below knows whether any file had
                        // started.
                        lastFileIndexStarted = -1;
                        sftpClient.Upload(FileLocations, site.Username, site.Password, site.HostAddress, site.Port, site.Path, Async);

                        // The file-started handler counts a file only when the next one starts, so
                        // this increment counts the last file.
                        FilesUploaded++;
                    }
                    catch (Exception ex)
                    {
                        if (lastFileIndexStarted == -1)
                        {
                            FilesUploaded += FileLocations.Count;
                            Errors.Add(new ErrorItem("Failed to connect to the site '" + site.HostAddress + site.Path + "' with the username '" + site.Username + "': " + ex.Message, 2, 2, null));
                        }
                        else
                        {
                            // For example 5 files failing in index 2 gives 5 - 1 - 2, "Skipping
                            // the next 2 files."
                            string error = "Failed to upload file '" + Path.GetFileName(FileLocations[lastFileIndexStarted]) + "': " + ex.Message;

                            if (lastFileIndexStarted < FileLocations.Count - 1)
                                error += ". Skipping the next " + (FileLocations.Count - 1 - lastFileIndexStarted) + " files.";

                            Errors.Add(new ErrorItem(error, 2, 2, null));
                        }
                    }

                    break;

                case UploadSiteType.S3:
                    // The site's username and password serve as the S3 key pair; a new utility is
                    // made per site and disposed after its loop.
                    S3TransferUtility = new Amazon.S3.Transfer.TransferUtility( site.Username, site.Password );

                    for (int i = 0; i < FileLocations.Count; i++)
                    {
                        TotalFilesize = new FileInfo(FileLocations[i]).Length;
                        TransferredSoFar = 0;

                        // the loop is left so that what follows it releases the site; the next
                        // site's check then ends the run
                        if (cancelled)
                            break;

                        if (Async)
                            ReportStatus("Uploading file " + (i + 1) + " of " + FileLocations.Count + " to S3 \"" + site.Bucket + "\"...");

                        // The timeout is 5 × 60 × 1000 = 300000, five minutes in milliseconds.
                        var r = new Amazon.S3.Transfer.TransferUtilityUploadRequest()
                            .WithBucketName( site.Bucket )
                            .WithFilePath( FileLocations[i] )
                            .WithTimeout( 5 * 60 * 1000 )
                            .WithCannedACL( site.CannedACL );
                        // Byte progress only flows to ReportStatus when Async, since that method
                        // needs Sender.
                        if (Async)
                            r.WithSubscriber( S3UploadFileProgress );

                        // With a path the object key is path/filename; with an empty path no key
                        // is set on the request here.
                        if (site.Path != string.Empty)
                            r.WithKey( site.Path + "/" + Path.GetFileName( FileLocations[i] ) );

                        try
                        {
                            S3TransferUtility.Upload( r );
                        }
                        catch (Exception ex)
                        {
                            FilesUploaded += FileLocations.Count - i;
                            string error = "Failed to upload file '" + Path.GetFileName(FileLocations[i]) + "': " + ex.Message;

                            if (i < FileLocations.Count - 1)
                                error += ". Skipping the next " + (FileLocations.Count - (i + 1)) + " files.";

                            Errors.Add( new ErrorItem( error, 2, 2, null ) );

                            break;
                        }
                        finally
                        {
                            TransferredSoFar = 0;
                        }

                        FilesUploaded++;
                    }

                    //Quit because the user might want to connect to a different site...
                    S3TransferUtility.Dispose();
                    S3TransferUtility = null;
                    break;

                case UploadSiteType.WindowsFileShare:
                    NetworkConnection conn;
                    try
                    {
                        // Opens the share with the site's credentials; Disconnect after the loop
                        // runs after success, after a failed copy and after cancel.
                        conn = new NetworkConnection(site.Path, site.Username, site.Password);
                    }
                    catch (Exception ex)
                    {
                        FilesUploaded += FileLocations.Count;
                        Errors.Add(new ErrorItem("Failed to connect to the File Share '" + site.Path + "' with the username '" + site.Username + "': " + ex.Message, 2, 2, null));

                        break;
                    }

                    for (int i = 0; i < FileLocations.Count; i++)
                    {
                        TotalFilesize = new FileInfo(FileLocations[i]).Length;
                        TransferredSoFar = 0;

                        // the loop is left so that what follows it releases the site; the next
                        // site's check then ends the run
                        if (cancelled)
                            break;

                        if (Async)
                            ReportStatus("Uploading file " + (i + 1) + " of " + FileLocations.Count + " to " + site.HostAddress + "...");

                        try
                        {
                            // An existing file of the same name in the share folder is
                            // overwritten.
                            File.Copy(FileLocations[i], Path.Combine(site.Path, Path.GetFileName(FileLocations[i])), true);
                        }
                        catch (Exception ex)
                        {
                            FilesUploaded += FileLocations.Count - i;
                            string error = "Failed to upload file '" + Path.GetFileName(FileLocations[i]) + "': " + ex.Message;

                            if (i < FileLocations.Count - 1)
                                error += ". Skipping the next " + (FileLocations.Count - (i + 1)) + " files.";

                            Errors.Add(new ErrorItem(error, 2, 2, null));

                            break;
                        }
                        finally
                        {
                            TransferredSoFar = 0;
                        }

                        FilesUploaded++;
                    }

                    conn.Disconnect();
                    break;
                }
            }
        }

        /// <summary>
        /// Connects, logs in and changes to the site's folder, making at most two attempts: first
        /// in the configured mode, then in the other mode if fallback is allowed. The last error is
        /// thrown if no attempt succeeded; if cancelled before any attempt it returns quietly and
        /// the caller's file loop then stops.
        /// </summary>
        private void ConnectToFTPSite(UploadSite site)
        {
            Exception ftpException = null;

            //Disconnect if already connected so we can connect to a new site...
            if (ftpClient.Connected)
                ftpClient.QuitImmediately();

            ftpClient.ConnectMode = FTPConnectMode;

            if (Async)
                ReportStatus("Connecting to " + site.Username + "@" + site.HostAddress + "...");

            while (!cancelled) // loop for performing 2 attempts (with generic and PASV connection mode)
            {
                try
                {
                    ftpClient.RemoteHost = site.HostAddress;
                    ftpClient.ControlPort = site.Port;
                    ftpClient.Connect();
                    ftpClient.Login(site.Username, site.Password);
                    ftpClient.ChDir(site.Path);
                    ftpClient.TransferType = FTPTransferType.BINARY;

                    //We successfully connected, so we don't want to output the exception to the user...
                    ftpException = null;
                    break;
                }
                catch (Exception ex)
                {
                    // Still connected after a failure means the connection opened but login or
                    // ChDir failed, which switching the mode would not fix.
                    bool wasConnected = ftpClient.Connected;
                    if (wasConnected)
                    {
                        //Disconnect before trying to login again...
                        ftpClient.QuitImmediately();
                    }

                    ftpException = ex;

                    //If not connected at all and connection fallback has been used, try connecting using the other connect mode...
                    // "wasConnected" is required in case of incorrect login details.
                    if (!wasConnected && AllowFTPConnectionFallback && ftpClient.ConnectMode == FTPConnectMode)
                    {
                        // After this switch ConnectMode no longer equals FTPConnectMode, so a
                        // second failure ends the loop. Any configured mode other than ACTIVE
                        // falls back to ACTIVE.
                        ftpClient.ConnectMode = FTPConnectMode == FTPConnectMode.ACTIVE
                                                    ? FTPConnectMode.PASV
                                                    : FTPConnectMode.ACTIVE;
                    }
                    else
                        break;
                }
            }

            if (ftpException != null)
                throw ftpException;
        }

        /// <summary>
        /// fileOn is the zero-based index of the file just started; when it is above 0 the previous
        /// file is done and is counted here.
        /// </summary>
        private void sftpClient_SFTPFileStarted(int fileOn)
        {
            lastFileIndexStarted = fileOn;

            if (fileOn > 0)
                FilesUploaded++;

            if (Async)
                ReportStatus("Uploading file " + (fileOn + 1) + " of " + FileLocations.Count + " to " + currentSite.HostAddress + "...");
        }

        private void ftpClient_BytesTransferred(object sender, BytesTransferredEventArgs e)
        {
            // Assigned, not added, so each event must carry the bytes sent so far for the current
            // file.
            TransferredSoFar = e.ByteCount;
            ReportStatus(string.Empty);
        }

        private void S3UploadFileProgress(object sender, Amazon.S3.Transfer.UploadProgressArgs e)
        {
            this.TransferredSoFar = e.TransferredBytes;
            ReportStatus( string.Empty );
        }

        /// <summary>
        /// Each finished file is worth 100 / total percent, and the current file adds its byte
        /// fraction of one such share, using integer division. Example: 4 files in all, 1 done, 500
        /// of 1000 bytes: cp = 50000 / 1000 / 4 = 12, result 25 + 12 = 37.
        /// </summary>
        private void ReportStatus(string status)
        {
            double cp = (TotalFilesize == 0) ? 0 : ((TransferredSoFar*100) / TotalFilesize / TotalFilesToBeUploaded);
            int percentageCompleted = (int)((FilesUploaded*100)/TotalFilesToBeUploaded + cp);
            Sender.BeginInvoke(SenderDelegate, percentageCompleted, false, status, null);
        }

        /// <summary>
        /// Sets the flag first so loops stop at their next check, then aborts any FTP transfer and
        /// SFTP upload in progress. Exceptions from the FTP client are ignored so the SFTP cancel
        /// below still runs.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;

            try
            {
                ftpClient.CancelTransfer();
                if (ftpClient.IsConnected)
                    ftpClient.QuitImmediately();
            }
            catch { }

            sftpClient.Cancel();
        }

        public bool IsCancelled()
        {
            return cancelled;
        }
    }

    /// <summary>
    /// Settings for one upload destination; which fields matter depends on Type.
    /// </summary>
    public class UploadSite
    {
        public UploadSiteType Type;
        public string HostAddress;
        public UInt16 Port;
        public string Username;
        public string Password;
        public string Path;
        public string Bucket;
        /// <summary>
        /// LoadFromStream keeps this value when the stream has no ACL field.
        /// </summary>
        public S3_ACL ACLOfUploadedFiles = S3_ACL.PublicRead;

        /// <summary>
        /// Type, Bucket and the ACL are not set here and keep their defaults.
        /// </summary>
        public static UploadSite FromString(string site)
        {
            UploadSite newUploadSite = new UploadSite();
            Url url = new Url(site);
            
            newUploadSite.HostAddress = url.Host;
            newUploadSite.Port = (UInt16)url.Port;
            newUploadSite.Username = url.DecodedUsername;
            newUploadSite.Password = url.DecodedPassword;
            newUploadSite.Path = url.DecodedPath;

            return newUploadSite;
        }

        /// <summary>
        /// Any ACL value not listed falls back to Private.
        /// </summary>
        public Amazon.S3.Model.S3CannedACL CannedACL
        {
            get
            {
                switch (ACLOfUploadedFiles)
                {
                    case S3_ACL.PublicRead:
                        return Amazon.S3.Model.S3CannedACL.PublicRead;
                    case S3_ACL.PublicReadWrite:
                        return Amazon.S3.Model.S3CannedACL.PublicReadWrite;
                    case S3_ACL.AuthenticatedRead:
                        return Amazon.S3.Model.S3CannedACL.AuthenticatedRead;
                    case S3_ACL.BucketOwnerRead:
                        return Amazon.S3.Model.S3CannedACL.BucketOwnerRead;
                    case S3_ACL.BucketOwnerFullControl:
                        return Amazon.S3.Model.S3CannedACL.BucketOwnerFullControl;
                    default:
                        return Amazon.S3.Model.S3CannedACL.Private;
                }
            }
        }

        /// <summary>
        /// Compares every setting except ACLOfUploadedFiles, with strings compared by value; us
        /// must not be null.
        /// </summary>
        public bool AreEqual(UploadSite us)
        {
            return Type == us.Type
                   && Port == us.Port
                   && HostAddress == us.HostAddress
                   && Username == us.Username
                   && Password == us.Password
                   && Path == us.Path
                   && Bucket == us.Bucket;
        }

        public override string ToString()
        {
            string uploadSiteString;

            switch (Type)
            {
                case UploadSiteType.FTP:
                case UploadSiteType.SFTP:
                {
                    uploadSiteString = Type == UploadSiteType.FTP ? "ftp://" : "sftp://";

                    if (!string.IsNullOrEmpty(Username))
                    {
                        uploadSiteString += Username;

                        if (!string.IsNullOrEmpty(Password))
                            uploadSiteString += ":<pass>@";
                        else
                            uploadSiteString += "@";
                    }

                    uploadSiteString += HostAddress;

                    if ((Type == UploadSiteType.FTP && Port != 21) || (Type == UploadSiteType.SFTP && Port != 22))
                        uploadSiteString += ":" + Port;
                        
                    break;
                }
                case UploadSiteType.S3:
                {
                    uploadSiteString = "[S3, " + Username + "] " + Bucket + "/";
                    break;
                }
                default:
                {
                    uploadSiteString = "[File share, " + Username + "] ";
                    break;
                }
            }

            uploadSiteString += Path;
            return uploadSiteString;
        }

        /// <summary>
        /// Reads tagged fields until the end marker byte 0x9A. Tags 1 to 8 match those written by
        /// SaveToStream, and any other tag is passed to SkipField so an unknown field does not stop
        /// the read. Fields absent from the stream keep their defaults.
        /// </summary>
        public static UploadSite LoadFromStream(Stream fs)
        {
            UploadSite site = new UploadSite();
            fs.Position += 4; //Skip 4 bytes so as to point to the actual properties

            //Read all properties if available...
            for (byte cByte = (byte)fs.ReadByte(); !wyUpdate.Common.ReadFiles.ReachedEndByte(fs, cByte, 0x9A); cByte = (byte)fs.ReadByte())
            {
                switch (cByte)
                {
                    case 1:
                        site.Type = (UploadSiteType)wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 2:
                        site.HostAddress = wyUpdate.Common.ReadFiles.ReadString(fs);
                        break;

                    case 3:
                        site.Username = wyUpdate.Common.ReadFiles.ReadString(fs);
                        break;

                    case 4:
                        site.Password = wyUpdate.Common.ReadFiles.ReadString(fs);
                        break;

                    case 5:
                        site.Path = wyUpdate.Common.ReadFiles.ReadString(fs);
                        break;

                    case 6:
                        site.Port = (UInt16)wyUpdate.Common.ReadFiles.ReadShort(fs);
                        break;

                    case 7:
                        site.Bucket = wyUpdate.Common.ReadFiles.ReadString( fs );
                        break;

                    case 8:
                        site.ACLOfUploadedFiles = (S3_ACL)wyUpdate.Common.ReadFiles.ReadInt( fs );
                        break;

                    default:
                        wyUpdate.Common.ReadFiles.SkipField(fs, cByte);
                        break;
                }
            }

            return site;
        }

        /// <summary>
        /// Writes the fields into a memory buffer, ends them with the marker LoadFromStream stops
        /// at, then writes the whole buffer as one byte array under the
        /// IUPDPro.Client_UploadSite_v3 tag. Host and port are only written for FTP and SFTP,
        /// bucket and ACL only for S3, and the tag numbers must stay in step with LoadFromStream.
        /// </summary>
        public void SaveToStream(Stream fs)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                wyUpdate.Common.WriteFiles.WriteInt(ms, 1, (int)Type);

                if (Type == UploadSiteType.FTP || Type == UploadSiteType.SFTP) 
                    wyUpdate.Common.WriteFiles.WriteString(ms, 2, HostAddress);

                wyUpdate.Common.WriteFiles.WriteString(ms, 3, Username);
                wyUpdate.Common.WriteFiles.WriteString(ms, 4, Password);
                wyUpdate.Common.WriteFiles.WriteString(ms, 5, Path);

                if (Type == UploadSiteType.FTP || Type == UploadSiteType.SFTP)
                    wyUpdate.Common.WriteFiles.WriteShort(ms, 6, (short)Port);
                else if( Type == UploadSiteType.S3 )
                {
                    wyUpdate.Common.WriteFiles.WriteString( ms, 7, Bucket );
                    wyUpdate.Common.WriteFiles.WriteInt( ms, 8, (int)ACLOfUploadedFiles );
                }

                ms.WriteByte(0x9A); //BYTE_END
                wyUpdate.Common.WriteFiles.WriteByteArray(fs, IUPDPro.Client_UploadSite_v3, ms.ToArray());
            }
        }
    }
}
