using System;
using System.IO;
using System.Text;

namespace wyUpdate.Common
{
    /// <summary>
    /// Writes the tagged fields of every file this program saves. A field is
    /// [id byte][Int32 little-endian length][payload], so a reader can skip ids it does not know.
    /// The ids 0x80 to 0x9F and 0xFF are bare marker bytes that the callers write themselves.
    /// A null string or byte array is not written at all, so the reader keeps its default.
    /// </summary>
    public static class WriteFiles
    {
        /// <summary>
        /// The header is the raw UTF-8 bytes of the text (7 bytes for "IUSTFV2"), with no length.
        /// </summary>
        public static void WriteHeader(Stream fs, string header)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(header);
            fs.Write(bytes, 0, bytes.Length);
        }

        public static void WriteInt(Stream fs, byte id, int val)
        {
            WriteField(fs, id, LittleEndian(val, 4));
        }

        public static void WriteShort(Stream fs, byte id, short val)
        {
            WriteField(fs, id, LittleEndian(val, 2));
        }

        public static void WriteLong(Stream fs, byte id, long val)
        {
            WriteField(fs, id, LittleEndian(val, 8));
        }

        public static void WriteBool(Stream fs, byte id, bool val)
        {
            WriteField(fs, id, new[] { val ? (byte)1 : (byte)0 });
        }

        /// <summary>
        /// The DateTime is stored as the Int64 of DateTime.ToBinary, which keeps its Kind.
        /// </summary>
        public static void WriteDateTime(Stream fs, byte id, DateTime val)
        {
            WriteLong(fs, id, val.ToBinary());
        }

        /// <summary>
        /// Payload: the UTF-8 bytes of the string.
        /// </summary>
        public static void WriteString(Stream fs, byte id, string val)
        {
            if (val == null)
                return;

            WriteField(fs, id, Encoding.UTF8.GetBytes(val));
        }

        /// <summary>
        /// The older string layout: the payload starts with its own Int32 byte count, followed by
        /// the UTF-8 bytes. Read it back with ReadFiles.ReadDeprecatedString.
        /// </summary>
        public static void WriteDeprecatedString(Stream fs, byte id, string val)
        {
            if (val == null)
                return;

            byte[] str = Encoding.UTF8.GetBytes(val);
            byte[] payload = new byte[str.Length + 4];
            Buffer.BlockCopy(LittleEndian(str.Length, 4), 0, payload, 0, 4);
            Buffer.BlockCopy(str, 0, payload, 4, str.Length);

            WriteField(fs, id, payload);
        }

        /// <summary>
        /// Payload: the bytes themselves. A reader that has consumed the id can skip the 4 length
        /// bytes and read a nested block from the payload directly (UploadSite does this).
        /// </summary>
        public static void WriteByteArray(Stream fs, byte id, byte[] val)
        {
            if (val == null)
                return;

            WriteField(fs, id, val);
        }

        static void WriteField(Stream fs, byte id, byte[] payload)
        {
            fs.WriteByte(id);
            fs.Write(LittleEndian(payload.Length, 4), 0, 4);
            fs.Write(payload, 0, payload.Length);
        }

        static byte[] LittleEndian(long val, int size)
        {
            byte[] bytes = new byte[size];

            for (int i = 0; i < size; i++)
                bytes[i] = (byte)(val >> (8 * i));

            return bytes;
        }
    }
}
