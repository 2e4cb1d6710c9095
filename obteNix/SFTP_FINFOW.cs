/*
 * Sequential Unicode interop struct holding one file entry: a name in an inline 512-character
 * buffer, a directory flag, and mtime as an unsigned 32-bit value.
 */
using System.Runtime.InteropServices;

namespace obteNix
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SFTP_FINFOW
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string name;
        public bool isDir;
        [MarshalAs(UnmanagedType.U4)]
        public uint mtime;
    }
}
