/*
 * Plain enumerations for connection target, mirroring scope, tree item kind and site category,
 * with no behaviour attached.
 */
namespace obteNix
{
    public enum ConnectedTo
    {
        Nothing,
        FTP,
        SFTP,
        S3,
        WindowsFileShare
    }

    public enum MirrorType
    {
        Both,
        Server,
        Update
    }

    public enum FileFolderType
    {
        PredefinedFolder,
        Folder,
        File
    }

    public enum SiteType
    {
        Sites,
        /// <summary>
        /// Sites is 0 and UpdateAction follows as 3, so the value 1 is unused.
        /// </summary>
        Upload = 2,
        UpdateAction
    }
}
