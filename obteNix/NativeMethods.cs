using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace obteNix
{
    internal static class NativeMethods
    {
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// The block a WM_COPYDATA message points to (its LParam).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// The command line another designer instance passes on to the running one:
        /// an Int32 count followed by that many length-prefixed UTF-8 strings.
        /// </summary>
        public class wyDesignerArgs
        {
            public string[] args;

            public static wyDesignerArgs FromByteArray(byte[] data)
            {
                using (BinaryReader reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
                {
                    string[] args = new string[reader.ReadInt32()];

                    for (int i = 0; i < args.Length; i++)
                        args[i] = reader.ReadString();

                    return new wyDesignerArgs {args = args};
                }
            }
        }
    }
}
