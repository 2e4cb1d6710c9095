/*
 * Gives the one-byte tags of the project file's fields, and an enum of the tags inside one file or
 * folder item of a version's file tree. These numbers are the stored format, so the code that
 * writes a project and the code that reads it must use the same values. Changing or reusing a
 * value would make existing files read as other fields.
 */
namespace obteNix
{
    /// <summary>
    /// The tags of the project file (.wyp): each field is written as [tag][Int32 length][payload];
    /// the folder, version and end tags are bare markers.
    /// </summary>
    public static class IUPDPro
    {
        public const byte Group = 1;
        public const byte Subsection = 2;
        public const byte GUID = 4;
        public const byte CompanyName = 16;
        public const byte ProductName = 17;
        public const byte Application_Theme = 22;
        /// <summary>
        /// The three language tags are separate values (32, 33, 34), so a reader tells the stored
        /// form of the language by its tag alone.
        /// </summary>
        public const byte Client_Language = 32;
        public const byte Client_Language_Library_v3 = 33;
        public const byte Client_Language_Custom = 34;
        public const byte Client_Version = 49;
        public const byte Client_UpdateDownloadFrom = 50;
        public const byte Client_Changes = 51;
        public const byte Client_Version_How_Current = 53;
        public const byte Client_Version_Client_Built_For = 54;
        public const byte IsClientDataDirty = 55;
        public const byte CloseWyUpdateOnSuccess = 56;
        public const byte CustomWyUpdateTitle = 57;
        public const byte Client_Sign = 58;
        public const byte Client_Public_Private_Sign_Key = 59;
        public const byte wyUpdateNET4Version = 60;
        public const byte UpdateAction = 61;
        /// <summary>
        /// The v3 and v2 upload-site tags differ (62 and 113), so both layouts can be recognised in
        /// one file.
        /// </summary>
        public const byte Client_UploadSite_v3 = 62;
        public const byte ProjVersion = 63;
        public const byte UpdatePassword = 83;
        public const byte UpdateEncryption = 84;
        public const byte PasswordInClient = 86;
        public const byte Client_Optimize_NETAssemblies = 99;
        public const byte ClientOutput = 102;
        public const byte UpdatesOutput = 104;
        public const byte Client_DownloadFrom = 105;
        public const byte HideWyUpdateIncludedWarning = 106;
        public const byte Client_Update_Files = 112;
        public const byte Client_UploadSite_v2 = 113;
        public const byte Client_UpdateFiles_Version = 114;
        public const byte Client_Update_Filename = 117;
        public const byte Client_Server_Filename = 118;
        public const byte ZipCompressionLevel = 119;
        public const byte DeltaCompressionEnabled = 120;
        public const byte DeltaCompressionLevel = 121;
        public const byte Client_Server_File_Location = 122;
        public const byte OnlyAddShortcutsWhenPrevExisted = 123;
        public const byte Client_No_Update_Text = 124;
        public const byte Client_No_Update_URL = 125;
        public const byte OutputCompressedServerFile = 126;
        /// <summary>
        /// At 127 this is the highest field tag; every tag from 128 up belongs to the file tree of
        /// a version.
        /// </summary>
        public const byte Client_CatchAll_Update = 127;

        // the roots of the file tree of a version
        public const byte Base = 128;
        public const byte System = 129;
        public const byte AppData = 130;
        public const byte Temp = 131;
        public const byte ComAppData = 132;
        public const byte CommonDeskTop = 133;
        public const byte CommonStartMenu = 134;
        public const byte SystemCOM64 = 135;
        public const byte Root = 136;
        public const byte Program86 = 137;
        public const byte New_Version_Data = 140;
        public const byte RegistryMod = 142;
        /// <summary>
        /// The roots are not one run: Program64 is 144 while Program86 is 137. The markers
        /// New_Version_Data (140) and RegistryMod (142) fall between them, so a root cannot be
        /// found by testing the range 128–147 alone.
        /// </summary>
        public const byte Program64 = 144;
        public const byte LAppData = 145;
        public const byte CurDesk = 146;
        public const byte CurStart = 147;
        public const byte End_New_Version_Data = 156;

        public const byte SiteMirrors_v3 = 161;
        public const byte SiteMirrors_v3_Text = 162;
        /// <summary>
        /// 255 is the largest value a byte can hold.
        /// </summary>
        public const byte EndFile = 255;
    }

    /// <summary>
    /// The tags of a file or folder item in the file tree of a version.
    /// </summary>
    public enum ProjectFileStreamMarkers
    {
        RollbackOnNonZeroRet = 0x05,
        ReturnCodeExceptions = 0x06,
        /// <summary>
        /// ChildObsoleteFileFolderType (0x42) and ChildFileFolderType (0x51) are separate tags, so
        /// both values stay reserved.
        /// </summary>
        ChildObsoleteFileFolderType = 0x42,
        ChildName = 0x43,
        ChildCompletePath = 0x44,
        ExecuteBefore = 0x45,
        ExecuteFile = 0x46,
        WaitForExecution = 0x47,
        CommandLineSwitch = 0x48,
        IsExpanded = 0x49,
        StartStyle = 0x4A,
        ElevationType = 0x4E,
        IsSelected = 0x50,
        ChildFileFolderType = 0x51,
        RegisterCOM = 0x55,
        /// <summary>
        /// ShortcutInfoStart is 0x8D (141) and SubBlockEnd is 0x9A (154). Neither is one of the
        /// root or version tags of IUPDPro.
        /// </summary>
        ShortcutInfoStart = 0x8D,
        SubBlockEnd = 0x9A
    }
}
