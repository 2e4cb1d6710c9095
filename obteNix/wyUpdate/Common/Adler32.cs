using System;

namespace wyUpdate.Common
{
    /// <summary>
    /// The Adler-32 checksum (RFC 1950) of the bytes passed to Update so far.
    /// </summary>
    public class Adler32
    {
        const uint Modulus = 65521;

        // the largest number of bytes that can be summed before b may overflow 32 bits
        const int MaxRun = 5552;

        uint a = 1, b;

        public long Value
        {
            get { return ((long)b << 16) | a; }
        }

        public void Update(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int run = Math.Min(count, MaxRun);
                count -= run;

                for (; run > 0; run--, offset++)
                {
                    a += buffer[offset];
                    b += a;
                }

                a %= Modulus;
                b %= Modulus;
            }
        }
    }
}
