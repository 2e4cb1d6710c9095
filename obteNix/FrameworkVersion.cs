/// <summary>Indicates if .NET Framework is required by the file</summary>
public enum FrameworkVersion
{
    /// <summary>
    /// -1 keeps 0 for Net2_0. As a result, default(FrameworkVersion) is Net2_0, not Unknown.
    /// </summary>
    Unknown = -1,
    Net2_0 = 0,
    Net4_0 = 1
}

/// <summary>
/// Indicates if the file is a 32-bit/64-bit/Any CPU .NET assembly 
/// </summary>
public enum CPUVersion
{
    /// <summary>61184: Platform neutral. Can load as an IL-only assembly on any operating system.</summary>
    AnyCPU = 0,
    /// <summary>332: 32-bit operating system</summary>
    x86 = 1,    
    /// <summary>34404 (IL) or 34413 (Any CPU): 64-bit operating system.</summary>
    x64 = 2
}
