namespace obteNix
{
    /// <summary>
    /// The current thing obteNix is doing on an async thread
    /// The control can use this information to solve cross thread problems
    /// </summary>
    public enum AsyncStepOn
    {
        /// <summary>
        /// Idle is value 0, so an unset field reads as Idle.
        /// </summary>
        Idle,

        BuildingUpdate,

        UploadingFiles
    }
}
