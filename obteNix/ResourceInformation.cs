/// <summary>
/// Enumerations for the scope, type and display type of a network resource, each member given an
/// explicit fixed integer value.
/// </summary>
public enum ResourceScope
{
   Connected = 1,
   GlobalNetwork = 2,
   Remembered = 3,
   Recent = 4,
   Context = 5
}

public enum ResourceType
{
   Any     = 0,
   Disk    = 1,
   Print   = 2,
   Reserved= 8
}

public enum ResourceDisplaytype 
{
   Generic     = 0x0,
   Domain      = 0x01,
   Server      = 0x02,
   Share       = 0x03,
   File        = 0x04,
   Group       = 0x05,
   Network     = 0x06,
   Root        = 0x07,
   Shareadmin  = 0x08,
   Directory   = 0x09,
   Tree        = 0x0a,
   Ndscontainer= 0x0b
}
