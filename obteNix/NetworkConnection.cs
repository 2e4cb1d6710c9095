/*
 * Connects to a remote disk share through mpr.dll's WNetAddConnection2 with the given user and
 * password, and turns each failure code into a Win32Exception with a readable message. The
 * constructor makes the connection. Disconnect cancels it through WNetCancelConnection2, but only
 * if the constructor set it up itself. When the name is already assigned, _networkName is cleared,
 * so a later Disconnect does nothing. NetResource describes the share and is passed to the add
 * call.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

public class NetworkConnection
{
    private const int ERROR_ACCESS_DENIED = 5;
    /// <summary>
    /// This is the one failure code that does not throw; the constructor treats it as an existing
    /// connection and returns quietly.
    /// </summary>
    private const int ERROR_ALREADY_ASSIGNED = 85;
    private const int ERROR_BAD_DEV_TYPE = 66;
    private const int ERROR_BAD_DEVICE = 1200;
    private const int ERROR_BAD_NET_NAME = 67;
    private const int ERROR_BAD_PROFILE = 1206;
    private const int ERROR_BAD_PROVIDER = 1204;
    private const int ERROR_BAD_USERNAME = 2202;
    private const int ERROR_BUSY = 170;
    private const int ERROR_CANCELLED = 1223;
    private const int ERROR_CANNOT_OPEN_PROFILE = 1205;
    private const int ERROR_DEVICE_ALREADY_REMEMBERED = 1202;
    private const int ERROR_EXTENDED_ERROR = 1208;
    private const int ERROR_INVALID_ADDRESS = 487;
    private const int ERROR_INVALID_PARAMETER = 87;
    private const int ERROR_INVALID_PASSWORD = 86;
    private const int ERROR_LOGON_FAILURE = 1326;
    private const int ERROR_NO_NET_OR_BAD_PATH = 1203;
    private const int ERROR_NO_NETWORK = 1222;
    private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;

    /// <summary>
    /// Holds the share name only while this instance owns the connection, and is null when it was
    /// already assigned. Disconnect checks it for null before cancelling.
    /// </summary>
    private readonly string _networkName;
    [DllImport("mpr.dll")]
    private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

    [DllImport("mpr.dll")]
    private static extern int WNetCancelConnection2(string name, int flags, bool force);

    //Connects to a network resource
    public NetworkConnection(string networkName, string user, string pass)
    {
        // The name is set before the call so that Disconnect can cancel a connection made here;
        // the already-assigned branch below clears it again.
        _networkName = networkName;

        NetResource netResource = new NetResource
        {
            Scope = ResourceScope.GlobalNetwork,
            ResourceType = ResourceType.Disk,
            DisplayType = ResourceDisplaytype.Share,
            RemoteName = networkName
        };

        int result = WNetAddConnection2(netResource, pass, user, 0x01 /*CONNECT_UPDATE_PROFILE*/);

        // Clearing the name here stops Disconnect from tearing down a connection this instance did
        // not create.
        if (result == ERROR_ALREADY_ASSIGNED)
        {
            _networkName = null;
            return;
        }

        // Any other nonzero result throws. For example, 1326 matches ERROR_LOGON_FAILURE and gives
        // the logon-failure message, while a code with no case goes to the default branch.
        if (result != 0)
            switch (result)
            {
                case ERROR_ACCESS_DENIED:
                    throw new Win32Exception(result, "The caller does not have access to the network resource.");
                case ERROR_BAD_DEV_TYPE:
                    throw new Win32Exception(result, "The type of local device and the type of network resource do not match.");
                case ERROR_BAD_NET_NAME:
                    throw new Win32Exception(result, "The network name cannot be found.");
                case ERROR_BUSY:
                    throw new Win32Exception(result, "The router or provider is busy, possibly initializing. The caller should retry.");
                case ERROR_CANCELLED:
                    throw new Win32Exception(result, "The attempt to make the connection was canceled by the user through a dialog box from one of the network resource providers, or by a called resource.");
                case ERROR_CANNOT_OPEN_PROFILE:
                    throw new Win32Exception(result, "The system is unable to open the user profile to process persistent connections.");
                case ERROR_DEVICE_ALREADY_REMEMBERED:
                    throw new Win32Exception(result, "The local device name has a remembered connection to another network resource.");
                case ERROR_EXTENDED_ERROR:
                    throw new Win32Exception(result, "A network-specific error occurred.");
                case ERROR_INVALID_PASSWORD:
                    throw new Win32Exception(result, "The specified password is invalid.");
                case ERROR_LOGON_FAILURE:
                    throw new Win32Exception(result, "Logon failure because of an unknown user name or a bad password.");
                case ERROR_NO_NET_OR_BAD_PATH:
                    throw new Win32Exception(result, "No network provider accepted the given network path.");
                case ERROR_NO_NETWORK:
                    throw new Win32Exception(result, "The network is unavailable.");
                case ERROR_BAD_USERNAME:
                    throw new Win32Exception(result, "The specified user name is not valid.");
                case ERROR_BAD_PROVIDER:
                    throw new Win32Exception(result, "The specified network provider name is not valid.");
                case ERROR_BAD_PROFILE:
                    throw new Win32Exception(result, "The user profile is in an incorrect format.");
                case ERROR_SESSION_CREDENTIAL_CONFLICT:
                    throw new Win32Exception(result, "Multiple connections to a server or shared resource by the same user, using more than one user name, are not allowed. Disconnect all previous connections to the server or shared resource and try again.");

                // For codes not listed above, the numeric code is appended so the caller can still
                // see it.
                default:
                    throw new Win32Exception(result, "Error connecting to remote share. Error code: " + result);
            }
    }

    //Disconnects from the network resource
    public void Disconnect()
    {
        if (_networkName != null)
        {
            // Passing true for force cancels the connection even if files are open on it. The
            // return value is ignored, so a failed cancel raises no error.
            WNetCancelConnection2(_networkName, 0, true);
        }
    }


}

#pragma warning disable 1591
/// <summary>
/// With sequential layout, the fields are marshalled in the order they are declared, so their order
/// must not change. Usage, LocalName, Comment and Provider are left at their defaults by the
/// constructor.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class NetResource
{
    public ResourceScope Scope;
    public ResourceType ResourceType;
    public ResourceDisplaytype DisplayType;
    public int Usage;
    public string LocalName;
    public string RemoteName;
    public string Comment;
    public string Provider;
}
#pragma warning restore 1591
