namespace obteNix
{
    /// <summary>
    /// What a ReplaceDialog asks about.
    /// </summary>
    public enum ReplaceType
    {
        /// <summary>
        /// A file or folder being added has the name of one already in the folder.
        /// </summary>
        FilesAndFolders
    }
}
