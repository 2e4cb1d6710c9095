namespace wyUpdate.Common
{
    public enum ImageAlign { Left, Right, Fill }
    
    /*
     * These directories and settings are those supported by Microsoft's Installer (.msi) format.
     * Read more about them : http://msdn2.microsoft.com/en-us/library/aa369536.aspx
     * 
     * You can also use Named Properties found here : http://msdn2.microsoft.com/en-us/library/aa370905.aspx
     * 
    */
    [System.Flags]
    public enum InstallingTo
    {
        /// <summary>
        /// Each member is its own bit, so several install locations can be combined in one value.
        /// </summary>
        BaseDir = 1,
        SysDirx86 = 2,
        CommonDesktop = 4,
        CommonStartMenu = 8,
        CommonAppData = 16,
        SysDirx64 = 32,
        WindowsRoot = 64,
        CommonFilesx86 = 128,
        CommonFilesx64 = 256,
        ServiceOrCOMReg = 512,
        NonCurrentUserReg = 1024
    }

    public enum  RegOperations
    {
        CreateValue,
        RemoveValue,
        CreateKey,
        RemoveKey
    }

    public enum RegBasekeys
    {
        HKEY_CLASSES_ROOT,
        HKEY_CURRENT_CONFIG,
        HKEY_CURRENT_USER,
        HKEY_LOCAL_MACHINE,
        HKEY_USERS
    }

    /// <summary>
    /// Explicit numbers keep each file type's value fixed even if members are reordered.
    /// </summary>
    public enum ClientFileType
    {
        PreRC2 = 0,
        RC2 = 1,
        Final = 2
    }

    /// <summary>specifies how comobject is registered</summary>
    [System.Flags]
    public enum COMRegistration
    {
        /// <summary>Does not have to be registered.</summary>
        None = 0,
        /// <summary>If .Net assembly, don't use regsvr32.</summary>
        IsNETAssembly = 0x1,
        /// <summary>Register with regsvr32.</summary>
        Register = 0x2,
        /// <summary>
        /// These are separate bits and can be combined with IsNETAssembly or Register. None means
        /// no bit is set.
        /// </summary>
        UnRegister=0x4,
        PreviouslyRegistered=0x8
    }

    /// <summary>
    /// The values follow declaration order, so inserting a member shifts every later value.
    /// </summary>
    public enum UpdateOn
    {
        DownloadingSelfUpdate,
        FullSelfUpdate,
        ExtractSelfUpdate,
        InstallSelfUpdate,
        DownloadingUpdate,
        Extracting,
        ClosingProcesses,
        PreExecute,
        BackUpInstalling,
        ModifyReg,
        OptimizeExecute,
        WriteClientFile,
        DeletingTemp,
        Uninstalling
    }

    public enum ElevationType
    {
        SameAswyUpdate,
        Elevated,
        NotElevated
    }

    public enum WindowStyle
    {
        /// <summary>
        /// Numbering starts at 1, so default(WindowStyle), which is 0, is not a named member.
        /// </summary>
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3
    }
}
