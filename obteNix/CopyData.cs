using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace obteNix
{
    /// <summary>
    /// Listens on a window for WM_COPYDATA messages. The copied block starts with the channel
    /// name (a length-prefixed UTF-8 string); the bytes after it are the data. Only messages sent
    /// on one of the Channels raise DataReceived.
    /// </summary>
    public class CopyData : NativeWindow
    {
        public readonly List<string> Channels = new List<string>();

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_COPYDATA && m.LParam != IntPtr.Zero)
            {
                NativeMethods.COPYDATASTRUCT cds = (NativeMethods.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.COPYDATASTRUCT));

                if (cds.cbData > 0 && cds.lpData != IntPtr.Zero)
                {
                    byte[] block = new byte[cds.cbData];
                    Marshal.Copy(cds.lpData, block, 0, cds.cbData);

                    string channel = null;
                    byte[] data = null;

                    // Other programs may send WM_COPYDATA blocks of their own making: a block that
                    // does not start with a channel name is left to the window.
                    try
                    {
                        using (BinaryReader reader = new BinaryReader(new MemoryStream(block), Encoding.UTF8))
                        {
                            channel = reader.ReadString();
                            data = reader.ReadBytes(block.Length - (int)reader.BaseStream.Position);
                        }
                    }
                    catch (EndOfStreamException) { }
                    catch (FormatException) { }

                    if (channel != null && Channels.Contains(channel))
                    {
                        if (DataReceived != null)
                            DataReceived(this, new DataReceivedEventArgs(data));

                        m.Result = (IntPtr)1;
                        return;
                    }
                }
            }

            base.WndProc(ref m);
        }
    }

    public class DataReceivedEventArgs : EventArgs
    {
        public readonly byte[] Data;

        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }
    }
}
