/// <summary>
/// Encapsulates known managed enumerated values that specify the scope of the enumeration.
/// </summary>
public enum ResourceScope
{
    /// <summary>
    /// Starts at 1, so the values that follow run from 2 to 5.
    /// </summary>
    Connected = 1,
    GlobalNetwork,
    Remembered,
    Recent,
    Context
}
