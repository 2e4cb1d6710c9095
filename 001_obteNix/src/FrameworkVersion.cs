public enum FrameworkVersion
{
    /// <summary>
    /// Unknown is -1, so Net2_0 keeps 0, the default value.
    /// </summary>
    Unknown = -1,
    Net2_0,
    Net4_0
}
