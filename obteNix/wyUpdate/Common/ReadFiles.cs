using System;
using System.IO;
using System.Text;

namespace wyUpdate.Common
{
    /// <summary>
    /// Reads the tagged fields written by WriteFiles. The caller reads the id byte and then calls
    /// the Read method for that id, which consumes the Int32 length and the payload.
    /// </summary>
    public static class ReadFiles
    {
        /// <summary>
        /// Reads as many bytes as the header has and compares them with it.
        /// </summary>
        public static bool IsHeaderValid(Stream fs, string header)
        {
            byte[] expected = Encoding.UTF8.GetBytes(header);
            byte[] read = new byte[expected.Length];

            if (ReadFully(fs, read) != read.Length)
                return false;

            for (int i = 0; i < read.Length; i++)
            {
                if (read[i] != expected[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True when the byte just read is endByte, or when the stream has ended: the callers cast
        /// ReadByte's -1 to a byte, which gives 0xFF.
        /// </summary>
        public static bool ReachedEndByte(Stream fs, byte read, byte endByte)
        {
            if (read == endByte)
                return true;

            return read == 0xFF && fs.Position >= fs.Length;
        }

        /// <summary>
        /// Skips the field whose id was just read. The marker bytes 0x80 to 0x9F and 0xFF carry
        /// no payload, so nothing is skipped for them; every other id has a length prefix.
        /// </summary>
        public static void SkipField(Stream fs, byte id)
        {
            if ((id >= 0x80 && id <= 0x9F) || id == 0xFF)
                return;

            int length = ReadInt32(fs);

            if (length < 0 || fs.Position + length > fs.Length)
                throw new EndOfStreamException("The field 0x" + id.ToString("X2") + " is longer than the rest of the file.");

            fs.Position += length;
        }

        public static int ReadInt(Stream fs)
        {
            return (int)FromLittleEndian(ReadField(fs, 4), 4);
        }

        public static short ReadShort(Stream fs)
        {
            return (short)FromLittleEndian(ReadField(fs, 2), 2);
        }

        public static long ReadLong(Stream fs)
        {
            return FromLittleEndian(ReadField(fs, 8), 8);
        }

        public static bool ReadBool(Stream fs)
        {
            return ReadField(fs, 1)[0] != 0;
        }

        public static DateTime ReadDateTime(Stream fs)
        {
            return DateTime.FromBinary(ReadLong(fs));
        }

        public static string ReadString(Stream fs)
        {
            return Encoding.UTF8.GetString(ReadField(fs, 0));
        }

        /// <summary>
        /// Reads the older string layout: an Int32 byte count inside the payload, then the UTF-8
        /// bytes.
        /// </summary>
        public static string ReadDeprecatedString(Stream fs)
        {
            byte[] payload = ReadField(fs, 4);
            int count = (int)FromLittleEndian(payload, 4);

            if (count < 0 || count > payload.Length - 4)
                throw new InvalidDataException("The string field is damaged.");

            return Encoding.UTF8.GetString(payload, 4, count);
        }

        public static byte[] ReadByteArray(Stream fs)
        {
            return ReadField(fs, 0);
        }

        /// <summary>
        /// Reads the length prefix and the payload it counts; the payload must hold at least
        /// minLength bytes.
        /// </summary>
        static byte[] ReadField(Stream fs, int minLength)
        {
            int length = ReadInt32(fs);

            if (length < minLength || length > fs.Length - fs.Position)
                throw new InvalidDataException("A field has a bad length (" + length + ").");

            byte[] payload = new byte[length];

            if (ReadFully(fs, payload) != length)
                throw new EndOfStreamException();

            return payload;
        }

        static int ReadInt32(Stream fs)
        {
            byte[] bytes = new byte[4];

            if (ReadFully(fs, bytes) != 4)
                throw new EndOfStreamException();

            return (int)FromLittleEndian(bytes, 4);
        }

        static long FromLittleEndian(byte[] bytes, int size)
        {
            long val = 0;

            for (int i = size - 1; i >= 0; i--)
                val = (val << 8) | bytes[i];

            // the callers cast the 2 and 4 byte values back to short and int, which restores the sign
            return val;
        }

        static int ReadFully(Stream fs, byte[] buffer)
        {
            int total = 0;

            while (total < buffer.Length)
            {
                int read = fs.Read(buffer, total, buffer.Length - total);

                if (read <= 0)
                    break;

                total += read;
            }

            return total;
        }
    }
}
