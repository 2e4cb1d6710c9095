namespace obteNix
{
    /// <summary>
    /// StopService is 0 and StartService is 1, so an unset field means StopService.
    /// </summary>
    public enum UpdateActionType
    {
        /// <summary>
        /// Stop a Service
        /// </summary>
        StopService,

        /// <summary>
        /// Start a Service
        /// </summary>
        StartService,
    }
}
