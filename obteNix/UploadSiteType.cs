namespace obteNix
{
    /// <summary>
    /// Upload Site Type
    /// Specifies whether an update file is uploaded
    /// via FTP, SFTP, S3, or Windows File Share, respectively
    /// </summary>
    public enum UploadSiteType
    {
        /// <summary>
        /// Indicates that an update file is uploaded
        /// via FTP
        /// </summary>
        FTP,

        /// <summary>
        /// Indicates that an update file is uploaded
        /// via SFTP
        /// </summary>
        SFTP,

        /// <summary>
        /// Indicates that an update file is uploaded
        /// via S3
        /// </summary>
        S3,

        /// <summary>
        /// Indicates that an update file is uploaded
        /// via Windows File Share
        /// </summary>
        WindowsFileShare
    }
}
