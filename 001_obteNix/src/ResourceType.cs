/// <summary>
/// Encapsulates known managed enumerated values that specify types of resources.
/// </summary>
public enum ResourceType
{
    Any,
    Disk,
    Print,
    /// <summary>
    /// Reserved jumps to 8, while Any, Disk and Print are 0 to 2.
    /// </summary>
    Reserved = 8
}
