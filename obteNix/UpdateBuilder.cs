/*
 * Builds update archives and a server file that describes them. RunCreateUpdateFiles is the entry
 * point and is meant to run on a worker thread. For each UpdatesDetails entry it generates delta
 * patches, ORs install-location flags into the matching VersionChoice and zips the files. It then
 * records each archive's size and either a signed SHA1 hash or an Adler32 checksum in the server
 * file. Before the run, callers must fill UpdatesDetails, UpdatesFilenames,
 * ServerUpdateInfo.VersionChoices (all paired by index) and ServerFilename, and may call
 * SetPrivateRSASignKey. Progress goes through Sender.BeginInvoke, and Cancel sets a volatile flag
 * that is polled between steps and by the native encoder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Ionic.Zlib;
using wyUpdate.Common;

namespace obteNix
{
    /// <summary>
    /// The build passes IsCancelled as this callback so the native DeltaEncode can stop early when
    /// Cancel has been called.
    /// </summary>
    public delegate bool IsCancelledDelegate();
    /// <summary>
    /// The native encoder reports through this; PatchFileProgress uses only the error flag.
    /// </summary>
    public delegate void DeltaDLLProgress(int percentDone, bool isDone, bool isError);

    public class UpdateBuilder
    {
        /// <summary>
        /// Its BeginInvoke runs SenderDelegate on the control's thread; when null, the builder runs
        /// synchronously and Async is false.
        /// </summary>
        private readonly ContainerControl Sender;
        /// <summary>
        /// Invoked with a percent, a done flag, a status text and an exception or null.
        /// </summary>
        private readonly Delegate SenderDelegate;//ReportStatus delegate

        /// <summary>
        /// Its entries are changed during the build: patch paths are rewritten, and unchanged files
        /// are nulled or removed.
        /// </summary>
        public UpdateDetails[] UpdatesDetails;

        #region ServerFile

        private ServerFile m_ServerUpdateInfo;
        /// <summary>
        /// Output archive paths, one per UpdatesDetails entry; they are deleted when the build
        /// fails or is cancelled.
        /// </summary>
        public string[] UpdatesFilenames;
        private string m_ServerFilename;

        /// <summary>
        /// When true, the server file is written to the temp folder first and then zipped into
        /// ServerFilename.
        /// </summary>
        public bool CompressServerFile;
        public bool OptimizeNETAssemblies;

        /// <summary>
        /// Cast straight to the Ionic CompressionLevel, so it must be a value that enum defines.
        /// </summary>
        public int ZipCompressionLevel;

        public int DeltaCompressionLevel;
        /// <summary>
        /// When false, changed files that have a patch path are shipped whole, because their patch
        /// path is cleared.
        /// </summary>
        public bool DeltaCompressionEnabled;

        /// <summary>
        /// When true, the last UpdatesDetails entry gets no patch generation.
        /// </summary>
        public bool CreateCatchAllUpdate;

        /// <summary>
        /// Volatile because Cancel runs on another thread while the build thread and the native
        /// callback read it.
        /// </summary>
        private volatile bool canceled;
        private volatile bool errorCreatingDelta;

        public string ServerFilename
        {
            get => m_ServerFilename;
            set => m_ServerFilename = value;
        }

        internal ServerFile ServerUpdateInfo
        {
            get => m_ServerUpdateInfo;
            set => m_ServerUpdateInfo = value;
        }
        #endregion

        /// <summary>
        /// A per-run folder holding patch files and the uncompressed server file; it is removed
        /// recursively when the run ends.
        /// </summary>
        private string TempDirectory;
        /// <summary>
        /// Names patches 0, 1, 2… in TempDirectory; it is not reset between updates, so names stay
        /// unique for the whole run.
        /// </summary>
        private long PatchFileOn;

        /// <summary>
        /// A non-empty value enables WinZip AES-256 encryption on every update archive.
        /// </summary>
        public string Password;


        #region Async Reporting

        /// <summary>
        /// The overall percent is BuildStepOn out of TotalBuildSteps, plus the SubStepOn share of
        /// one step; see ReportStatus.
        /// </summary>
        private int TotalBuildSteps;
        private int BuildStepOn;

        private int TotalSubSteps;
        private int SubStepOn;

        #endregion


        /// <summary>
        /// When set, SaveServerFile stores signed SHA1 hashes instead of Adler32 checksums.
        /// </summary>
        private RSAPKCS1SignatureFormatter RSAFormatter;

        /// <summary>
        /// Native encoder that writes a patch turning fileOldSource into fileNewSource at fileDest.
        /// </summary>
        [DllImport("DeltaCompress.dll", CharSet = CharSet.Unicode)]
        public static extern void DeltaEncode(DeltaDLLProgress deltaProgress, IsCancelledDelegate isCancelled,
                                              string fileOldSource, string fileNewSource,
                                              string fileDest, int compressionLevel);

        public bool Async => Sender != null;

        /// <summary>
        /// With no control, errors are thrown instead of reported.
        /// </summary>
        public UpdateBuilder()
        {
        }

        public UpdateBuilder(ContainerControl sender, Delegate senderDelegate)
        {
            Sender = sender;
            SenderDelegate = senderDelegate;
        }

        /// <summary>
        /// Zips the files of one update plus its serialized details. It must run after
        /// GeneratePatches, because it reads the rewritten patch paths.
        /// </summary>
        private void SaveUpdateFile(int index)
        {

            // Records patch file names already stored, so a repeated name reuses the first entry.
            var SavedFileEntries = new Hashtable();//Hashtable is faster than doing a string com,parison with List or array

            // The extra step accounts for the details entry added after the loop.
            TotalSubSteps = UpdatesDetails[index].UpdateFiles.Count + 1;
            SubStepOn = 0;

            try
            {
                // Removes the previous output so the archive is built fresh.
                if (File.Exists(UpdatesFilenames[index]))
                    File.Delete(UpdatesFilenames[index]);

                using(var zipFile = new ZipFile(UpdatesFilenames[index]))
                {
                    if (!string.IsNullOrEmpty(Password))
                    {
                        zipFile.Password = Password;
                        zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
                    }

                    // Zip64 and UTF-8 names are used only when an entry needs them.
                    zipFile.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;

                    zipFile.CompressionLevel = (CompressionLevel) ZipCompressionLevel;

                    // SubStepOn also advances on skipped files, because `continue` still runs the
                    // loop increment.
                    for(var i = 0; i < UpdatesDetails[index].UpdateFiles.Count; i++, SubStepOn++)
                    {
                        //don't add deleted files
                        if(UpdatesDetails[index].UpdateFiles[i].DeleteFile)
                            continue;

                        //since the .Filename of files that are used for executing don't contain the entire path
                        // I can use these conditions just to find out whether the file would have a path like beta/files or patches/patch1
                        if((UpdatesDetails[index].UpdateFiles[i].Execute) &&

                            //we don't want to add all execute files with .Filename == null to the update file
                            //however we do add the ones that are also delta files
                            (UpdatesDetails[index].UpdateFiles[i].Filename == null) &&
                            (UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath == null))
                            continue;//skip all other execute files with no names
                        string FilePath;
                        
                        ZipEntry Entry;
                        // The patch path holds the generated patch in TempDirectory. For example,
                        // two files whose patches are both named "5" are stored once as patches\5,
                        // and both entries point there.
                        if(UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath != null)
                        {
                            FilePath = Path.GetFileName(UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath);

                            if (SavedFileEntries[FilePath] != null)
                            {
                                //make the file located in the same place as the first instance of it to save file space
                                UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath = "patches\\" + FilePath;
                                continue;
                            }
                            SavedFileEntries.Add(FilePath, true);

                            // The real source path is read before the field is rewritten to the
                            // archive-relative name.
                            FilePath = UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath;

                            UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath = "patches\\" + Path.GetFileName(FilePath);

                            // Adding with an empty folder and then setting FileName gives the
                            // entry its exact name inside the archive.
                            Entry = zipFile.AddFile(FilePath, "");
                            Entry.FileName = UpdatesDetails[index].UpdateFiles[i].DeltaPatchRelativePath;
                        }
                        else
                        {
                            FilePath = UpdatesDetails[index].UpdateFiles[i].Filename;
                            
                            Entry = zipFile.AddFile(FilePath, "");
                            // Ordinary files are stored under their RelativePath.
                            Entry.FileName = UpdatesDetails[index].UpdateFiles[i].RelativePath;
                        }
                        // For patches, this is the time that GeneratePatches copied from the new
                        // file.
                        Entry.LastModified = File.GetLastWriteTime(FilePath);
                    }
                    // The details are serialized after the loop so that the rewritten patch paths
                    // are what gets saved.
                    using(Stream s = UpdatesDetails[index].Save())
                    {
                        var entry = zipFile.AddEntry("updtdetails.udt", s);
                        //the time stamp should be later then all other files
                        //so wyUpdate can use the "Last modifed date" to know when the update was made
                        entry.LastModified = DateTime.Now;

                        // The handler is attached only around Save, so progress comes from writing
                        // entries and not from adding them.
                        zipFile.SaveProgress += Zip_SaveProgress;

                        zipFile.Save();

                        zipFile.SaveProgress -= Zip_SaveProgress;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error building the update file \"" + Path.GetFileName(UpdatesFilenames[index]) + "\": " + e.Message, e);
            }
        }

        /// <summary>
        /// Replaces the loop count with the number of entries actually written, and reports only in
        /// async mode for entries that have a name.
        /// </summary>
        private void Zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            SubStepOn = e.EntriesSaved;
            if(Async && e.CurrentEntry != null && e.CurrentEntry.FileName != null)
                ReportStatus("Compressing " + Path.GetFileName(e.CurrentEntry.FileName));
        }

        /// <summary>
        /// Fills in each VersionChoice from its finished archive and then writes the server file.
        /// It relies on every archive already being saved.
        /// </summary>
        private void SaveServerFile()
        {
            try
            {
                if (Async)
                    Sender.BeginInvoke(SenderDelegate, 100, false, "Creating server file", null);

                // Index i in UpdatesFilenames matches VersionChoices[i].
                for(var i = 0; i < UpdatesFilenames.Length; i++)
                {
                    if(RSAFormatter != null)
                        m_ServerUpdateInfo.VersionChoices[i].SignedSHA1Hash = GetSignedSHA1Hash(UpdatesFilenames[i]);
                    else
                        m_ServerUpdateInfo.VersionChoices[i].Adler32 = GetAdler32(UpdatesFilenames[i]);

                    m_ServerUpdateInfo.VersionChoices[i].FileSize = new FileInfo(UpdatesFilenames[i]).Length;
                }

                if(CompressServerFile)
                {
                    // The plain server file goes to the temp folder so that only the zip lands at
                    // ServerFilename.
                    var dest = Path.Combine(TempDirectory, "0");

                    m_ServerUpdateInfo.Save(dest);

                    if(File.Exists(m_ServerFilename))
                        File.Delete(m_ServerFilename);

                    using(var zipServerFile = new ZipFile(m_ServerFilename))
                    {
                        zipServerFile.CompressionLevel = CompressionLevel.BestCompression;
                        zipServerFile.AddFile(dest, "");
                        zipServerFile.Save();
                    }
                }
                else
                    m_ServerUpdateInfo.Save(m_ServerFilename);

            }
            catch(Exception e)
            {
                throw new Exception("Error building the server file \"" + Path.GetFileName(m_ServerFilename) + "\"", e);
            }
        }

        /// <summary>
        /// Expects an RSA key as XML that includes the private part; later signatures use SHA1 with
        /// PKCS#1 v1.5.
        /// </summary>
        public void SetPrivateRSASignKey(string key)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(key);

            RSAFormatter = new RSAPKCS1SignatureFormatter(rsa);
            RSAFormatter.SetHashAlgorithm("SHA1");
        }

        /// <summary>
        /// Hashes the whole file, then signs that hash with the stored formatter.
        /// </summary>
        private byte[] GetSignedSHA1Hash(string filename)
        {
            using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using(var sha1Hasher = new SHA1CryptoServiceProvider())
            {
                var HashToSign = sha1Hasher.ComputeHash(fs);

                return RSAFormatter.CreateSignature(HashToSign);
            }
        }

        /// <summary>
        /// Reads in 1 KB blocks until the end of the file. On cancel it stops early with a partial
        /// value, so callers check canceled afterwards.
        /// </summary>
        private long GetAdler32(string fileName)
        {
            var adler32 = new Adler32();
            using(FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var byteBlock = new byte[1024];
                int amountRead;
                do
                {
                    amountRead = fStream.Read(byteBlock, 0, byteBlock.Length);

                    adler32.Update(byteBlock, 0, amountRead);
                } while(!canceled && amountRead > 0);
            }
            return adler32.Value;
        }
        /// <summary>
        /// Marks .exe files that are .NET assemblies and copies their CPU and framework versions.
        /// Results are cached by RelativePath across all updates, including null results, so each
        /// relative path is inspected once.
        /// </summary>
        private void CheckNETAssemblies()
        {
            var NETFiles = new Hashtable();
            foreach (var UpDetails in UpdatesDetails)
            {
                //loop through all files in this update
                for (var i = 0; i < UpDetails.UpdateFiles.Count; i++)
                {
                    try
                    {
                        // A Filename that is null or shorter than 4 characters throws; the empty
                        // catch below then skips that file.
                        var ext = UpDetails.UpdateFiles[i].Filename.Substring(UpDetails.UpdateFiles[i].Filename.Length - 4, 4);
                        //only check the files that are executables and aren't supposed to be deleted and aren't temp files 
                        if (UpDetails.UpdateFiles[i].DeleteFile || ext != ".exe" || UpDetails.UpdateFiles[i].RelativePath.Substring(0, 4) == "temp")
                            continue;

                        if (NETFiles.Contains(UpDetails.UpdateFiles[i].RelativePath))
                        {
                            var a = (AssemblyDetails) NETFiles[UpDetails.UpdateFiles[i].RelativePath];
                            UpDetails.UpdateFiles[i].IsNETAssembly = true;
                            UpDetails.UpdateFiles[i].CPUVersion = a.CPUVersion;
                            UpDetails.UpdateFiles[i].FrameworkVersion = a.FrameworkVersion;
                        }
                        else
                        {
                            var a = AssemblyDetails.FromFile(UpDetails.UpdateFiles[i].Filename);

                            if (a != null)
                            {
                                UpDetails.UpdateFiles[i].IsNETAssembly = true;
                                UpDetails.UpdateFiles[i].CPUVersion = a.CPUVersion;
                                UpDetails.UpdateFiles[i].FrameworkVersion = a.FrameworkVersion;
                            }

                            NETFiles.Add(UpDetails.UpdateFiles[i].RelativePath, a);
                        }
                    }
                    catch 
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Handles entries whose patch path names the old client file. If both checksums match, the
        /// entry is dropped or emptied. If delta compression is off, the file is sent whole.
        /// Otherwise a patch is written to TempDirectory and the entry points to it.
        /// </summary>
        private void GeneratePatches(UpdateDetails details)
        {
            TotalSubSteps = details.UpdateFiles.Count;
            SubStepOn = 0;

            for (var i = 0; i < details.UpdateFiles.Count; i++, SubStepOn++)
            {
                if (canceled)
                    return;
                
                //patching is enabled
                if (details.UpdateFiles[i].DeltaPatchRelativePath != null)
                {
                    if(Async)
                        ReportStatus("Creating patch for " + Path.GetFileName(details.UpdateFiles[i].DeltaPatchRelativePath));
                    
                    // At this point the field still holds the old file's path, not a patch.
                    long ClientOldAdler32 = GetAdler32(details.UpdateFiles[i].DeltaPatchRelativePath);
                    if (canceled)
                        return;
                    
                    details.UpdateFiles[i].NewFileAdler32 = GetAdler32(details.UpdateFiles[i].Filename);

                    //WUApp will just download a 0 byte delta file if the adler check matches, so don't make useless delta files
                    if (details.UpdateFiles[i].NewFileAdler32 == ClientOldAdler32)
                    {
                        // Execute entries stay in the list with null paths, so SaveUpdateFile
                        // skips them.
                        if (details.UpdateFiles[i].Execute)
                        {
                            details.UpdateFiles[i].Filename = null;
                            details.UpdateFiles[i].DeltaPatchRelativePath = null;
                        }
                        else
                        {
                            details.UpdateFiles.Remove(details.UpdateFiles[i]);
                            // Steps back so the item that shifted into slot i is not skipped. For
                            // example, after removing index 2, the loop visits the new index 2
                            // next.
                            i--;
                        }
                        continue;
                    }

                    //Check whether patching is enabled (advanced) or not (just add new (but compressed) file if so)
                    if(!DeltaCompressionEnabled)
                    {
                        //UpdateAssistant checks for this to know when the 
                        //file should be downloaded straight to disk instead of TempDir
                        details.UpdateFiles[i].DeltaPatchRelativePath = null;
                        // NewFileAdler32 has already been stored, even though no patch is made.
                        continue;
                    }

                    //Cancel if Necessary
                    if (canceled)
                        return;
                    
                    //make the patch
                    DeltaEncode(PatchFileProgress, IsCancelled, 
                                details.UpdateFiles[i].DeltaPatchRelativePath, details.UpdateFiles[i].Filename, 
                                Path.Combine(TempDirectory, PatchFileOn.ToString()), DeltaCompressionLevel);

                    //Cancel if Necessary
                    if (canceled)
                        return;

                    // Set by PatchFileProgress. It is checked once the encoder returns, while
                    // DeltaPatchRelativePath still names the old file.
                    if (errorCreatingDelta)
                        throw new Exception("Failed to create patch from " + details.UpdateFiles[i].DeltaPatchRelativePath + " to " + details.UpdateFiles[i].Filename);

                    // Redirects the entry to the generated patch, which SaveUpdateFile then
                    // archives.
                    details.UpdateFiles[i].DeltaPatchRelativePath = Path.Combine(TempDirectory, PatchFileOn.ToString());
                    
                    //make the patched file have the same time as the client file
                    //so the Update Assistant knows to apply the patched file
                    File.SetLastWriteTime(details.UpdateFiles[i].DeltaPatchRelativePath, File.GetLastWriteTime(details.UpdateFiles[i].Filename));

                    PatchFileOn++;
                }
            }
        }

        /// <summary>
        /// Maps the first four characters of each file and shortcut path to InstallingTo flags and
        /// ORs them into the version choice. Flags are only added, never cleared, and unknown
        /// prefixes add nothing.
        /// </summary>
        private static void InstallingToWhichDirs(VersionChoice versChoice, UpdateDetails upDetails)
        {
            foreach(var uf in upDetails.UpdateFiles)
            {
                // For example, "base\app.exe" gives "base" and adds BaseDir.
                switch (uf.RelativePath.Substring(0, 4))
                {
                    case "base":
                        versChoice.InstallingTo |= InstallingTo.BaseDir;
                        break;
                    case "comd":
                        versChoice.InstallingTo |= InstallingTo.CommonDesktop;
                        break;
                    case "coms":
                        versChoice.InstallingTo |= InstallingTo.CommonStartMenu;
                        break;
                    case "coma":
                        versChoice.InstallingTo |= InstallingTo.CommonAppData;
                        break;
                    case "cp86":
                        versChoice.InstallingTo |= InstallingTo.CommonFilesx86;
                        break;
                    case "cp64":
                        versChoice.InstallingTo |= InstallingTo.CommonFilesx64;
                        break;
                    case "syst":
                        versChoice.InstallingTo |= InstallingTo.SysDirx86;
                        break;
                    case "64sy":
                        versChoice.InstallingTo |= InstallingTo.SysDirx64;
                        break;
                    case "root":
                        versChoice.InstallingTo |= InstallingTo.WindowsRoot;
                        break;
                }

                // A file registered as a COM DLL adds ServiceOrCOMReg as well as its folder flag.
                if (uf.RegisterCOMDll != 0)
                    versChoice.InstallingTo |= InstallingTo.ServiceOrCOMReg;
            }

            // Shortcuts use the same prefix mapping, without the COM check.
            foreach(var si in upDetails.ShortcutInfos)
            {
                switch (si.RelativeOutputPath.Substring(0, 4))
                {
                    case "base":
                        versChoice.InstallingTo |= InstallingTo.BaseDir;
                        break;
                    case "comd":
                        versChoice.InstallingTo |= InstallingTo.CommonDesktop;
                        break;
                    case "coms":
                        versChoice.InstallingTo |= InstallingTo.CommonStartMenu;
                        break;
                    case "coma":
                        versChoice.InstallingTo |= InstallingTo.CommonAppData;
                        break;
                    case "cp86":
                        versChoice.InstallingTo |= InstallingTo.CommonFilesx86;
                        break;
                    case "cp64":
                        versChoice.InstallingTo |= InstallingTo.CommonFilesx64;
                        break;
                    case "syst":
                        versChoice.InstallingTo |= InstallingTo.SysDirx86;
                        break;
                    case "64sy":
                        versChoice.InstallingTo |= InstallingTo.SysDirx64;
                        break;
                    case "root":
                        versChoice.InstallingTo |= InstallingTo.WindowsRoot;
                        break;
                }

                
            }
        }
        /// <summary>
        /// Runs the whole build. Results are reported through Sender when async; otherwise failures
        /// are thrown.
        /// </summary>
        public void RunCreateUpdateFiles()
        {
            // As a background thread, it does not keep the process alive if the application exits.
            Thread.CurrentThread.IsBackground = true;

            // The temp folder name comes from the day, month, seconds and milliseconds.
            TempDirectory = Path.Combine(Path.GetTempPath(), "wyup" + DateTime.Now.ToString("ddMMssfff", null));

            Directory.CreateDirectory(TempDirectory);

            // Each update counts two steps, patching and zipping, and the catch-all skips one. For
            // example, 3 updates with a catch-all give 5 steps.
            TotalBuildSteps = UpdatesDetails.Length * 2;
            
            if(CreateCatchAllUpdate)
                TotalBuildSteps--;
            
            BuildStepOn = 0;
            
            try
            {
                if(OptimizeNETAssemblies && !canceled)
                    CheckNETAssemblies();

                for (var i = 0; i < UpdatesDetails.Length; i++)
                {
                    if (!Directory.Exists(Path.GetDirectoryName(UpdatesFilenames[i])))
                        Directory.CreateDirectory(Path.GetDirectoryName(UpdatesFilenames[i]));

                    // With a catch-all, the last index is skipped; for example, with a length of
                    // 3, i = 2 gets no patches. Without one, i never equals Length, so every
                    // update is patched.
                    if(i != UpdatesDetails.Length - (CreateCatchAllUpdate ? 1 : 0))
                    {
                        GeneratePatches(UpdatesDetails[i]);
                        BuildStepOn++;
                    }

                    // Runs after patching, so files removed as unchanged add no flags.
                    if (!canceled)
                        InstallingToWhichDirs(m_ServerUpdateInfo.VersionChoices[i], UpdatesDetails[i]);
                    
                    if(canceled)
                        break;
                    
                    SaveUpdateFile(i);
                    BuildStepOn++;
                }
                // Runs after every archive exists, because it hashes and measures them.
                if (!canceled)
                {
                    SaveServerFile();
                    BuildStepOn++;
                }
            }
            catch(Exception er)
            {
                // Partial outputs are removed, and failures to delete are ignored.
                foreach(var file in UpdatesFilenames)
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                try
                {
                    File.Delete(m_ServerFilename);
                }
                catch
                {
                }
                Directory.Delete(TempDirectory, true);

                // Async callers get the exception; sync callers get a new exception carrying only
                // the message.
                if(Async)
                    Sender.BeginInvoke(SenderDelegate, 100, true, "Error occurred while building the files", er);
                else
                    throw new Exception("Error occurred while building the files: " + er.Message);
                return;
            }

            Directory.Delete(TempDirectory, true);

            // A cancelled build leaves no output files behind.
            if(canceled)
            {
                foreach(var file in UpdatesFilenames)
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                try
                {
                    File.Delete(m_ServerFilename);
                }
                catch
                {
                }
            }
            
            // An empty status signals that the build was cancelled.
            if(Async)
                Sender.BeginInvoke(SenderDelegate, 100, true, canceled ? string.Empty : "Updates built successfully", null);
        }
        /// <summary>
        /// Uses integer arithmetic. For example, 4 total steps, step 1, and 5 of 10 sub-steps give
        /// 25 + 500/10/4 = 25 + 12 = 37.
        /// </summary>
        private void ReportStatus(string status)
        {
            Sender.BeginInvoke(SenderDelegate, (BuildStepOn * 100) / TotalBuildSteps + (SubStepOn * 100) / TotalSubSteps / TotalBuildSteps, false, status, null);
        }
        /// <summary>
        /// Called by the native encoder; only the error flag matters here.
        /// </summary>
        private void PatchFileProgress(int percentDone, bool done, bool error)
        {
            if (error)
                errorCreatingDelta = true;
        }
        /// <summary>
        /// Safe to call from any thread; the build stops at its next check and the native encoder
        /// sees it through IsCancelled.
        /// </summary>
        public void Cancel()
        {
            canceled = true;
        }

        public bool IsCancelled()
        {
            return canceled;
        }
    }
}
