using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using wyDay.Controls;
using wyUpdate;
using wyUpdate.Common;
using Microsoft.Win32;

namespace obteNix
{
    public class Project
    {
        private const int WB_PROJ_VERS = 1;
        private const string MinClientVersion = "2.6.18.4";
        private const string DefaultGoogleCSSite = "http://mirror.example/files/client.wys";
        private const string DefaultWyDayCSSite = "http://updates.example/files/updates/client.wys";
        private const string DefaultGoogleCS4Site = "http://mirror.example/files/client.net4.wys";
        private const string DefaultWyDayCS4Site = "http://updates.example/files/updates/client.net4.wys";
        /// <summary>
        /// This matches the characters not allowed in file names, except the backslash.
        /// </summary>
        private static readonly string FileRegex = string.Format("[{0}]+", Regex.Escape(new string(Path.GetInvalidFileNameChars()).Replace("\\", "")));

        public string CompanyName;
        public string ProductName;
        public string ClientTheme;

        public TreeView RegistryTV;

        public string ClientOutputDir;
        public string UpdatesOutputDir;
        public string UpdateLocalFilenamesVersion;
        public string UpdateFilename;
        public string ServerFilename;

        public bool CloseWyUpdateOnSuccess;
        public string CustomWyUpdateTitle;

        public bool wyUpdateNET4Version;
        public Revision CurrentRevision;

        public bool EncryptUpdatesWithPass;
        public string EncryptPassword;

        public string NoUpdateToLatestLinkText;
        public string NoUpdateToLatestLinkURL;
        public bool CompressServerFiles;
        public bool OptimizeNETAssemblies;
        public bool HideWyUpdateIncludedWarning;
        public bool SignUpdates;
        public string PublicPrivateSignKey;

        public int Group;
        public int Subsection;

        public string GUID;
        public string Filename;

        private bool m_IsDirty;
        public bool IsDirty
        {
            get { return m_IsDirty; }
            set
            {
                if (value != m_IsDirty)
                {
                    m_IsDirty = value;
                    if (DirtyStatusChanged != null)
                        DirtyStatusChanged(this, null);
                }
            }
        }

        public bool NeedsToBeSaved
        {
            // A project that has never been saved always needs saving, even when it is not dirty.
            get { return m_IsDirty || string.IsNullOrEmpty(Filename); }
        }

        public List<LanguageInfo> Languages = new List<LanguageInfo>();
        public List<Revision> Revisions = new List<Revision>();
        public List<TreeNode> SiteMirrors = new List<TreeNode>();
        public List<string> UpdateLocalFilenames = new List<string>();
        public List<TreeNode> UploadSites = new List<TreeNode>();
        public List<string> ClientServerSites = new List<string>();

        public int ZipCompressionLevel = 9;
        public int DeltaCompressionLevel = 9;
        public bool DeltaCompressionEnabled = true;
        public bool PasswordInClient = true;
        public bool CreateCatchAllUpdate = true;
        public bool OnlyAddShortcutsWhenPrevExisted = true;

        private bool m_IsClientDataDirty = true;
        private string LastVersionClientBuiltFor;

        public bool VersionDataDirty = true;

        public List<ErrorItem> ErrorItems = new List<ErrorItem>();
        public List<ErrorItem> WarningItems = new List<ErrorItem>();

        public event EventHandler DirtyStatusChanged;

        public TabStrip RevisionTabStrip;

        private bool checkToFiles;
        private int revisionFromBuilding;
        private int revisionToBuilding;
        private bool parseAsUpdateFilename;

        public Project(TreeView regTV)
        {
            RegistryTV = regTV;

            CompressServerFiles = true;

            Revisions.Add(new Revision(this, 0));
            Revisions[0].Version = "1.0";

            ServerFilename = "wyserver.wys";

            UpdateFilename = "$collapse(%product%.%versionfrom%.to.%versionto%).wyu";

            ClientOutputDir = "wyUpdate";
            UpdatesOutputDir = "Updates";

            GUID = Guid.NewGuid().ToString();

            Languages.Add(Settings.EnglishLanguage);

            CurrentRevision = Revisions[0];
        }

        public Project(TreeView regTV, string filename)
        {
            Filename = filename;
            RegistryTV = regTV;

            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                OpenProjectFile(fs);

            // Filename is set again after loading finishes.
            Filename = filename;
        }

        private void OpenProjectFile(Stream fs)
        {
            //the project file
            byte[] buffer = new byte[7];
            string currentVersion = null;

            //set some file stuff
            fs.Read(buffer, 0, 7);
            string identifier = Encoding.UTF8.GetString(buffer);

            // The file must start with this 7-byte UTF-8 marker, or loading stops.
            if (identifier != "IUPDFV3")
                throw new Exception("This is not a proper obteNix project file.");

            // Revision 0 is created up front. The first 140 delimiter reuses it, and each later
            // 140 appends the next index.
            int revisionIndex = 0;
            //add one revision

            Revisions.Add(new Revision(this, 0));

            //start reading the project file
            bool first = false;

            List<string> allSites = null;
            List<string> allUpdateSites = null;

            // *old* fileStrWith has a different value
            int fileStrWith = 0;

            // Fields are tag-byte pairs, read until the 255 end byte that SaveProject writes last.
            // Unknown tags are passed to SkipField so newer fields do not break loading.
            for (byte val = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, val, (byte)byte.MaxValue); val = (byte)fs.ReadByte())
            {
                switch (val)
                {
                    case 1:
                        Group = ReadFiles.ReadInt(fs);
                        break;
                    case 2:
                        Subsection = ReadFiles.ReadInt(fs);
                        break;
                    case 16:
                        CompanyName = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 17:
                        ProductName = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 4:
                        GUID = ReadFiles.ReadString(fs);
                        break;
                    case 22:
                        ClientTheme = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 32:
                        {
                            LanguageInfo li = Settings.FindLanguage(ReadFiles.ReadDeprecatedString(fs));

                            if (li != null)
                                Languages.Add(li);

                            break;
                        }
                    case 33:
                    case 34:
                        {
                            //ignore the name of the language and just read the culture
                            LanguageInfo li = Settings.FindLanguageCulture(ReadFiles.ReadDeprecatedString(fs), val == 34);
                            if (li != null)
                                Languages.Add(li);
                        }
                        break;
                    case 56:
                        CloseWyUpdateOnSuccess = ReadFiles.ReadBool(fs);
                        break;
                    case 57:
                        CustomWyUpdateTitle = ReadFiles.ReadString(fs);
                        break;
                    case 58:
                        SignUpdates = ReadFiles.ReadBool(fs);
                        break;
                    case 59:
                        PublicPrivateSignKey = ReadFiles.ReadString(fs);
                        break;
                    case 60:
                        wyUpdateNET4Version = ReadFiles.ReadInt(fs) == 1;
                        break;
                    case 63: // obteNix Project Verion
                        // A file without tag 63 leaves this at 0. That triggers the
                        // binary-registry path conversion below and marks the project dirty so the
                        // next save writes 1.
                        fileStrWith = ReadFiles.ReadInt(fs);
                        break;
                    case 53:
                        //the current version index
                        currentVersion = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 140:
                        //if we aren't on the first one then add a new block
                        //we need to add a new block
                        if (first)
                            Revisions.Add(new Revision(this, ++revisionIndex));

                        break;
                    case 49:
                        //read the version
                        first = true;
                        Revisions[revisionIndex].Version = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 51:
                        //read the changes
                        Revisions[revisionIndex].Changes = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 54:
                        //last version the client was built for
                        LastVersionClientBuiltFor = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 128:
                        //the file tree for these..
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[0], fileStrWith);
                        break;
                    case 133:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[1], fileStrWith);
                        break;
                    case 146:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[2], fileStrWith);
                        break;
                    case 134:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[3], fileStrWith);
                        break;
                    case 147:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[4], fileStrWith);
                        break;
                    case 132:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[5], fileStrWith);
                        break;
                    case 130:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[6], fileStrWith);
                        break;
                    case 145:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[7], fileStrWith);
                        break;
                    case 137:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[8], fileStrWith);
                        break;
                    case 144:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[9], fileStrWith);
                        break;
                    case 129:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[10], fileStrWith);
                        break;
                    case 135:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[11], fileStrWith);
                        break;
                    case 136:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[12], fileStrWith);
                        break;
                    case 131:
                        Revisions[revisionIndex].LoadFileStructure(fs, Revisions[revisionIndex].FilesFolders[13], fileStrWith);
                        break;
                    case 142:
                        //the registry changes
                        RegChange rc = RegChange.ReadFromStream(fs);

                        // convert relative reg_binary path to be from the project dir (like all other files are). #335
                        if (fileStrWith == 0 && rc.RegValueKind == RegistryValueKind.Binary)
                        {
                            // Older files stored binary registry values as paths relative to
                            // somewhere else. They are rewritten relative to ProjectDir, as all
                            // file paths are.
                            string regpath = rc.ValueData as string;

                            if (regpath != null)
                            {
                                StringBuilder sb = new StringBuilder(260);
                                if (Revision.PathRelativePathTo(sb, ProjectDir, 16u, regpath, 0u))
                                {
                                    // Only a leading ".\" is removed; GetAbsolutePath combines the
                                    // rest with the project folder.
                                    sb.Replace(@".\", "", 0, 2);
                                    rc.ValueData = sb.ToString();
                                }
                            }
                        }

                        //do most processing in the add registry mod code (for less code duplication)
                        Revisions[revisionIndex].AddRegistryMod(rc, null, false);
                        break;
                    case 61:
                        //update action
                        UpdateAction ua = UpdateAction.LoadFromStream(fs);

                        Revisions[revisionIndex].UpdateActions.Add(new TreeNode(ua.ToString())
                                                                      {
                                                                          Tag = ua
                                                                      });
                        break;
                    case 102:
                        //read the client output dir (where client.wyc/wyUpdate.exe go)
                        ClientOutputDir = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 104:
                        //the update output dir (where .wyu's and client.wys go)
                        UpdatesOutputDir = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 99:
                        OptimizeNETAssemblies = ReadFiles.ReadBool(fs);
                        break;
                    case 106:
                        HideWyUpdateIncludedWarning = ReadFiles.ReadBool(fs);
                        break;
                    case 55:
                        m_IsClientDataDirty = ReadFiles.ReadBool(fs);
                        break;
                    case 161:
                        //the site mirrors
                        SiteMirrors.Add(new TreeNode { Tag = (MirrorType)ReadFiles.ReadInt(fs) });
                        break;
                    case 162:
                        // Tag 162 names the mirror most recently added by tag 161, so it must
                        // follow one.
                        SiteMirrors[SiteMirrors.Count - 1].Text = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 105:
                        //allSites of a certain type
                        if (allSites == null)
                            allSites = new List<string>();

                        allSites.Add(ReadFiles.ReadDeprecatedString(fs));
                        break;
                    case 50:
                        if (allUpdateSites == null)
                            allUpdateSites = new List<string>();

                        allUpdateSites.Add(ReadFiles.ReadDeprecatedString(fs));
                        break;
                    case 113:
                        UploadSites.Add(new TreeNode { Tag = UploadSite.FromString(ReadFiles.ReadDeprecatedString(fs)) });
                        break;
                    case 62:
                        UploadSites.Add(new TreeNode { Tag = UploadSite.LoadFromStream(fs) });
                        break;
                    case 117:
                        //read the update filename
                        UpdateFilename = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 118:
                        //read the server filename
                        ServerFilename = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 112:
                        UpdateLocalFilenames.Add(ReadFiles.ReadDeprecatedString(fs));
                        break;
                    case 114:
                        UpdateLocalFilenamesVersion = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 119:
                        ZipCompressionLevel = ReadFiles.ReadInt(fs);
                        break;
                    case 120:
                        DeltaCompressionEnabled = ReadFiles.ReadBool(fs);
                        break;
                    case 121:
                        DeltaCompressionLevel = ReadFiles.ReadInt(fs);
                        break;
                    case 122:
                        ClientServerSites.Add(ReadFiles.ReadDeprecatedString(fs));
                        break;
                    case 123:
                        OnlyAddShortcutsWhenPrevExisted = ReadFiles.ReadBool(fs);
                        break;
                    case 124:
                        NoUpdateToLatestLinkText = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 125:
                        NoUpdateToLatestLinkURL = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 126:
                        CompressServerFiles = ReadFiles.ReadBool(fs);
                        break;
                    case 127:
                        CreateCatchAllUpdate = ReadFiles.ReadBool(fs);
                        break;
                    case 83:
                        EncryptPassword = ReadFiles.ReadString(fs);
                        break;
                    case 84:
                        EncryptUpdatesWithPass = ReadFiles.ReadBool(fs);
                        break;
                    case 86:
                        PasswordInClient = ReadFiles.ReadBool(fs);
                        break;
                    default:
                        ReadFiles.SkipField(fs, val);
                        break;
                }
            }

            // set the current revision
            if (!string.IsNullOrEmpty(currentVersion))
                for (int i = 0; i < Revisions.Count; i++)
                    if (Revisions[i].Version.Equals(currentVersion))
                    {
                        CurrentRevision = Revisions[i];
                        break;
                    }

            // If no revision matches the saved current version, the first revision is used.
            if (CurrentRevision == null)
                CurrentRevision = Revisions[0];

            // convert old sites to new format
            if (allSites != null)
            {
                // Old-style site entries are converted to mirrors. %srv_filename% and
                // %upd_filename% both become %file%.
                foreach (string site in allSites)
                    SiteMirrors.Add(new TreeNode(site.Replace("%srv_filename%", "%file%"))
                                        {
                                            Tag = MirrorType.Server
                                        });
            }
            if (allUpdateSites != null)
            {
                foreach (string site in allUpdateSites)
                {
                    string siteText = site.Replace("%upd_filename%", "%file%");

                    // skip over this setting if a server update site already exists with the same text
                    //   this will only happen when a user incorrectly edited their project file #379
                    bool found = false;
                    // An update site whose text matches an existing server site, ignoring case,
                    // turns that mirror into Both instead of adding a duplicate.
                    foreach (TreeNode siteMirror in SiteMirrors)
                    {
                        if (siteMirror.Text.Equals(siteText, StringComparison.OrdinalIgnoreCase))
                        {
                            siteMirror.Tag = MirrorType.Both;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        SiteMirrors.Add(new TreeNode(siteText)
                                            {
                                                Tag = MirrorType.Update
                                            });
                    }
                }
            }

            // A list holding only the single default site is cleared, so BuildClient falls back to
            // its default pair. The project is marked dirty so the change is saved.
            if (ClientServerSites.Count == 1 && ClientServerSites[0] == DefaultWyDayCSSite)
            {
                ClientServerSites.Clear();
                IsDirty = true;
            }

            // Generate GUID for project files that were saved before obteNix v1.5
            if (string.IsNullOrEmpty(GUID))
            {
                GUID = Guid.NewGuid().ToString();
                IsDirty = true; // mark dirty (so that user must save)
            }

            //if we don't have a fileStrWith value then save it
            if (fileStrWith == 0)
                IsDirty = true;
        }

        public void SaveProject(bool firstSave)
        {
            // A 2048-bit key pair is made only on the first save, and only when signing is on and
            // no key exists. If making the key fails, signing is turned off rather than saving
            // without a key.
            if (firstSave && SignUpdates && string.IsNullOrEmpty(PublicPrivateSignKey))
            {
                try
                {
                    using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(2048))
                        PublicPrivateSignKey = rsaProvider.ToXmlString(true);
                }
                catch (Exception)
                {
                    SignUpdates = false;
                }
            }

            //the project file
            using (FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write))
            {
                //files string width
                fs.Write(Encoding.UTF8.GetBytes("IUPDFV3"), 0, 7);
                // The width marker 1 is always written, so files saved here never take the
                // fileStrWith == 0 path again.
                WriteFiles.WriteInt(fs, (byte)63, 1);

                //set some file stuff
                WriteFiles.WriteInt(fs, 1, Group);
                WriteFiles.WriteInt(fs, 2, Subsection);

                WriteFiles.WriteDeprecatedString(fs, 16, CompanyName);
                WriteFiles.WriteDeprecatedString(fs, 17, ProductName);
                WriteFiles.WriteString(fs, 4, GUID);
                WriteFiles.WriteDeprecatedString(fs, 22, ClientTheme);

                //the languages
                foreach (LanguageInfo li in Languages)
                    if (!string.IsNullOrEmpty(li.Culture))
                        WriteFiles.WriteDeprecatedString(fs, li.IsCustom ? (byte)34 : (byte)33,
                                                         li.Culture); //don't save the language name

                if (CloseWyUpdateOnSuccess)
                    WriteFiles.WriteBool(fs, 56, true);

                if (!string.IsNullOrEmpty(CustomWyUpdateTitle))
                    WriteFiles.WriteString(fs, 57, CustomWyUpdateTitle);

                if (wyUpdateNET4Version)
                    WriteFiles.WriteInt(fs, 60, 1);

                //the current versions
                WriteFiles.WriteDeprecatedString(fs, 53, CurrentRevision.Version);

                //save out how the revisions should be shown
                foreach (Revision r in Revisions)
                {
                    //add the delimiter
                    fs.WriteByte(140);

                    //revision version
                    WriteFiles.WriteDeprecatedString(fs, 49, r.Version);

                    //revision changes
                    WriteFiles.WriteDeprecatedString(fs, 51, r.Changes);

                    //base directory files
                    fs.WriteByte(128);
                    r.SaveFileStructure(fs, r.FilesFolders[0], firstSave);

                    //comdesktop files
                    fs.WriteByte(133);
                    r.SaveFileStructure(fs, r.FilesFolders[1], firstSave);

                    //cudesktop files
                    fs.WriteByte(146);
                    r.SaveFileStructure(fs, r.FilesFolders[2], firstSave);

                    //comstartmenu files
                    fs.WriteByte(134);
                    r.SaveFileStructure(fs, r.FilesFolders[3], firstSave);

                    //custartmenu files
                    fs.WriteByte(147);
                    r.SaveFileStructure(fs, r.FilesFolders[4], firstSave);

                    //commonappdata files
                    fs.WriteByte(132);
                    r.SaveFileStructure(fs, r.FilesFolders[5], firstSave);

                    //userappdata files
                    fs.WriteByte(130);
                    r.SaveFileStructure(fs, r.FilesFolders[6], firstSave);

                    //userlocalappdata files
                    fs.WriteByte(145);
                    r.SaveFileStructure(fs, r.FilesFolders[7], firstSave);

                    //commonfilesx86 files
                    fs.WriteByte(137);
                    r.SaveFileStructure(fs, r.FilesFolders[8], firstSave);

                    //commonfilesx64 files
                    fs.WriteByte(144);
                    r.SaveFileStructure(fs, r.FilesFolders[9], firstSave);

                    //sys32 files
                    fs.WriteByte(129);
                    r.SaveFileStructure(fs, r.FilesFolders[10], firstSave);

                    //sys32x64 files
                    fs.WriteByte(135);
                    r.SaveFileStructure(fs, r.FilesFolders[11], firstSave);

                    //root drive files
                    fs.WriteByte(136);
                    r.SaveFileStructure(fs, r.FilesFolders[12], firstSave);

                    //temp folder files
                    fs.WriteByte(131);
                    r.SaveFileStructure(fs, r.FilesFolders[13], firstSave);

                    //registry changes

                    foreach (TreeNode tn in r.RegistryChanges)
                        r.SaveRegistryChanges(fs, tn.Nodes, firstSave);

                    foreach (TreeNode tn in r.UpdateActions)
                        ((UpdateAction)tn.Tag).SaveToStream(fs);

                    //finish off the revision
                    fs.WriteByte((byte)156);
                }

                WriteFiles.WriteBool(fs, 99, OptimizeNETAssemblies);

                if (HideWyUpdateIncludedWarning)
                    WriteFiles.WriteBool(fs, 106, true);

                //last version built
                if (!string.IsNullOrEmpty(LastVersionClientBuiltFor))
                    WriteFiles.WriteDeprecatedString(fs, 54, LastVersionClientBuiltFor);

                WriteFiles.WriteBool(fs, 55, m_IsClientDataDirty);

                //the client output dir (where client.wyc and wyUpdate.exe go)
                WriteFiles.WriteDeprecatedString(fs, 102, ClientOutputDir);

                //the update output dir (where the updates and the server file go)
                WriteFiles.WriteDeprecatedString(fs, 104, UpdatesOutputDir);

                //write the update filename
                WriteFiles.WriteDeprecatedString(fs, 117, UpdateFilename);

                //write the server filename
                WriteFiles.WriteDeprecatedString(fs, 118, ServerFilename);

                //history of update filenames
                foreach (string filename in UpdateLocalFilenames)
                    WriteFiles.WriteDeprecatedString(fs, 112, filename);

                //version that the update filenames are for
                if (!string.IsNullOrEmpty(UpdateLocalFilenamesVersion))
                    WriteFiles.WriteDeprecatedString(fs, 114, UpdateLocalFilenamesVersion);

                //last utilized zip level
                WriteFiles.WriteInt(fs, 119, ZipCompressionLevel);

                WriteFiles.WriteBool(fs, 120, DeltaCompressionEnabled);
                WriteFiles.WriteInt(fs, 121, DeltaCompressionLevel);

                WriteFiles.WriteBool(fs, 123, OnlyAddShortcutsWhenPrevExisted);

                foreach (string cs in ClientServerSites)
                    WriteFiles.WriteDeprecatedString(fs, 122, cs);

                //serialize the site mirrors
                foreach (TreeNode site in SiteMirrors)
                {
                    WriteFiles.WriteInt(fs, 161, (int)site.Tag);
                    WriteFiles.WriteDeprecatedString(fs, 162, site.Text);
                }

                //upload sites
                foreach (TreeNode site in UploadSites)
                    ((UploadSite)site.Tag).SaveToStream(fs);

                WriteFiles.WriteBool(fs, 126, CompressServerFiles);

                WriteFiles.WriteDeprecatedString(fs, 124, NoUpdateToLatestLinkText);
                WriteFiles.WriteDeprecatedString(fs, 125, NoUpdateToLatestLinkURL);

                WriteFiles.WriteBool(fs, 127, CreateCatchAllUpdate);

                if (SignUpdates)
                    WriteFiles.WriteBool(fs, 58, true);
                if (!string.IsNullOrEmpty(PublicPrivateSignKey))
                    WriteFiles.WriteString(fs, 59, PublicPrivateSignKey);

                if (!string.IsNullOrEmpty(EncryptPassword))
                    WriteFiles.WriteString(fs, 83, EncryptPassword);

                if (EncryptUpdatesWithPass)
                    WriteFiles.WriteBool(fs, 84, true);

                if (PasswordInClient)
                    WriteFiles.WriteBool(fs, 86, true);

                // This end byte stops the read loop in OpenProjectFile.
                fs.WriteByte(255);
            }

            // The IsDirty setter only raises the event on a change. When the project was already
            // clean, the event is raised here directly so listeners still hear about the save.
            if (IsDirty == false && DirtyStatusChanged != null)
                DirtyStatusChanged(this, null);
            else
                IsDirty = false;
        }

        /// <summary>
        /// Revisions between the two positions move by one toward the old slot. The moved revision
        /// then takes the new index, and the list and the tab strip are reordered to match.
        /// </summary>
        public void MoveVersion(int currVersionIndex, int newVersionIndex)
        {
            //fix the version indexes

            //if we are moving the version down then newVersionIndex > currVersionIndex
            if (newVersionIndex > currVersionIndex)
            {
                for (int i = currVersionIndex + 1; i <= newVersionIndex; i++)
                    Revisions[i].RevisionIndex--;
            }
            else
            {
                for (int i = currVersionIndex - 1; i >= newVersionIndex; i--)
                    Revisions[i].RevisionIndex++;
            }

            // reorder revisions:
            Revision rev = Revisions[currVersionIndex];

            Revisions.Remove(rev);

            Revisions.Insert(newVersionIndex, rev);

            rev.RevisionIndex = newVersionIndex;

            // reorder tab strip
            RevisionTabStrip.Move(currVersionIndex, newVersionIndex);
        }

        /// <summary>
        /// Cloned tree nodes share their tags. Each RegChange is replaced by its own copy, at every
        /// depth, so edits to the new version do not affect the old one.
        /// </summary>
        private static void CloneRegChangeTags(TreeNodeCollection tns, Revision rev)
        {
            foreach (TreeNode tn in tns)
            {
                if (tn.Tag != null)
                    if (tn.Tag.GetType() == typeof(RegChange))
                        tn.Tag = ((RegChange)tn.Tag).Clone();

                if (tn.Nodes.Count > 0)
                    CloneRegChangeTags(tn.Nodes, rev);
            }
        }

        #region Storage Locations

        private string projectDir; // the "local" project dir

        /// <summary>
        /// Gets the location for local files.
        /// </summary>
        public string ProjectDir
        {
            get
            {
                // The folder is worked out once and cached. Changing Filename afterwards does not
                // change it.
                return projectDir ?? (projectDir = Path.GetDirectoryName(Filename));
            }
        }

        /// <summary>
        /// If path is not absolute, return the project location path + the path.
        /// </summary>
        /// <param name="path">The path to format.</param>
        /// <returns>The absolute path.</returns>
        public string GetAbsolutePath(string path)
        {
            if (Path.IsPathRooted(path))
                return path;

            if (projectDir == null)
                projectDir = Path.GetDirectoryName(Filename);

            return Path.Combine(projectDir, path);
        }
        #endregion
        #region File Creation

        public enum CommandName
        {
            NULL = -1,
            collapse = 0,
            tolower = 1,
            toupper = 2,
        }

        public enum UpdateErrorControls
        {
            lstDownloadSites = 0,
            txtDownloadSite = 1,
            btnBuildUpdate = 2,
            btnNewFTPUploadSite = 3
        }

        public bool BuildUpdate(int revisionFromIndex, int revisionToIndex,
                                UpdateBuilder updateBuilder, bool createCatchAll)
        {
            //Create ServerFile object
            ServerFile serverFileObj = new ServerFile();

            // reset the lists:
            ErrorItems.Clear();
            WarningItems.Clear();

            #region memory stuffs
            // work out how many updates (of 2 files or less) we must create
            // build from revision from index requested by user -> revision we're building to
            int num_updates = (revisionToIndex - revisionFromIndex) + (createCatchAll || revisionToIndex == revisionFromIndex ? 1 : 0);

            // revision x to revision x+2 - or -
            // version x, x+1 to version x+2

            // if we are creating a catch all file, or creating only one file
            SortedList[] deleteForCatchAll = null;

            if (createCatchAll)
            {
                deleteForCatchAll =
                    new[]
                        {
                            new SortedList(StringComparer.OrdinalIgnoreCase),
                            new SortedList(StringComparer.OrdinalIgnoreCase)
                        };
            }

            // Create Update files (incorproate structure, and their own deleted things)
            UpdateDetails[] updateFiles = new UpdateDetails[num_updates];

            //The filenames of the updates - defaults to "$collapse(%product%.%versionfrom%.to.%versionto%)"
            string[] updateFilenames = new string[num_updates];

            //will hold versioning information for server file
            serverFileObj.VersionChoices.Capacity = num_updates;
            #endregion
            #region Update File Structure
            // outer cycle - number of updates (e.g. if revisionFromIndex = 0 and revisionToIndex = 1, num_updates = 1)
            //  0 -> 1
            // if revisionFromInedx = 3 and revisionToIndex = 5, num_updates = 2  (unless createCatchAll is false)
            //  3 -> 4 -- and -- 4 -> 5
            num_updates += revisionFromIndex;

            // verify files exist on disk
            checkToFiles = true; // only check files exist for the upgrade from version first time around

            revisionToBuilding = revisionToIndex;

            // if the "delete wyUpdate." warning hasn't been disabled
            if (!HideWyUpdateIncludedWarning)
            {
                // verify the project doesn't add wyUpdate.exe
                foreach (TreeNode tn in Revisions[revisionToIndex].FilesFolders[0].Nodes)
                {
                    FileFolderInfo ffinf = (FileFolderInfo)tn.Tag;

                    if (ffinf.Type == FileFolderType.File && ffinf.Name.Equals("wyUpdate.exe", StringComparison.OrdinalIgnoreCase))
                    {
                        WarningItems.Add(new ErrorItem(
                            @"Delete ""wyUpdate.exe"" from this project. wyUpdate self-updates; don't add it to your obteNix project.", 1, 1, null, tn, revisionToBuilding)
                                     {
                                         IsWarning = true
                                     });

                        break;
                    }
                }
            }

            //the actions are the same for all updates, so build the lists once
            List<TreeNode> currentUpdateActions = Revisions[revisionToIndex].UpdateActions;

            //stop the services in this list
            List<string> serviceToStop = new List<string>(currentUpdateActions.Count);

            //start services in this list
            List<StartService> serviceToStart = new List<StartService>(currentUpdateActions.Count);

            //are there services
            bool servicesExist = false;

            //put the messages in
            foreach (TreeNode tn in currentUpdateActions)
            {
                // Every action that is not StopService is treated as a start-service action.
                if (((UpdateAction)tn.Tag).UpdateActionType == UpdateActionType.StopService)
                    serviceToStop.Add(((UpdateAction)tn.Tag).ServiceName);
                else
                {
                    StartService ss = new StartService(((UpdateAction)tn.Tag).ServiceName);

                    if (!string.IsNullOrEmpty(((UpdateAction)tn.Tag).StartServiceArgs))
                    {
                        //parse the text
                        string text = ParseText(((UpdateAction)tn.Tag).StartServiceArgs, Revisions[revisionToIndex], null);

                        //make it into a string array
                        ss.Arguments = UpdateAction.ArgumentsToStringArray(text);
                    }
                    
                    serviceToStart.Add(ss);
                }

                // This is set for stop and start actions alike. Any action at all flags the update
                // as needing service rights.
                servicesExist = true;
            }

            //registry stuffs - just gogo all the way anyway - no version numbers
            List<RegChange> allRegMods = new List<RegChange>();
            foreach (TreeNode regtn in Revisions[revisionToIndex].RegistryChanges)
                SaveRegistryChanges(allRegMods, regtn.Nodes, Revisions[revisionToIndex]);

            bool nonCurrentUserReg = false;
            foreach (RegChange regmod in allRegMods)
            {
                if (regmod.RegBasekey != RegBasekeys.HKEY_CURRENT_USER)
                {
                    nonCurrentUserReg = true;
                    break;
                }
            }

            // remove leading whitespace, invalid filename characters, and trailing whitespace or periods
            string forbiddenRegex = string.Format(@"^[\s]+|[{0}]+|[\s.]+$", Regex.Escape(new string(Path.GetInvalidFileNameChars())));

            for (int j = revisionFromIndex; j < num_updates; j++)
            {
                revisionFromBuilding = j;

                //current revision we are processing files for
                Revision currentRevision = Revisions[j];

                serverFileObj.VersionChoices.Add(new VersionChoice());
                serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].Version = currentRevision.Version;

                // if we are not on the last iteration or we are on the last, but it's a catch all update then put the next revision's changes
                if ((j < revisionToIndex && !createCatchAll) || j < revisionToIndex - 1)
                    serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].Changes
                        = Revisions[j + 1].Changes;
                else if (j == revisionToIndex)
                {
                    if (revisionToIndex == revisionFromIndex || createCatchAll)
                        serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].Changes
                            = Revisions[j].Changes;
                }

                parseAsUpdateFilename = true;
                ListToPrettyStrings(SiteMirrors, serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].FileSites, Revisions[revisionToIndex], currentRevision);

                updateFiles[j - revisionFromIndex] = new UpdateDetails();
                // On the j == revisionToIndex pass there are no old hashes. Every file in the
                // target is then treated as new, which is what makes the last update a full
                // catch-all.
                var updateHashes = j == revisionToIndex ? null : RevisionToHashArray(currentRevision);
                
                // The client.wyc entry is dropped from the old file map so it never ends up in the
                // leftover set and is never deleted by an update.
                if (updateHashes != null && updateHashes[0] != null && ((object[])updateHashes[0])[1] != null)
                {
                    ((Hashtable)((object[])updateHashes[0])[1]).Remove("client.wyc"); // never delete client.wyc

                    // verify the project doesn't add wyUpdate.exe
                    if (!HideWyUpdateIncludedWarning)
                    {
                        var wyUpdateExe = (TreeNode)((Hashtable)((object[])updateHashes[0])[1])["wyUpdate.exe"];
                        FileFolderInfo wyUpdateffinf = wyUpdateExe == null ? null : (FileFolderInfo)wyUpdateExe.Tag;

                        if (wyUpdateffinf != null)
                        {
                            WarningItems.Add(new ErrorItem(
                                @"Delete ""wyUpdate.exe"" from this project. wyUpdate self-updates; don't add it to your obteNix project.",
                                1, 1, null, wyUpdateExe, revisionFromBuilding)
                                                 {
                                                     IsWarning = true
                                                 });
                        }
                    }
                }

                // compare old version's files vs. new version's files
                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[0] as object[],
                              Revisions[revisionToIndex].FilesFolders[0], @"base\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[1] as object[],
                              Revisions[revisionToIndex].FilesFolders[1], @"comdesktop\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[2] as object[],
                              Revisions[revisionToIndex].FilesFolders[2], @"curdesk\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);


                DiffRevisions(currentRevision,
                              Revisions[revisionToIndex],
                              updateHashes == null ? null : updateHashes[3] as object[],
                              Revisions[revisionToIndex].FilesFolders[3],
                              @"comstartmenu\",
                              updateFiles[j - revisionFromIndex], false,
                              deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[4] as object[],
                              Revisions[revisionToIndex].FilesFolders[4], @"curstart\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[5] as object[],
                              Revisions[revisionToIndex].FilesFolders[5], @"comappdata\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[6] as object[],
                              Revisions[revisionToIndex].FilesFolders[6], @"appdata\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[7] as object[],
                              Revisions[revisionToIndex].FilesFolders[7], @"lappdata\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[8] as object[],
                              Revisions[revisionToIndex].FilesFolders[8], @"cp86\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[9] as object[],
                              Revisions[revisionToIndex].FilesFolders[9], @"cp64\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[10] as object[],
                              Revisions[revisionToIndex].FilesFolders[10], @"system\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[11] as object[],
                              Revisions[revisionToIndex].FilesFolders[11], @"64system\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                DiffRevisions(currentRevision, Revisions[revisionToIndex], updateHashes == null ? null : updateHashes[12] as object[],
                              Revisions[revisionToIndex].FilesFolders[12], @"root\", updateFiles[j - revisionFromIndex], false, deleteForCatchAll);

                // The temp folder is diffed with no old files and no catch-all list. Nothing in it
                // is ever deleted, and it is the only place where execute-before is allowed.
                DiffRevisions(currentRevision, Revisions[revisionToIndex], null, Revisions[revisionToIndex].FilesFolders[13],
                              @"temp\", updateFiles[j - revisionFromIndex], true, null);

                // The same list instance is shared by every update file built in this call.
                updateFiles[j - revisionFromIndex].RegistryModifications = allRegMods;

                if (servicesExist)
                {
                    updateFiles[j - revisionFromIndex].ServicesToStop = serviceToStop;
                    updateFiles[j - revisionFromIndex].ServicesToStart = serviceToStart;
                    serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].InstallingTo |=
                        InstallingTo.ServiceOrCOMReg;
                }

                // these are the admin concerns
                if (nonCurrentUserReg)
                    serverFileObj.VersionChoices[serverFileObj.VersionChoices.Count - 1].InstallingTo |= InstallingTo.NonCurrentUserReg;

                //Get file name
                string fileName = Regex.Replace(ParseText(UpdateFilename, "upd_filename", Revisions[revisionToIndex], currentRevision), forbiddenRegex, "");

                // The output folder is parsed with the target and source versions, so it may
                // contain %versionfrom% and give one folder per update.
                updateFilenames[j - revisionFromIndex] = Path.Combine(ParseText(GetAbsolutePath(UpdatesOutputDir), Revisions[revisionToIndex], currentRevision), fileName);

                //catch all delete
                if (j == num_updates - 1 && deleteForCatchAll != null)
                {
                    foreach (DictionaryEntry path in deleteForCatchAll[0])
                        updateFiles[j - revisionFromIndex].FoldersToDelete.Add((string)path.Key);

                    foreach (DictionaryEntry updFile in deleteForCatchAll[1])
                        updateFiles[j - revisionFromIndex].UpdateFiles.Add((UpdateFile)updFile.Value);
                }

                // The target version's files are the same on every pass, so their existence on
                // disk is checked only on the first pass. This avoids duplicate errors.
                checkToFiles = false;
                #endregion
            }

            // Errors collected by DiffRevisions and SaveRegistryChanges stop the build before
            // anything is handed to the builder.
            if (ErrorItems.Count > 0)
                return false;

            serverFileObj.MinClientVersion = MinClientVersion;
            serverFileObj.NewVersion = Revisions[revisionToIndex].Version;

            serverFileObj.NoUpdateToLatestLinkText = NoUpdateToLatestLinkText;
            serverFileObj.NoUpdateToLatestLinkURL = NoUpdateToLatestLinkURL;

            updateBuilder.UpdatesDetails = updateFiles;
            updateBuilder.ServerUpdateInfo = serverFileObj;

            updateBuilder.ZipCompressionLevel = ZipCompressionLevel;
            updateBuilder.DeltaCompressionLevel = DeltaCompressionLevel;
            updateBuilder.DeltaCompressionEnabled = DeltaCompressionEnabled;

            if (EncryptUpdatesWithPass && string.IsNullOrEmpty(EncryptPassword))
                WarningItems.Add(new ErrorItem("You have the \"Encrypt using password\" setting enabled, but you haven't provided a password. The updates won't be encrypted. You can fix this in File -> Properties -> Updates & server files.", -1, -1, null) { IsWarning = true });

            if (EncryptUpdatesWithPass && !string.IsNullOrEmpty(EncryptPassword))
            {
                // encrypt the update files
                updateBuilder.Password = EncryptPassword;
            }

            updateBuilder.OptimizeNETAssemblies = OptimizeNETAssemblies;
            updateBuilder.CompressServerFile = CompressServerFiles;
            // A build to the same version counts as a catch-all even when createCatchAll is false.
            updateBuilder.CreateCatchAllUpdate = createCatchAll || revisionToIndex == revisionFromIndex;

            updateBuilder.UpdatesFilenames = updateFilenames;

            //server filename
            //Get file name
            string serverFilenameStr = Regex.Replace(ParseText(ServerFilename, "srv_filename", Revisions[revisionToIndex], null), forbiddenRegex, "");

            updateBuilder.ServerFilename = Path.Combine(ParseText(GetAbsolutePath(UpdatesOutputDir), Revisions[revisionToIndex], null), serverFilenameStr);

            //see if we have enough information to sign updates

            if (SignUpdates)
            {
                try
                {
                    updateBuilder.SetPrivateRSASignKey(PublicPrivateSignKey);
                }
                catch (Exception ex)
                {
                    ErrorItems.Add(new ErrorItem("The sign key for the updates is invalid. You can fix this in File -> Properties -> Signing. Full error: " + ex.Message, (int)UpdateErrorControls.btnBuildUpdate, 1, null));
                    return false;
                }
            }

            // set new file locations
            var localfiles = new List<string>(updateFilenames);
            localfiles.Add(updateBuilder.ServerFilename);

            UpdateLocalFilenames = localfiles;
            UpdateLocalFilenamesVersion = Revisions[revisionToIndex].Version;

            if (updateBuilder.Async)
            {
                var t = new Thread(updateBuilder.RunCreateUpdateFiles) { IsBackground = true };
                t.Start();
            }
            else
                updateBuilder.RunCreateUpdateFiles();

            return true;
        }

        /// <summary>
        /// A depth first traversal of the project all files and creates a hash array with the files and correct heirarchical dirs
        /// </summary>
        private static object[] RevisionToHashArray(Revision revision)
        {
            // Only the first 13 folders are hashed. The temp folder (index 13) has no old-version
            // map.
            object[] ret = new object[13];
            for (int i = 0; i < 13; i++)
                ret[i] = NodeToDirFilePair(revision.FilesFolders[i]);

            return ret;
        }

        private static object[] NodeToDirFilePair(TreeNode parentNode)
        {
            // An empty folder gives null rather than an empty pair. Every reader of oldRevDir
            // checks for null before indexing.
            if (parentNode.Nodes.Count == 0)
                return null;

            // key is the relative path
            // value is the ffinf

            object[] dirAndFiles = new object[2];

            Hashtable dirs = null;
            Hashtable files = null;

            foreach (TreeNode tn in parentNode.Nodes)
            {
                if (((FileFolderInfo)tn.Tag).Type == FileFolderType.File)
                {
                    if (files == null)
                    {
                        files = new Hashtable(StringComparer.OrdinalIgnoreCase);
                        dirAndFiles[1] = files;
                    }

                    // Keys are compared ignoring case, and Hashtable.Add throws if two nodes
                    // differ only in case.
                    files.Add(((FileFolderInfo)tn.Tag).Name, tn);
                }
                else
                {
                    if (dirs == null)
                    {
                        dirs = new Hashtable(StringComparer.OrdinalIgnoreCase);
                        dirAndFiles[0] = dirs;
                    }
                    dirs.Add(((FileFolderInfo)tn.Tag).Name, NodeToDirFilePair(tn));
                }
            }
            return dirAndFiles;
        }

        /// <summary>
        /// A big function we immediately run when we try to create the updates
        /// revision* - are used for error information. This is a depth first search
        /// </summary>
        private void DiffRevisions(Revision oldRev, Revision newRev, object[] oldRevDir, TreeNode newRevDir,
                                   string baseString, UpdateDetails updDetails, bool allowExBefore,
                                   SortedList[] deleteForCatchAll)
        {
            foreach (TreeNode tn in newRevDir.Nodes)
            {
                FileFolderInfo ffinf = (FileFolderInfo)tn.Tag;

                if (ffinf.Type == FileFolderType.File)
                {
                    // does the file (with the same caps) exist in the prev version?
                    TreeNode oldffinfFile = (oldRevDir != null && oldRevDir[1] != null) ? (TreeNode)((Hashtable)oldRevDir[1])[ffinf.Name] : null;
                    FileFolderInfo oldffinf = oldffinfFile != null ? (FileFolderInfo)oldffinfFile.Tag : null;

                    // check for shortcut
                    if (ffinf.ShortcutInfo != null)
                    {
                        // Shortcuts skip the disk checks and are never added as update files. They
                        // are only recorded as shortcut infos.
                        ffinf.ShortcutInfo.RelativeOuputPath = baseString + ffinf.Name;
                        updDetails.ShortcutInfos.Add(ffinf.ShortcutInfo);

                        if (OnlyAddShortcutsWhenPrevExisted && oldffinf != null && oldffinf.ShortcutInfo != null)
                        {
                            // The first four characters of the base string pick the shortcut list:
                            // "comd" is the common desktop, "coms" the common start menu, "curd"
                            // the current-user desktop and "curs" the current-user start menu.
                            // Every base string passed in has at least five characters, so
                            // Substring cannot throw. Any other folder adds to no list.
                            switch (baseString.Substring(0, 4)) // length of "comd" - common desktop
                            {
                                case "comd":
                                    updDetails.PreviousCommonDesktopShortcuts.Add(baseString + oldffinf.Name);
                                    break;
                                case "coms":
                                    updDetails.PreviousCommonSMenuShortcuts.Add(baseString + oldffinf.Name);
                                    break;
                                case "curd":
                                    updDetails.PreviousCUserDesktopShortcuts.Add(baseString + oldffinf.Name);
                                    break;
                                case "curs":
                                    updDetails.PreviousCUserSMenuShortcuts.Add(baseString + oldffinf.Name);
                                    break;
                            }
                        }

                        // remove from the list
                        if (oldffinf != null)
                            ((Hashtable)oldRevDir[1]).Remove(ffinf.Name);

                        continue;
                    }

                    if (checkToFiles)
                    {
                        if (!File.Exists(GetAbsolutePath(ffinf.CompletePath)))
                        {
                            ErrorItems.Add(new ErrorItem(
                                "The file '" + tn.Text +
                                "' cannot be found on disk. (version " + newRev.Version + ", \"" +
                                GetAbsolutePath(ffinf.CompletePath) + "\")", 1, 1, null, tn, revisionToBuilding));
                        }
                    }

                    if (oldffinf != null)
                    {
                        if (!File.Exists(GetAbsolutePath(oldffinf.CompletePath)))
                        {
                            ErrorItems.Add(new ErrorItem(
                                "The file '" + oldffinf.Name +
                                "' cannot be found on disk. (version " + oldRev.Version + ", \"" +
                                GetAbsolutePath(oldffinf.CompletePath) + "\")", 1, 1, null, oldffinfFile, revisionFromBuilding));
                        }

                        // With identical paths, both versions read the same bytes from disk, so
                        // the file cannot change.
                        if (ffinf.CompletePath.Equals(oldffinf.CompletePath, StringComparison.OrdinalIgnoreCase))
                        {
                            WarningItems.Add(new ErrorItem(
                                @"""" + ffinf.Name +
                                @""" won't be updated because the old file location is equal to the new file location on the disk. You must store your versions in separate folders on your harddrive. obteNix only references the files from the disk.",
                                1, 1, null, oldffinfFile, revisionFromBuilding) { IsWarning = true });
                        }
                    }

                    UpdateFile deltaF = new UpdateFile
                                            {
                                                Filename = GetAbsolutePath(ffinf.CompletePath).Trim(),
                                                RelativePath = baseString + ffinf.Name,
                                                Execute = ffinf.ExecuteFile,
                                                RegisterCOMDll = (ffinf.RegisterCOM ? COMRegistration.RegisterDll : COMRegistration.NoCOM) |
                                                                (oldffinf != null && oldffinf.RegisterCOM ? COMRegistration.UnRegisterFirst : COMRegistration.NoCOM),
                                                ExBeforeUpdate = ffinf.ExecuteBefore && allowExBefore,
                                                WaitForExecution = ffinf.WaitForExecution,
                                                RollbackOnNonZeroRet = ffinf.RollbackOnNonZeroRet,
                                                RetExceptions = ffinf.ReturnCodeExceptions == null ? null : UpdateFile.StringToIntList(ffinf.ReturnCodeExceptions),
                                                ProcessWindowStyle = ffinf.StartStyle,
                                                ElevationType = ffinf.ElevationType,
                                            };

                    //check if old file is the same then do the delta compressed files
                    if (oldffinf != null && File.Exists(GetAbsolutePath(oldffinf.CompletePath)) && new FileInfo(GetAbsolutePath(oldffinf.CompletePath)).Length > 0)
                        deltaF.DeltaPatchRelativePath = GetAbsolutePath(oldffinf.CompletePath).Trim();

                    if (!string.IsNullOrEmpty(ffinf.CommandLineSwitch))
                    {
                        deltaF.CommandLineArgs = ParseVariableText(ffinf.CommandLineSwitch, new List<string>
                                                                                                {
                                                                                                    "srv_filename",
                                                                                                    "upd_filename",
                                                                                                    "file",
                                                                                                    "product",
                                                                                                    "company"
                                                                                                }, newRev, oldRev);
                    }

                    updDetails.UpdateFiles.Add(deltaF);

                    // remove from the list
                    if (oldffinf != null)
                        ((Hashtable)oldRevDir[1]).Remove(ffinf.Name);
                }
                else
                {
                    //go into the child dir
                    object[] oldSubdirs = oldRevDir != null && oldRevDir[0] != null
                                              ? (object[])((Hashtable)oldRevDir[0])[ffinf.Name]
                                              : null;

                    DiffRevisions(oldRev, newRev, oldSubdirs, tn, baseString + tn.Text + "\\", updDetails, allowExBefore,
                                  deleteForCatchAll);

                    // the dir existed in the last version and we have to delete the empty version
                    // also if we don't have anything left in the directory
                    if (oldSubdirs != null ||
                        (oldRevDir != null && oldRevDir[0] != null && ((Hashtable)oldRevDir[0]).ContainsKey(ffinf.Name)))
                        ((Hashtable)oldRevDir[0]).Remove(ffinf.Name);
                }
            }

            // What remains in the old maps now exists only in the old version. Those entries
            // become folder deletes and file deletes.
            if (oldRevDir != null)
                DeleteOldFilesFolders(oldRevDir, baseString, updDetails, deleteForCatchAll);
        }

        /// <summary>
        /// Adds files and folders that are left over to a list of files/dirs to be deleted
        /// </summary>
        /// <param name="deleteForCatchAll">null unless we are creating a catch all update</param>
        private void DeleteOldFilesFolders(object[] oldRevDir, string baseString, UpdateDetails updDetails, SortedList[] deleteForCatchAll)
        {
            // files in the dir - to delete and create updates with
            if (oldRevDir[0] != null)
            {
                foreach (DictionaryEntry de in (Hashtable)oldRevDir[0])
                {
                    updDetails.FoldersToDelete.Add(baseString + de.Key);

                    // we are making a catch all update, and we won't need these files that are to be deleted
                    if (deleteForCatchAll != null)
                        deleteForCatchAll[0][(baseString + de.Key)] = true;

                    // recurse
                    if (de.Value != null)
                        DeleteOldFilesFolders((object[])de.Value, baseString + de.Key + @"\", updDetails, deleteForCatchAll);
                }
            }

            // files - to delete and create updates with
            if (oldRevDir[1] != null)
            {
                foreach (DictionaryEntry de in (Hashtable)oldRevDir[1])
                {
                    FileFolderInfo oldffinf = (FileFolderInfo)((TreeNode)de.Value).Tag;

                    UpdateFile del = new UpdateFile
                                         {
                                             RelativePath = baseString + de.Key,
                                             DeleteFile = true,
                                             RegisterCOMDll =
                                                 oldffinf.RegisterCOM ? COMRegistration.UnRegisterDll : COMRegistration.NoCOM
                                         };

                    updDetails.UpdateFiles.Add(del);

                    // for if we are making a catch all update
                    if (deleteForCatchAll != null)
                        deleteForCatchAll[1][(baseString + de.Key)] = del;

                    if (OnlyAddShortcutsWhenPrevExisted && oldffinf.ShortcutInfo != null)
                    {
                        switch (baseString.Substring(0, 4)) // @"comd.*" (is common desktop)
                        {
                            case "comd":
                                updDetails.PreviousCommonDesktopShortcuts.Add(baseString + de.Key);
                                break;
                            case "coms":
                                updDetails.PreviousCommonSMenuShortcuts.Add(baseString + de.Key);
                                break;
                            case "curd":
                                updDetails.PreviousCUserDesktopShortcuts.Add(baseString + de.Key);
                                break;
                            case "curs":
                                updDetails.PreviousCUserSMenuShortcuts.Add(baseString + de.Key);
                                break;
                        }
                    }
                }
            }
        }

        public string BuildClient(ClientTheme theme, int revisionIndex)
        {
            // reset the WarningItems list
            WarningItems.Clear();

            //Client File stuffs
            var clientFileObj = new ClientFile
                                    {
                                        CompanyName = CompanyName,
                                        ProductName = ProductName,
                                        InstalledVersion = Revisions[revisionIndex].Version,
                                        HeaderImageAlign = theme.Align,
                                        HeaderTextColorName = theme.TextColor,
                                        HeaderTextIndent = theme.TextIndent,
                                        HideHeaderDivider = theme.HideHeaderDivider,
                                        GUID = GUID
                                    };

            //the files associated with the client file..
            List<UpdateFile> clientAssocFiles = new List<UpdateFile>
                                                    {
                                                        new UpdateFile(theme.TopFilename, "t"),
                                                        new UpdateFile(theme.SideFilename, "s")
                                                    };

            clientFileObj.TopImageFilename = clientAssocFiles[0].RelativePath;
            clientFileObj.SideImageFilename = clientAssocFiles[1].RelativePath;

            //add language files
            foreach (LanguageInfo li in Languages)
            {
                // A language without a file is still listed, with no file name.
                if (li.FileLocation != null) //if the field isn't empty..
                    clientAssocFiles.Add(new UpdateFile(li.FileLocation, li.Culture));

                clientFileObj.Languages.Add(
                    li.Culture,
                    new LanguageCulture(li.Culture)
                    {
                        Filename = li.FileLocation != null ? clientAssocFiles[clientAssocFiles.Count - 1].RelativePath : null
                    });
            }

            //site mirrors
            foreach (TreeNode tn in SiteMirrors)
            {
                //These site mirrors are for only the server file..
                if ((((MirrorType)tn.Tag) == MirrorType.Both || ((MirrorType)tn.Tag) == MirrorType.Server) &&
                    tn.Text.IndexOf("%file%", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    WarningItems.Add(new ErrorItem(
                                         "The download site should contain %file%. For example, http://www.site.example/updates/%file%. obteNix automatically replaces '%file%' with the correct filenames.",
                                         2, 0, UpdateErrorControls.lstDownloadSites, tn, -1) { IsWarning = true });
                }
            }

            parseAsUpdateFilename = false;
            ListToPrettyStrings(SiteMirrors, clientFileObj.ServerFileSites, Revisions[revisionIndex], null);

            // With no client server sites set, the pair matching the chosen build (.NET 4 or not)
            // is used.
            if (ClientServerSites.Count == 0)
            {
                if (wyUpdateNET4Version)
                {
                    clientFileObj.ClientServerSites.Add(DefaultGoogleCS4Site);
                    clientFileObj.ClientServerSites.Add(DefaultWyDayCS4Site);
                }
                else
                {
                    clientFileObj.ClientServerSites.Add(DefaultGoogleCSSite);
                    clientFileObj.ClientServerSites.Add(DefaultWyDayCSSite);
                }
            }
            else
                clientFileObj.ClientServerSites = ClientServerSites;

            clientFileObj.CloseOnSuccess = CloseWyUpdateOnSuccess;
            clientFileObj.CustomWyUpdateTitle = CustomWyUpdateTitle;

            if (SignUpdates)
            {
                try
                {
                    using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider())
                    {
                        rsaProvider.FromXmlString(PublicPrivateSignKey);

                        clientFileObj.PublicSignKey = rsaProvider.ToXmlString(false);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("The sign key for the updates is invalid. You can fix this in File -> Properties -> Signing. Full error: " + ex.Message);
                }
            }

            // make sure include password is enabled
            if (PasswordInClient && EncryptUpdatesWithPass && string.IsNullOrEmpty(EncryptPassword))
                WarningItems.Add(new ErrorItem("You have the \"Encrypt using password\" setting enabled, but you haven't provided a password. No password will be included in the client.wyc file. You can fix this in File -> Properties -> Updates & server files.", -1, -1, null) { IsWarning = true });

            if (PasswordInClient && EncryptUpdatesWithPass && !string.IsNullOrEmpty(EncryptPassword))
                clientFileObj.UpdatePassword = EncryptPassword;

            //where is the output directory where client.wyc goes?
            string outputDir = ParseText(GetAbsolutePath(ClientOutputDir), Revisions[revisionIndex], null);

            if (!Directory.Exists(outputDir))
                Directory.CreateDirectory(outputDir);

            clientFileObj.SaveClientFile(clientAssocFiles, Path.Combine(outputDir, "client.wyc"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wyUpdateNET4Version ? "wyUpdate.net4" : "InstantUpdate.exe"),
                Path.Combine(outputDir, "wyUpdate.exe"), true);

            return outputDir;
        }
        #endregion

        #region Registry Save Tools
        private void SaveRegistryChanges(List<RegChange> regChanges, TreeNodeCollection nodes, Revision revisionTo)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Tag != null)
                {
                    if (tn.Tag.GetType() == typeof(RegChange))
                    {
                        RegChange rc = ParseRegChange((RegChange)tn.Tag, revisionTo);

                        //parse the path if it's a binary file once more
                        if (rc.RegValueKind == RegistryValueKind.Binary)
                        {
                            rc.ValueData = GetAbsolutePath((string) rc.ValueData);

                            if (!File.Exists((string) rc.ValueData))
                            {
                                ErrorItems.Add(new ErrorItem(
                                    "The binary registry file '" + Path.GetFileName((string)rc.ValueData) + "' cannot be found on disk.",
                                    1, 2, null, tn, revisionToBuilding));
                            }
                        }

                        regChanges.Add(rc);
                    }
                }

                if (tn.Nodes.Count != 0)
                    SaveRegistryChanges(regChanges, tn.Nodes, revisionTo);
            }
        }

        private RegChange ParseRegChange(RegChange reg, Revision revisionTo)
        {
            return new RegChange(reg.RegOperation, reg.RegBasekey, ParseText(reg.SubKey, revisionTo, null),
                        reg.Is32BitKey,
                        ParseText(reg.ValueName, revisionTo, null),
                        (reg.RegValueKind == RegistryValueKind.String || reg.RegValueKind == RegistryValueKind.MultiString) ? ParseText((string)reg.ValueData, revisionTo, null) : reg.ValueData,
                        reg.RegValueKind);
        }
        #endregion

        #region Parse Text

        // the logic contained in this function is that all sites passed are currently of the MirrorType of Server/Both, etc
        private void ListToPrettyStrings(List<TreeNode> tns, List<string> sites, Revision revTo, Revision revFrom)
        {
            // A site is kept if it is Both, or if it matches the kind of file being parsed: Update
            // for update files, Server for the server file.
            sites.Capacity = tns.Count;

            for (int i = 0; i < tns.Count; i++)
            {
                //for server files..
                //and update type are combined
                if ((MirrorType)tns[i].Tag == MirrorType.Both ||
                    (parseAsUpdateFilename && (MirrorType)tns[i].Tag == MirrorType.Update) ||
                    (!parseAsUpdateFilename && (MirrorType)tns[i].Tag == MirrorType.Server))
                    sites.Add(ParseText(tns[i].Text, revTo, revFrom));
            }
        }

        //used only for storing the wyUpdate information...
        public List<ErrorItem> wyUpdateErrors(out int themeIndex, Settings settings, TextBox txtProductName,
            TextBox txtServerFileSite, ListView listLanguages, int revisionIndex)
        {
            //some error checking
            List<ErrorItem> errItems = new List<ErrorItem>();

            if (ProductName == null || ProductName.Trim() == string.Empty)
                errItems.Add(new ErrorItem("You must enter a product name before you can build wyUpdate.", 0, 0,
                                           txtProductName));

            bool serverMirror = false;
            foreach (TreeNode tn in SiteMirrors)
            {
                if ((MirrorType)tn.Tag == MirrorType.Both || (MirrorType)tn.Tag == MirrorType.Server)
                {
                    serverMirror = true;
                    break;
                }
            }

            if (!serverMirror)
                errItems.Add(new ErrorItem("You need to add at least one server site before you can build wyUpdate.", 2,
                                           0, txtServerFileSite));

            //get the theme
            themeIndex = settings.FindTheme(ClientTheme);

            // Both theme images must be named and exist on disk.
            bool validTop = settings[themeIndex].TopFilename != null && settings[themeIndex].TopFilename != string.Empty &&
                            File.Exists(settings[themeIndex].TopFilename);
            bool validSide = settings[themeIndex].SideFilename != null &&
                             settings[themeIndex].SideFilename != string.Empty &&
                             File.Exists(settings[themeIndex].SideFilename);

            if (!validTop || !validSide)
                errItems.Add(new ErrorItem("The wyUpdate theme \"" + settings[themeIndex].Name +
                    "\" does not have valid image filenames. Choose another theme or edit the existing theme.", 0, 1, null));

            foreach (LanguageInfo li in Languages)
            {
                if (string.IsNullOrEmpty(li.Culture))
                    errItems.Add(new ErrorItem("The language \"" + li.EnglishName +
                                               "\" does not have a valid culture name. You must add a culture name (e.g. fr-FR) before you can include it with wyUpdate.",
                                               0, 2, listLanguages));
            }

            bool projectIsSaved = !string.IsNullOrEmpty(Filename);

            //check output dir requirements..
            string outputDir = projectIsSaved ? ParseText(GetAbsolutePath(ClientOutputDir), Revisions[revisionIndex], null) : null;

            // The output folder is created during the check. Only a failure to create it is
            // reported.
            if (projectIsSaved && !Directory.Exists(outputDir))
            {
                try
                {
                    Directory.CreateDirectory(outputDir);
                }
                catch (Exception ex)
                {
                    errItems.Add(new ErrorItem(
                        "wyUpdate output folder \"" + outputDir +
                        "\" does not exist and could not be created. You must select a suitable output folder before you can build wyUpdate.\r\n\r\nFull Error:\r\n" + ex.Message, -1, -1, null));
                }
            }

            if (errItems.Count > 0)
                return errItems;

            return null;
        }

        public List<ErrorItem> UpdateErrors(int revisionFromIndex, int revisionToIndex)
        {
            //some error checking
            List<ErrorItem> errItems = new List<ErrorItem>();

            bool updateMirrors = false;
            foreach (TreeNode tn in SiteMirrors)
            {
                if ((MirrorType)tn.Tag == MirrorType.Both ||
                    (MirrorType)tn.Tag == MirrorType.Update)
                {
                    updateMirrors = true;
                    break;
                }
            }

            if (!updateMirrors)
                errItems.Add(new ErrorItem("You need to add at least one update site before you can build the updates.", 2, 0, UpdateErrorControls.txtDownloadSite));
            
            //if we are creating multiple updates
            if (Revisions.Count > 1 &&
                UpdateFilename.IndexOf(@"%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1 &&
                UpdatesOutputDir.IndexOf(@"%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1)
            {
                errItems.Add(new ErrorItem("The update filename needs to contain %versionfrom% because there will be multiple update files generated. You can add %versionfrom% to the filename by going to File > Properties > Update & Server files", -1, -1, null));
            }

            foreach (TreeNode tn in SiteMirrors)
            {
                //These site mirrors are for only the update file..
                if (((MirrorType)tn.Tag == MirrorType.Both || ((MirrorType)tn.Tag) == MirrorType.Update) &&
                    tn.Text.IndexOf("%file%", StringComparison.OrdinalIgnoreCase) == -1 &&
                    tn.Text.IndexOf("%versionfrom%", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    errItems.Add(new ErrorItem(
                                     "The update site needs to contain %file% or %versionfrom% because there will be multiple update files generated.",
                                     2, 0, UpdateErrorControls.lstDownloadSites, tn, -1));
                }
            }

            if (errItems.Count > 0)
                return errItems;

            return null;
        }

        public bool UploadUpdates(Uploader uploader)
        {
            // reset the lists:
            ErrorItems.Clear();
            WarningItems.Clear();

            if (UpdateLocalFilenames.Count == 0)
                ErrorItems.Add(new ErrorItem("You must build your update before anything can be uploaded.", 2, 1, UpdateErrorControls.btnBuildUpdate));
            else
            {
                List<string> localFiles = new List<string>();

                // create a new list of the upload sites
                List<UploadSite> upSites = new List<UploadSite>(UploadSites.Count);

                foreach (TreeNode tn in UploadSites)
                    upSites.Add((UploadSite)tn.Tag);

                // Every entry except the last is an update file. The last one is handled
                // separately as the server file.
                for (int i = 0; i < UpdateLocalFilenames.Count - 1; i++)
                {
                    if (!File.Exists(UpdateLocalFilenames[i]))
                        ErrorItems.Add(new ErrorItem(
                            "The update file '" +
                            Path.GetFileName(UpdateLocalFilenames[i]) + "' doesn't exist. Rebuild your update.", 2, 1, UpdateErrorControls.btnBuildUpdate));
                    else
                        localFiles.Add(UpdateLocalFilenames[i]);
                }

                // the server file doesn't exist
                if (!File.Exists(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]))
                    ErrorItems.Add(new ErrorItem(
                        "The server file '" +
                        Path.GetFileName(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]) + "' doesn't exist. Rebuild your update.", 2, 1, UpdateErrorControls.btnBuildUpdate));
                else
                    localFiles.Add(UpdateLocalFilenames[UpdateLocalFilenames.Count - 1]);

                //tell the uploader what to upload..
                uploader.SetUploadFiles(localFiles, upSites);
            }

            if (UploadSites.Count == 0)
                ErrorItems.Add(new ErrorItem("You need to add at least one FTP site before you can upload your update.", 2, 2, UpdateErrorControls.btnNewFTPUploadSite));

            if (ErrorItems.Count > 0)
                return false;

            if (uploader.Async)
            {
                Thread t = new Thread(uploader.RunUploadFiles) { IsBackground = true };
                t.Start();
            }
            else
                uploader.RunUploadFiles();
            return true;
        }

        //parse the text in an update filename...(for example: %product%.%versionfrom%-to-%versionto%)
        public string ParseText(string text)
        {
            return ParseText(text, null, Revisions[Revisions.Count - 1], null);
        }

        public string ParseText(string text, Revision revisionTo)
        {
            return ParseText(text, null, revisionTo, null);
        }

        public string ParseText(string text, Revision revisionTo, Revision revisionFrom)
        {
            return ParseText(text, null, revisionTo, revisionFrom);
        }

        public string ParseText(string text, string excludeVariable)
        {
            return ParseText(text, excludeVariable, CurrentRevision, null);
        }

        private string ParseText(string text, string excludeVariable, Revision revisionTo, Revision revisionFrom)
        {
            //if the filename is null return right away
            if (string.IsNullOrEmpty(text))
                return text;

            List<string> excludeVariables = new List<string>();

            if (excludeVariable != null)
                excludeVariables.Add(excludeVariable);

            text = ParseVariableText(text, excludeVariables, revisionTo, revisionFrom);

            return ParseCommandText(text);
        }

        private static string ParseCommandText(string text)
        {
            // Commands are resolved from the last $ backward. An inner command is therefore
            // replaced before the outer one reads its text. For example, "$collapse(My App.1.0)"
            // becomes "myapp.1.0".
            int startOfCommand = text.LastIndexOf('$');

            if (startOfCommand == -1)
                return text;

            //while startOfCommand isn't after the beginning of the string (because
            //  you can't have any commands before the cursor position)
            do
            {
                //does the command have an opening ( ?
                int endOfCommandName = text.IndexOf('(', startOfCommand);
                if (endOfCommandName != -1)
                {
                    //find the command
                    CommandName cn = GetCommandName(text.Substring(startOfCommand + 1, endOfCommandName - startOfCommand - 1));

                    //if it's an actual command
                    if (cn != CommandName.NULL)
                    {
                        //find the end of the command
                        int endOfCommand = IndexOfNonEnclosed(')', text, endOfCommandName);

                        if (endOfCommand != -1)
                        {
                            string commandResult = ExecuteTextCommand(cn,
                                                                      text.Substring(endOfCommandName + 1, endOfCommand - endOfCommandName - 1));

                            //replace it
                            text = text.Remove(startOfCommand, endOfCommand - startOfCommand + 1);
                            text = text.Insert(startOfCommand, commandResult);
                        }
                    }
                }

                //next command
                startOfCommand = LastIndexOfReal('$', text, 0, startOfCommand - 1);
            } while (startOfCommand != -1);

            return text;
        }

        /// <summary>
        /// Find the next index of a char that isn't enclosed by ''
        /// </summary>
        private static int IndexOfNonEnclosed(char ch, string str, int startIndex)
        {
            for (int i = startIndex; i < str.Length; i++)
                if (str[i] == ch)
                    if (i > 0 && i < str.Length - 2) //if we're not at the begining of the end of the string
                    {
                        if (str[i - 1] != '\'' || str[i + 1] != '\'') //if the current char isn't enclosed
                            return i;
                    }
                    else
                        return i;

            return -1;
        }

        /// <summary>
        /// Find the last index of a char between startIndex and endIndex
        /// </summary>
        private static int LastIndexOfReal(char ch, string str, int startIndex, int endIndex)
        {
            for (int i = endIndex; i >= startIndex; i--)
            {
                if (str[i] == ch)
                    return i;
            }

            return -1;
        }

        private static CommandName GetCommandName(string command)
        {
            CommandName cn = CommandName.NULL;

            try
            {
                // Names are matched ignoring case. An unknown name maps to NULL and the text is
                // left unchanged.
                cn = (CommandName)Enum.Parse(typeof(CommandName), command, true);
            }
            catch { }

            return cn;
        }

        private static string ExecuteTextCommand(CommandName command, string contents)
        {
            switch (command)
            {
                case CommandName.collapse:
                    // collapse removes spaces and lowercases.
                    return contents.Replace(" ", "").ToLower();
                case CommandName.tolower:
                    return contents.ToLower();
                case CommandName.toupper:
                    return contents.ToUpper();
            }

            return null;
        }

        // variable parsing
        private string ParseVariableText(string text, List<string> excludeVariables, Revision revisionTo, Revision revisionFrom)
        {
            // first % sign in text
            int startOfVariable = text.IndexOf('%', 0);

            if (startOfVariable == -1)
                return text;

            StringBuilder sb = new StringBuilder(text.Substring(0, startOfVariable));

            while (startOfVariable != -1)
            {
                //second % sign
                int endOfVariable = text.IndexOf('%', startOfVariable + 1);

                if (endOfVariable == -1)
                {
                    // if no second % sign, append the rest of the text
                    sb.Append(text.Substring(startOfVariable, text.Length - startOfVariable));
                    return sb.ToString();
                }

                string pretty = VariableToPretty(text.Substring(startOfVariable + 1, endOfVariable - startOfVariable - 1), excludeVariables, revisionTo, revisionFrom);

                // if we do not have the replacement variable
                if (pretty == null)
                    sb.Append(text.Substring(startOfVariable, endOfVariable - startOfVariable));
                else
                {
                    // we do have a replacement variable
                    sb.Append(pretty);

                    //move forward to the second %
                    endOfVariable++;

                    // if no more text is left, break.
                    if (endOfVariable == text.Length)
                        return sb.ToString();
                }

                startOfVariable = endOfVariable;
            }

            return sb.ToString();
        }

        // now supports changing out based on "%srv_filename%", "%upd_filename%" and "%file%" (legacy)
        private string VariableToPretty(string variable, List<string> excludeVariables, Revision revisionTo, Revision revisionFrom)
        {
            // variables are case-insensitive
            variable = variable.ToLower();

            // don't parse it
            if (excludeVariables.Contains(variable))
                return null;

            // The variable is excluded while its own value is parsed. A ProductName of "%product%"
            // therefore stays literal instead of recursing forever.
            excludeVariables.Add(variable);

            string ret;

            switch (variable)
            {
                case "versionfrom":
                    // When the source and target are the same revision, as in a catch-all,
                    // versionfrom reads "All". With no source version, the variable is left in the
                    // text.
                    ret = revisionTo == revisionFrom ? ParseVariableText("All", excludeVariables, revisionTo, revisionFrom) : ((revisionFrom == null) || (revisionFrom.Version == null) ? null : ParseVariableText(revisionFrom.Version, excludeVariables, revisionTo, revisionFrom));
                    break;

                case "versionto":
                case "version":
                    ret = revisionTo.Version == null ? string.Empty : ParseVariableText(revisionTo.Version, excludeVariables, revisionTo, revisionFrom);
                    break;
                case "srv_filename": // server filename
                case "upd_filename": // update filename = collapse(%product%.%versionfrom%.to.%versionto%).wyu
                case "file": // either of those represents the same thing. srv: wyserver.wys, upd: product.version.to.version.wyu
                    // %file% expands to the update or the server filename depending on
                    // parseAsUpdateFilename. That flag must be set before ListToPrettyStrings
                    // runs.
                    ret = UpdateFilename != null ? ParseVariableText(parseAsUpdateFilename ? UpdateFilename : ServerFilename, excludeVariables, revisionTo, revisionFrom) : string.Empty;
                    break;
                case "product":
                    ret = ProductName == null ? string.Empty : ParseVariableText(ProductName, excludeVariables, revisionTo, revisionFrom);
                    break;
                case "company":
                    ret = CompanyName == null ? string.Empty : ParseVariableText(CompanyName, excludeVariables, revisionTo, revisionFrom);
                    break;
                default:
                    excludeVariables.RemoveAt(excludeVariables.Count - 1);
                    return null;
            }

            // don't include this variable any longer for further
            excludeVariables.Remove(variable);

            return ret;
        }
        #endregion

        #region Version-only Stuffs

        public void AddVersionsFromFile(string xmlFile)
        {
            using (XmlTextReader reader = new XmlTextReader(xmlFile))
            {
                // With no resolver, the reader does not fetch external resources named in the XML.
                reader.XmlResolver = null;
                ReadVersionFile(reader);
            }
        }

        private void ReadVersionFile(XmlTextReader reader)
        {
            //read the xml file
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    //if we are adding aversion
                    if (reader.LocalName.Equals("addversion", StringComparison.OrdinalIgnoreCase))
                    {
                        //create a new Revision
                        Revision newRevision = new Revision(this, -1);
                        newRevision.SelectedFilesFolder = newRevision.FilesFolders[0];

                        //if we are overwritting this file if it exists
                        bool overwriteAttr = Convert.ToBoolean(reader.GetAttribute("overwrite"));

                        //read the version file
                        ReadAddVersion(reader, newRevision);

                        //find where to insert the file backwards

                        int final = 1;

                        //insert the sucker into the miserable original list
                        for (int i = 0; i < Revisions.Count; i++)
                        {
                            // The new version is placed before the first existing version it sorts
                            // below. final starts at 1, so an empty list or a version above them
                            // all is appended after the loop.
                            final = VersionTools.Compare(newRevision.Version, Revisions[i].Version);
                            if (final < 0) //if newRevision is less than Revisions[i]
                            {
                                Revisions.Insert(i, newRevision);
                                break;
                            }
                            else if (final == 0) //if they are equal
                            {
                                if (overwriteAttr)
                                {
                                    // A version equal to an existing one replaces it only when
                                    // overwrite is set. Otherwise the import stops.
                                    Revisions.RemoveAt(i);
                                    Revisions.Insert(i, newRevision);
                                    break;
                                }

                                throw new Exception("The version " + newRevision.Version +
                                                    " already exists in this project. You cannot add the same version twice.");
                            }
                        }

                        // if we are after all current versions then add it to the end of the list
                        if (final > 0)
                            Revisions.Add(newRevision);
                    }
                    else if (reader.LocalName.Equals("removeversion", StringComparison.OrdinalIgnoreCase))
                    {
                        string removeVers = reader.GetAttribute("ver");

                        if (removeVers == null)
                            throw new Exception(@"XML element <RemoveVersion> on line " + reader.LineNumber + @" is missing a 'ver' attribute. E.g. <RemoveVersion ver=""1.1 beta 1"" />");

                        //find the version to remove
                        bool hardFail = Convert.ToBoolean(reader.GetAttribute("hardfail"));

                        for (int i = 0; i < Revisions.Count; i++)
                        {
                            if (VersionTools.Compare(removeVers, Revisions[i].Version) == 0)
                            {
                                // Only the first matching version is removed. A missing version
                                // throws only when hardfail is set.
                                Revisions.RemoveAt(i);

                                //found it - so don't hard fail
                                hardFail = false;

                                break;
                            }
                        }

                        //if we didn't find it
                        if (hardFail)
                            throw new Exception("Couldn't remove version " + removeVers + " on line " + reader.LineNumber + ". The version doesn't exist in the project.");
                    }
                }
            }

            //close the document
            reader.Close();
        }

        private void ReadAddVersion(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("addversion", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                    {
                        //the target dir
                        string dirTarget = reader.GetAttribute("dir");

                        if (dirTarget == null)
                            throw new Exception(@"XML element <Files> on line " + reader.LineNumber + @" is missing a 'dir' attribute. E.g. <Files dir=""temp\Subfolder"">");

                        // FileRegex leaves the backslash out, so a dir attribute may hold
                        // subfolders.
                        if (Regex.IsMatch(dirTarget, FileRegex))
                            throw new Exception("The 'dir' attribute on line " + reader.LineNumber + " cannot contain invalid folder characters, like / : * ? \" < > |");

                        TreeNode parentNode = GetParentFolder(rev, dirTarget);

                        if (parentNode == null)
                            throw new Exception(@"The 'dir' attribute on line " + reader.LineNumber + @" does not use a correct target. Use something like <Files dir=""basedir"">");

                        //read the files blocks
                        ReadFilesBlock(reader, parentNode, rev);
                    }
                    else if (reader.LocalName.Equals("actions", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the files blocks
                        ReadUpdateActionsBlock(reader, rev);
                    }
                    else if (reader.LocalName.Equals("registry", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the registry block
                        ReadRegistryBlock(reader, rev);
                    }
                    else if (reader.LocalName.Equals("version", StringComparison.OrdinalIgnoreCase))
                    {
                        //set the version variable
                        rev.Version = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("changes", StringComparison.OrdinalIgnoreCase))
                    {
                        rev.Changes = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("inheritprevregistry", StringComparison.OrdinalIgnoreCase))
                    {
                        //only inherit the previous version if we don't have any registry customizations
                        if (rev.RegistryChanges.Count == 0)
                        {
                            // The last revision in the list is the one inherited from, which is
                            // the highest version at that moment, not necessarily the one just
                            // before this version.
                            foreach (TreeNode tn in Revisions[Revisions.Count - 1].RegistryChanges)
                            {
                                rev.RegistryChanges.Add((TreeNode)tn.Clone());

                                //for each of these clones assign new tags
                                CloneRegChangeTags(rev.RegistryChanges[rev.RegistryChanges.Count - 1].Nodes, rev);
                            }
                        }
                    }
                    else if (reader.LocalName.Equals("inheritprevactions", StringComparison.OrdinalIgnoreCase))
                    {
                        //only inherit the previous version if we don't have any update actions
                        if (rev.UpdateActions.Count == 0)
                        {
                            foreach (TreeNode tn in Revisions[Revisions.Count - 1].UpdateActions)
                            {
                                //these nodes can't have kids.
                                TreeNode tncopy = (TreeNode)tn.Clone();

                                //for each of these clones assign new tags
                                tncopy.Tag = ((UpdateAction)tn.Tag).Clone();

                                rev.UpdateActions.Add(tncopy);
                            }
                        }
                    }
                }
            }
        }

        private void ReadFilesBlock(XmlTextReader reader, TreeNode parent, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("file", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the file
                        FileFolderInfo ffinf = new FileFolderInfo
                                                  {
                                                      CompletePath = reader.GetAttribute("source"), //the source of the file
                                                      Type = FileFolderType.File
                                                  };

                        if (string.IsNullOrEmpty(ffinf.CompletePath))
                            throw new Exception(@"XML element <File> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <File source=""C:\MyFile.txt"" />");

                        if (Path.IsPathRooted(ffinf.CompletePath))
                        {
                            StringBuilder sb = new StringBuilder(260);

                            //attempt to create a relative path to the download filename by using the project dir as a base...
                            if (Revision.PathRelativePathTo(sb, ProjectDir, 16u,
                                                            ffinf.CompletePath, 0u))
                            {
                                //cut off the first .\ b/c GetAbsolutePath won't like it
                                sb.Replace(@".\", "", 0, 2);

                                ffinf.CompletePath = sb.ToString();
                            }
                        }

                        string execute = reader.GetAttribute("execute");
                        bool comReg = Convert.ToBoolean(reader.GetAttribute("comreg"));

                        // comreg takes precedence, and when it is set the execute settings are not
                        // read.
                        if (comReg)
                            ffinf.RegisterCOM = true;
                        else if (execute != null)
                        {
                            ffinf.ExecuteFile = true;

                            switch (execute)
                            {
                                case "before":
                                    ffinf.ExecuteBefore = true;
                                    break;
                                case "after":
                                    ffinf.ExecuteBefore = false;
                                    break;
                                default:
                                    throw new Exception(@"The ""execute"" attribute can only have the values ""before"" or ""after"". See the XML element <File> on line " + reader.LineNumber + ".");
                            }

                            // Execute-before is only accepted for files under the temp folder.
                            if (ffinf.ExecuteBefore && !rev.InTempFolder(parent))
                                throw new Exception(@"Can't execute the XML element <File> on line " + reader.LineNumber + ". Can only execute files before the update takes place if they're in the temporary folder.");

                            string waitForExit = reader.GetAttribute("waitforexit");
                            // waitforexit defaults to true, and so does retrollback when waiting.
                            ffinf.WaitForExecution = waitForExit == null || Convert.ToBoolean(waitForExit);

                            if (ffinf.WaitForExecution)
                            {
                                string retRollback = reader.GetAttribute("retrollback");

                                ffinf.RollbackOnNonZeroRet = retRollback == null || Convert.ToBoolean(retRollback);

                                if (ffinf.RollbackOnNonZeroRet)
                                {
                                    ffinf.ReturnCodeExceptions = reader.GetAttribute("retexcept");

                                    try
                                    {
                                        // The list is parsed here only to reject bad input early.
                                        // The string is stored and parsed again at build time.
                                        if (ffinf.ReturnCodeExceptions != null)
                                            UpdateFile.StringToIntList(ffinf.ReturnCodeExceptions);
                                    }
                                    catch
                                    {
                                        throw new Exception(@"The value of the ""retexcept"" attribute on line " + reader.LineNumber +
                                                            " must be in the form of a comma separated list of integers. For example: 4, 15, 3674");
                                    }
                                }
                            }

                            switch (reader.GetAttribute("startstyle"))
                            {
                                case null:
                                case "normal":
                                    ffinf.StartStyle = ProcessWindowStyle.Normal;
                                    break;
                                case "minimized":
                                    ffinf.StartStyle = ProcessWindowStyle.Minimized;
                                    break;
                                case "maximized":
                                    ffinf.StartStyle = ProcessWindowStyle.Maximized;
                                    break;
                                case "hidden":
                                    ffinf.StartStyle = ProcessWindowStyle.Hidden;
                                    break;
                                default:
                                    throw new Exception(@"XML element <File> on line " + reader.LineNumber +
                                                        @" has an invalid ""startstyle"". You must use ""normal"", ""minimized"", ""maximized"", or ""hidden"".");
                            }

                            switch (reader.GetAttribute("elevation"))
                            {
                                case null:
                                case "same":
                                    ffinf.ElevationType = ElevationType.SameAswyUpdate;
                                    break;
                                case "not":
                                    ffinf.ElevationType = ElevationType.NotElevated;
                                    break;
                                case "elevated":
                                    ffinf.ElevationType = ElevationType.Elevated;
                                    break;
                                default:
                                    throw new Exception(@"XML element <File> on line " + reader.LineNumber +
                                                        @" has an invalid ""elevation"". You must use ""same"", ""not"", or ""elevated"".");
                            }

                            ffinf.CommandLineSwitch = reader.GetAttribute("commandline");
                        }

                        //the name of the file
                        if (reader.IsEmptyElement)
                            ffinf.Name = Path.GetFileName(ffinf.CompletePath);
                        else
                        {
                            ffinf.Name = Regex.Replace(reader.ReadString(), @"^[\s]+|[\s.]+$", "");

                            // File names must not hold a backslash, unlike dir attributes.
                            if (Regex.IsMatch(ffinf.Name, FileRegex) || ffinf.Name.Contains(@"\"))
                                throw new Exception("The filename on line " + reader.LineNumber + " cannot contain invalid folder characters, like \\ / : * ? \" < > |");
                        }

                        if (string.IsNullOrEmpty(ffinf.Name))
                            throw new Exception(@"The filename must be specified in the XML element <File> on line " + reader.LineNumber + ".");

                        //check that our execute extensions have a valid filetype
                        string ext = (comReg || execute != null) && ffinf.Name.Length >= 4 ? ffinf.Name.Substring(ffinf.Name.Length - 4, 4).ToLower() : null;
                        if (comReg)
                        {
                            if (ext == null || (ext != ".dll" && ext != ".ocx"))
                                throw new Exception(@"Can't COM register the XML element <File> on line " + reader.LineNumber + ". Only .dll and .ocx files can be COM registered.");
                        }
                        else if (execute != null && (ext == null || (ext != ".exe" && ext != ".bat" && ext != ".cmd" && ext != ".msi")))
                            throw new Exception(@"Can't execute the XML element <File> on line " + reader.LineNumber + ". Only .exe, .bat, .cmd, and .msi files can be executed.");

                        //insert it!
                        InsertIntoTree(ffinf, parent, false);
                    }
                    else if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the rest of the files within a tag
                        string dirTarget = reader.GetAttribute("dir");

                        if (string.IsNullOrEmpty(dirTarget))
                            throw new Exception(@"XML element <Files> on line " + reader.LineNumber + @" is missing a 'dir' attribute. E.g. <Files dir=""temp\Subfolder"">");

                        if (Regex.IsMatch(dirTarget, FileRegex))
                            throw new Exception("The 'dir' attribute on line " + reader.LineNumber + " cannot contain invalid folder characters, like / : * ? \" < > |");

                        ReadFilesBlock(reader, FindCreateSubDir(parent, dirTarget), rev);
                    }
                    else if (reader.LocalName.Equals("folder", StringComparison.OrdinalIgnoreCase))
                    {
                        //read in all the files within a directory!
                        string folderToCopy = reader.GetAttribute("source");

                        if (string.IsNullOrEmpty(folderToCopy))
                            throw new Exception(@"XML element <Folder> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <Folder source=""C:\Folder to add"" />");

                        if (!Directory.Exists(folderToCopy))
                            throw new Exception("The folder \"" + folderToCopy + "\" doesn't exist. See the XML element <Folder> on line " + reader.LineNumber + ".");

                        bool insideOnly = Convert.ToBoolean(reader.GetAttribute("insideonly"));

                        DirectoryInfo di = new DirectoryInfo(folderToCopy);

                        //insert the directory as a directory
                        AddFolder(insideOnly ? parent : FindCreateSubDir(parent, di.Name), di, true);
                    }
                    else if (reader.LocalName.Equals("shortcut", StringComparison.OrdinalIgnoreCase))
                    {
                        //<Shortcut source="%basedir%\Test_dir.exe">Test_dirx.lnk</Shortcut>
                        FileFolderInfo ffinf = new FileFolderInfo
                        {
                            Type = FileFolderType.File,
                            ShortcutInfo = new ShortcutInfo {Path = reader.GetAttribute("source")}
                        };

                        if (string.IsNullOrEmpty(ffinf.ShortcutInfo.Path))
                            throw new Exception(@"XML element <File> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <Shortcut source=""%basedir%\My App.exe"">My App.lnk</Shortcut>");

                        switch (reader.GetAttribute("run"))
                        {
                            case null:
                            case "normal":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowNormal;
                                break;
                            case "minimized":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowMinimized;
                                break;
                            case "maximized":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowMaximized;
                                break;
                            default:
                                throw new Exception(@"XML element <Shortcut> on line " + reader.LineNumber +
                                                    @" has an invalid ""run"". You must use ""normal"", ""minimized"", or ""maximized"".");
                        }

                        ffinf.ShortcutInfo.Description = reader.GetAttribute("comment");
                        ffinf.ShortcutInfo.WorkingDirectory = reader.GetAttribute("startin");

                        if (string.IsNullOrEmpty(ffinf.ShortcutInfo.WorkingDirectory))
                        {
                            // start in defaults to the directory of the source
                            int lastSlashIndex = ffinf.ShortcutInfo.Path.LastIndexOf('\\');
                            // With no startin, the shortcut starts in the folder of its source
                            // path, or in the path itself when it has no backslash.
                            ffinf.ShortcutInfo.WorkingDirectory = lastSlashIndex == -1 ? ffinf.ShortcutInfo.Path : ffinf.ShortcutInfo.Path.Substring(0, lastSlashIndex);
                        }

                        //the name of the shortcut
                        if (reader.IsEmptyElement || string.IsNullOrEmpty(ffinf.Name = reader.ReadString()))
                            throw new Exception(@"The shortcut on line " + reader.LineNumber + " in the XML file must have a filename. For example: <Shortcut>Your App.lnk</Shortcut>");

                        //insert it!
                        InsertIntoTree(ffinf, parent, false);
                    }
                }
            }
        }

        private void AddFolder(TreeNode parent, DirectoryInfo currDir, bool firstPass)
        {
            //add all files in the directory into it
            FileInfo[] fis = currDir.GetFiles();

            StringBuilder sb = null;

            foreach (FileInfo fi in fis)
            {
                FileFolderInfo ffinf = new FileFolderInfo { Name = fi.Name, Type = FileFolderType.File };

                //full path such as C:\\Hello world\\The sky is Orange.txt
                if (sb == null)
                    sb = new StringBuilder(260);

                if (Revision.PathRelativePathTo(sb, ProjectDir, 16u, fi.FullName, 0u))
                {
                    //cut off the first .\ b/c GetAbsolutePath won't like it
                    sb.Replace(@".\", "", 0, 2);

                    ffinf.CompletePath = sb.ToString();
                }
                else
                {
                    ffinf.CompletePath = fi.FullName;
                }

                InsertIntoTree(ffinf, parent, false);
            }

            //do the same for the directories
            DirectoryInfo[] dirs = currDir.GetDirectories();

            foreach (DirectoryInfo dir in dirs)
                AddFolder(FindCreateSubDir(parent, dir.Name), dir, false);

            // The empty-folder warning is only given for the top folder that was named.
            if (firstPass && fis.Length == 0 && dirs.Length == 0)
                WarningItems.Add(new ErrorItem("The folder you're adding is empty: " + currDir.FullName, 1, 1, null, null, revisionToBuilding) { IsWarning = true });
        }

        private static void ReadUpdateActionsBlock(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("actions", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("action", StringComparison.OrdinalIgnoreCase))
                    {
                        string action = reader.GetAttribute("type");

                        if (action != null)
                            action = action.ToLower();

                        UpdateActionType actionType;

                        switch (action)
                        {
                            case "stopservice":
                                actionType = UpdateActionType.StopService;
                                break;
                            case "startservice":
                                actionType = UpdateActionType.StartService;
                                break;
                            default:
                                throw new Exception("The update action type is not valid in XML element <Action> on line " + reader.LineNumber + ".");
                        }

                        //get the service name
                        string serviceToStopGetAttr = reader.GetAttribute("service");

                        if (string.IsNullOrEmpty(serviceToStopGetAttr))
                            throw new Exception(
                                "The update action attribute \"service\" is not valid (or missing) in XML element <Action> on line " +
                                reader.LineNumber + ".");

                        string startServiceCmdLine = null;

                        if (actionType == UpdateActionType.StartService && !reader.IsEmptyElement)
                            startServiceCmdLine = reader.ReadString();

                        UpdateAction updAction = new UpdateAction(actionType, serviceToStopGetAttr) { StartServiceArgs = startServiceCmdLine };

                        rev.UpdateActions.Add(new TreeNode { Tag = updAction });
                    }
                }
            }
        }

        private static void ReadRegistryBlock(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("registry", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    RegChange rc = new RegChange();

                    //get the registry base
                    if (reader.LocalName.Equals("create", StringComparison.OrdinalIgnoreCase) ||
                        reader.LocalName.Equals("remove", StringComparison.OrdinalIgnoreCase))
                    {
                        string attrToLower = reader.GetAttribute("base");

                        if (attrToLower != null)
                            attrToLower = attrToLower.ToLower();

                        switch (attrToLower)
                        {
                            case "hkey_classes_root":
                                rc.RegBasekey = RegBasekeys.HKEY_CLASSES_ROOT;
                                break;
                            case "hkey_current_config":
                                rc.RegBasekey = RegBasekeys.HKEY_CURRENT_CONFIG;
                                break;
                            case "hkey_current_user":
                                rc.RegBasekey = RegBasekeys.HKEY_CURRENT_USER;
                                break;
                            case "hkey_local_machine":
                                rc.RegBasekey = RegBasekeys.HKEY_LOCAL_MACHINE;
                                break;
                            case "hkey_users":
                                rc.RegBasekey = RegBasekeys.HKEY_USERS;
                                break;
                            default:
                                throw new Exception(@"The registry basekey """ + attrToLower + @""" is not valid in XML element <Create> on line " + reader.LineNumber + ".");
                        }

                        //get the sub key
                        rc.SubKey = reader.GetAttribute("subkey");

                        if (string.IsNullOrEmpty(rc.SubKey))
                            throw new Exception(@"The <Create> element on line " + reader.LineNumber + @" is missing the ""subkey"" attribute.");

                        //get is 32 bit key
                        rc.Is32BitKey = Convert.ToBoolean(reader.GetAttribute("wow64"));

                        rc.ValueName = reader.GetAttribute("valname");
                    }

                    if (reader.LocalName.Equals("create", StringComparison.OrdinalIgnoreCase))
                    {
                        // Without valname a create only makes the key. With valname it sets a
                        // value of the given type.
                        if (rc.ValueName != null)
                        {
                            rc.RegOperation = RegOperations.CreateValue;

                            //get the type of value
                            string vt = reader.GetAttribute("valtype");

                            if (vt != null) //make is lower case
                                vt = vt.ToLower();

                            switch (vt)
                            {
                                case "reg_sz":
                                    rc.RegValueKind = RegistryValueKind.String;
                                    break;
                                case "reg_expand_sz":
                                    rc.RegValueKind = RegistryValueKind.ExpandString;
                                    break;
                                case "reg_multi_sz":
                                    rc.RegValueKind = RegistryValueKind.MultiString;
                                    break;
                                case "reg_binary":
                                    rc.RegValueKind = RegistryValueKind.Binary;
                                    break;
                                case "reg_dword":
                                    rc.RegValueKind = RegistryValueKind.DWord;
                                    break;
                                case "reg_qword":
                                    rc.RegValueKind = RegistryValueKind.QWord;
                                    break;
                                default:
                                    throw new Exception(@"The registry type """ + vt + @""" is not valid in XML element <Create> on line " + reader.LineNumber + ".");
                            }

                            string rawAttr = reader.GetAttribute("valdata");

                            if (rc.RegValueKind == RegistryValueKind.DWord)
                            {
                                try
                                {
                                    // A missing valdata converts to 0 for DWord and QWord.
                                    rc.ValueData = Convert.ToInt32(rawAttr);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Failed to convert the \"valdata\" to a DWord on line " + reader.LineNumber + ". Error: " + ex.Message);
                                }
                            }
                            else if (rc.RegValueKind == RegistryValueKind.QWord)
                            {
                                try
                                {
                                    rc.ValueData = Convert.ToInt64(rawAttr);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Failed to convert the \"valdata\" to a QWord on line " + reader.LineNumber + ". Error: " + ex.Message);
                                }
                            }
                            else
                                rc.ValueData = rawAttr;
                        }
                        else
                            rc.RegOperation = RegOperations.CreateKey;

                        // if both == null  only .SubKey is set: createkey
                        //    if both != null then we have createvalue

                        rev.AddRegistryMod(rc, null, false);
                    }
                    else if (reader.LocalName.Equals("remove", StringComparison.OrdinalIgnoreCase))
                    {
                        // A remove without valname removes the whole key.
                        rc.RegOperation = (rc.ValueName == null) ? RegOperations.RemoveKey : RegOperations.RemoveValue;

                        rev.AddRegistryMod(rc, null, false);
                    }
                }
            }
        }

        private TreeNode GetParentFolder(Revision rev, string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            // The first path segment picks one of the 14 root folders by exact, case-sensitive
            // name. The rest is created as subfolders under it.
            int dirLength = path.IndexOf('\\');
            string dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path,
                                             @"^[\s]+|[\s.]+$", "");

            TreeNode parentNode;

            switch (dirString)
            {
                case "basedir":
                    parentNode = rev.FilesFolders[0];
                    break;
                case "commdesktop":
                    parentNode = rev.FilesFolders[1];
                    break;
                case "cudesktop":
                    parentNode = rev.FilesFolders[2];
                    break;
                case "commstartmenu":
                    parentNode = rev.FilesFolders[3];
                    break;
                case "custartmenu":
                    parentNode = rev.FilesFolders[4];
                    break;
                case "commappdata":
                    parentNode = rev.FilesFolders[5];
                    break;
                case "currappdata":
                    parentNode = rev.FilesFolders[6];
                    break;
                case "currlocalappdata":
                    parentNode = rev.FilesFolders[7];
                    break;
                case "commonfilesx86":
                    parentNode = rev.FilesFolders[8];
                    break;
                case "commonfilesx64":
                    parentNode = rev.FilesFolders[9];
                    break;
                case "sys32":
                    parentNode = rev.FilesFolders[10];
                    break;
                case "sys32x64":
                    parentNode = rev.FilesFolders[11];
                    break;
                case "root":
                    parentNode = rev.FilesFolders[12];
                    break;
                case "temp":
                    parentNode = rev.FilesFolders[13];
                    break;
                default:
                    return null;
            }

            if (dirLength != -1)
            {
                path = Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "");
                parentNode = FindCreateSubDir(parentNode, path);
            }

            return parentNode;
        }

        private TreeNode FindCreateSubDir(TreeNode parent, string path)
        {
            if (string.IsNullOrEmpty(path))
                return parent;

            int dirLength = path.IndexOf('\\');
            // Trailing spaces and periods are trimmed from each segment. The loop ends at the
            // first segment that trims to empty.
            string dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path, @"[\s.]+$", ""); //remove spaces and periods at the end

            path = dirLength != -1 ? Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "") : string.Empty;
            while (dirString != string.Empty)
            {
                // allowExisting is true, so a folder that already exists is reused rather than
                // replaced.
                parent = InsertIntoTree(new FileFolderInfo(dirString, FileFolderType.Folder), parent, true);

                dirLength = path.IndexOf('\\');
                dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path, @"[\s.]+$", ""); //remove spaces and periods at the end
                path = dirLength != -1 ? Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "") : string.Empty;
            }

            return parent;
        }

        //sorts on insert (means that we never have to sort - saves time)
        private TreeNode InsertIntoTree(FileFolderInfo ffinf, TreeNode parent, bool allowExisting)
        {
            // find the correct insertion point

            for (int i = 0; i < parent.Nodes.Count; i++)
            {
                // the diff between new file and the current index to check
                int cmpResults = FileFolderInfo.Compare(ffinf, (FileFolderInfo)parent.Nodes[i].Tag);

                // if ffinf is "smaller"
                if (cmpResults < 0)
                {
                    // we can insert it
                    TreeNode node = new TreeNode(ffinf.Name)
                                        {
                                            Tag = ffinf
                                        };

                    TreeNode ret = node;

                    // add it
                    parent.Nodes.Insert(i, ret);

                    return ret;
                }
                else if (cmpResults == 0)
                {
                    if (allowExisting)
                        return parent.Nodes[i];

                    // overwrite information
                    parent.Nodes[i].Tag = ffinf;
                    parent.Nodes[i].Text = ffinf.Name;
                    return parent.Nodes[i];
                }
            }

            // GreaterThan the lastIndex

            //create a new treenode of the file
            TreeNode node2 = new TreeNode(ffinf.Name)
                                 {
                                     Tag = ffinf
                                 };

            TreeNode ret2 = node2;

            parent.Nodes.Add(ret2);

            return ret2;
        }
        #endregion
    }
}
