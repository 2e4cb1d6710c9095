/*
 * Works out the license level from a product key that a native verifier library checks. The key is
 * read from the current-user registry subkey first and from the local-machine subkey second, and
 * RegisterProduct stores it back to the current-user subkey. Strings are ordered so that digit
 * runs compare by numeric value. A trial period is tracked through encrypted byte arrays that hold
 * a start date or a day count. Extension codes move that start date, and each applied code is
 * recorded so it cannot be used again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace obteNix
{
    public static class ProductKey
    {
        /// <summary>
        /// The native export's int result is cast straight to ProductKeyType, so the values it
        /// returns must match the enum's members.
        /// </summary>
        [DllImport("pverify.dll", CharSet=CharSet.Ansi, EntryPoint="IsKeyValidd")]
        public static extern int IsKeyValidd(string key);

        /// <summary>
        /// Returns Nothing for a null key or one shorter than 28 characters without calling the
        /// native library. Any exception from the call, such as the DLL failing to load, also gives
        /// Nothing.
        /// </summary>
        public static ProductKeyType GetProductType(string key)
        {
            //Default: No product
            ProductKeyType productType = ProductKeyType.Nothing;

            try
            {
                //product keys are at least 28 chars.
                if (key != null && key.Length >= 28)
                    productType = (ProductKeyType) IsKeyValidd(key);
            }
            catch (Exception)
            {
                return ProductKeyType.Nothing;
            }

            return productType;
        }

        /// <summary>
        /// Checks the registry entries to determine what license obteNix has.
        /// </summary>
        public static ProductKeyType GetProductType()
        {
            //Used to search for a Product Key in the registry

            //Default: No product
            ProductKeyType productType = ProductKeyType.Nothing;

            // Exceptions from registry access, or from casting a non-string registry value, are
            // swallowed. The method then returns whatever productType held when the exception
            // occurred.
            try
            {
                /* CURRENT USER (HKEY_CURRENT_USER) */
                using (RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\wyUpdate"))
                {
                    //for the CURRENT USER
                    if (registryKey != null)
                    {
                        // A missing value comes back as null, which GetProductType(string) maps to
                        // Nothing.
                        string key = (string) registryKey.GetValue("Product Key", null);

                        productType = GetProductType(key);
                    }

                    /* HKEY_LOCAL_MACHINE */

                    //current user registry doesn't contain a license
                    if (registryKey == null || productType == 0)
                    {
                        // Reached only when the current-user subkey is missing or its key resolved
                        // to 0. If the machine subkey exists, its result replaces productType.
                        using (RegistryKey machineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\wyUpdate"))
                        {
                            //for LOCAL MACHINE
                            if (machineKey != null)
                            {
                                string key = (string) machineKey.GetValue("Product Key", null);

                                productType = GetProductType(key);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return productType;
        }

        /// <summary>
        /// Stores the key without checking it, in the current-user subkey that GetProductType()
        /// reads first. A failure is shown in an error dialog and is not thrown.
        /// </summary>
        public static void RegisterProduct(string ProductKey)
        {
            try
            {
                using (RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\wyUpdate"))
                {
                    registryKey.SetValue("Product Key", ProductKey, RegistryValueKind.String);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to register the product. Full error: \r\n\r\n" + ex.Message,
                                "Registration failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        
    }

    /// <summary>
    /// Null and empty strings sort first, and a string that starts with a non-alphanumeric
    /// character sorts before one that starts with an alphanumeric. Inside a string, digits sort
    /// before other characters, symbols sort before letters, letters compare case-insensitively,
    /// and digit runs compare by numeric value.
    /// </summary>
    public sealed class FilenameComparer
    {
        //compares strings containing numeric values where "abc2.txt" does come before "abc11.txt", and integers with leading zeros.
        [DllImport("shlwapi.dll",CharSet = CharSet.Unicode)]
        private static extern int StrCmpLogicalW(string x, string y);

        #region Custom (really hardcore) Compare method

        /// <summary>
        /// Example: "abc2.txt" vs "abc11.txt". The first three characters are equal, then both
        /// strings reach a digit run, and CompareNum sees 1 significant digit against 2 and returns
        /// -1, so "abc2.txt" comes first.
        /// </summary>
        public static int Compare(string s1, string s2)
        {
            if (s1 == null && s2 == null)
                return 0;
            if (s1 == null)
                return -1;
            if (s2 == null)
                return 1;

            if (s1.Length <= 0 && s2.Length <= 0)
                return 0;
            if (s1.Length <= 0)
                return -1;
            if (s2.Length <= 0)
                return 1;

            // A leading symbol wins over everything after it, so "_z" sorts before "a".
            bool b1 = Char.IsLetterOrDigit(s1[0]);
            bool b2 = Char.IsLetterOrDigit(s2[0]);

            if (b1 && !b2)
                return 1;

            if (!b1)
                if (b2)
                    return -1;

            // Both indexes normally advance together. CompareNum moves each one to the last digit
            // of its own run, so they drift apart when equal numbers have different counts of
            // leading zeros, as in "a007b" vs "a7c".
            int i1 = 0, i2 = 0;

            do
            {
                char c1 = s1[i1], c2 = s2[i2];

                b1 = Char.IsDigit(c1);
                b2 = Char.IsDigit(c2);

                if (!b1 && !b2)
                {
                    bool letter1 = Char.IsLetter(c1);
                    bool letter2 = Char.IsLetter(c2);

                    if (letter1 && letter2)
                    {
                        int result;

                        result = Char.ToUpper(c1).CompareTo(Char.ToUpper(c2));
                        if (result != 0)
                            return result;
                    }
                    else if (!letter1 && !letter2)
                    {
                        int result = c1.CompareTo(c2);
                        if (result != 0)
                            return result;
                    }
                    else if (letter1)
                        return 1;
                    else
                        return -1;
                }
                else if (b1 && b2)
                {
                    int result = CompareNum(s1, ref i1, s2, ref i2);
                    if (result != 0)
                        return result;
                }
                else if (b1)
                    return -1;
                else
                    return 1;

                i1++;
                i2++;

                // If both strings ended together they are equal. If only s1 ended, it is a prefix
                // of s2 and sorts first. Leaving the loop means s2 ended first, so s1 is longer
                // and gets 1.
                if (i1 >= s1.Length && i2 >= s2.Length)
                    return 0;
                if (i1 >= s1.Length)
                    return -1;
            } while (i2 < s2.Length);

            return 1;
        }

        /// <summary>
        /// Compares the digit runs at i1 and i2, ignoring leading zeros. It checks the count of
        /// significant digits first, then each digit in turn, and then the total run length, where
        /// more leading zeros sorts first. Example: "007" vs "7" has 1 significant digit on each
        /// side and the same digit, lengths 3 vs 1, so the result is -1.
        /// </summary>
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            int nzStart1 = i1, nzStart2 = i2; // nz = non zero
            int end1 = i1, end2 = i2;

            ScanNumEnd(s1, i1, ref end1, ref nzStart1);
            ScanNumEnd(s2, i2, ref end2, ref nzStart2);

            int start1 = i1;
            i1 = end1 - 1;
            int start2 = i2;
            i2 = end2 - 1;

            int nzLength1 = end1 - nzStart1;
            int nzLength2 = end2 - nzStart2;

            // A run with more significant digits is the larger number, so "9" (1 digit) sorts
            // before "10" (2 digits).
            if (nzLength1 < nzLength2)
                return -1;
            if (nzLength1 > nzLength2)
                return 1;

            // The significant lengths are equal here, so j2 stays inside s2's run while j1 walks
            // to i1, the last digit of s1's run. A run made only of zeros has length 0, and this
            // loop then runs zero times.
            for (int j1 = nzStart1, j2 = nzStart2; j1 <= i1; j1++, j2++)
            {
                int result = s1[j1].CompareTo(s2[j2]);
                if (result != 0)
                    return result;
            }

            int length1 = end1 - start1;
            int length2 = end2 - start2;

            if (length1 == length2)
                return 0;
            if (length1 > length2)
                return -1;

            return 1;
        }

        /// <summary>
        /// Sets end to the index just past the digit run and nzStart to its first non-zero digit,
        /// or to end if every digit is zero. Example: "a0012b" with start 1 gives nzStart 3 and end
        /// 5. It is only called when s[start] is a digit.
        /// </summary>
        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;
            while (Char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                    nzStart++;
                else countZeros = false;

                end++;
                // Stopping here keeps Char.IsDigit(s, end) from being called with end equal to
                // s.Length.
                if (end >= s.Length)
                    break;
            }
        }

        #endregion
    }

    /// <summary>
    /// All trial state sits in public fields as encrypted bytes. UseTrial starts the trial,
    /// GetTrialDaysLeft reports on it, and ApplyTrialExtension moves its start date.
    /// </summary>
    public class Trial
    {
        public const int MajorTrialVersion = 1;
        public const int TrialTotalDays = 21;

        /// <summary>
        /// A value below MajorTrialVersion makes GetTrialDaysLeft reset the stored trial before it
        /// counts.
        /// </summary>
        public int VersionFrom;

        public byte[] EncryptedDate, EncryptedDaysUsed;

        /// <summary>
        /// IDs of extensions already applied. ApplyTrialExtension rejects an ID whose leading bytes
        /// match any of these.
        /// </summary>
        public List<byte[]> ExtensionsUsed;

        /// <summary>
        /// When false, EncryptedDaysUsed is read as a day count and turned into a start date. When
        /// true, EncryptedDate is read directly as the start date.
        /// </summary>
        public bool ContinuousDays;

        /// <summary>
        /// ExtensionsUsed and ContinuousDays are left as they are. Until UseTrial runs again,
        /// GetTrialDaysLeft reports the full 21 days.
        /// </summary>
        public void ResetTrial()
        {
            EncryptedDate = null;
            EncryptedDaysUsed = null;
            VersionFrom = MajorTrialVersion;
        }

        /// <summary>
        /// Returns a value clamped at 0. TimeSpan.Days truncates, so 2.9 elapsed days count as 2.
        /// Example: a start date 5 days ago gives 21 - 5 = 16, and 25 days ago gives 0.
        /// </summary>
        public int GetTrialDaysLeft()
        {
            if (VersionFrom < MajorTrialVersion)
            {
                ResetTrial();
            }

            // A trial that UseTrial has not started yet still has every day left.
            if (EncryptedDaysUsed == null || EncryptedDate == null)
                return TrialTotalDays;

            DateTime trialDate;

            //if we're not using 'continuous' days, convert the days used into a start date
            if (!ContinuousDays)
            {
                // ToInt16 reads only the first two bytes of the decrypted array.
                short daysUsed = BitConverter.ToInt16(Decrypt(EncryptedDaysUsed), 0);

                //convert the days into a start date
                trialDate = DateTime.Now.Subtract(new TimeSpan(daysUsed, 0, 0, 0));

                //save the date so we don't have to calculate it again
                EncryptedDate = Encrypt(BitConverter.GetBytes(trialDate.ToBinary()));
                EncryptedDaysUsed = Encrypt(BitConverter.GetBytes(TrialTotalDays));
            }
            else
            {
                //retrieve the trial's start date
                trialDate = DateTime.FromBinary(BitConverter.ToInt64(Decrypt(EncryptedDate), 0));
            }

            //calculate how many days have passed since the trials start
            TimeSpan daysUsed2 = DateTime.Now.Subtract(trialDate);

            return Math.Max(TrialTotalDays - daysUsed2.Days, 0);
        }

        /// <summary>
        /// Only the first call records the start date. Later calls do nothing while EncryptedDate
        /// is set.
        /// </summary>
        public void UseTrial()
        {
            if (EncryptedDate == null)
            {
                EncryptedDate = Encrypt(BitConverter.GetBytes(DateTime.Now.ToBinary()));
                EncryptedDaysUsed = Encrypt(BitConverter.GetBytes(TrialTotalDays));
            }
        }

        #region Extensions

        /// <summary>
        /// Expects "TrialExt:&lt;base64 id&gt;-&lt;base64 data&gt;". Returns false for a wrong
        /// prefix, a missing dash, a reused ID, an ID date that is not in the future, or a failed
        /// check byte. Malformed base64 throws instead of returning false.
        /// </summary>
        public bool ApplyTrialExtension(string extension)
        {
            //strip out any trailing spaces
            extension = extension.Trim();

            //check that the extension begins with "TrialExt:" (case-insensitive)
            int dashIndex = extension.IndexOf(':');

            // The prefix is compared case-insensitively, so "trialext:" is accepted too.
            if (dashIndex == -1 || !extension.Substring(0, dashIndex).Equals("TrialExt", StringComparison.CurrentCultureIgnoreCase))
                return false;

            extension = extension.Substring(dashIndex + 1);

            //find the dash char:
            dashIndex = extension.IndexOf('-');

            if (dashIndex == -1)
                return false;

            byte[] attemptedId = Convert.FromBase64String(extension.Substring(0, dashIndex));

            //check the extensions that the trial (already) has
            if (ExtensionsUsed != null)
            {
                // Compares byte by byte over the stored ID's length. A match on the last byte
                // means the code was already used.
                foreach (byte[] curExt in ExtensionsUsed)
                {
                    for (int i = 0; i < curExt.Length; i++)
                    {
                        if (attemptedId[i] != curExt[i])
                            break;

                        if (i == curExt.Length - 1)
                            return false;
                    }
                }
            }

            //get start date:
            long ticks = BitConverter.ToInt64(Decrypt(attemptedId), 0);

            // The ID decrypts to a DateTime. The extension is accepted only while that moment is
            // still ahead of now, so it acts as an expiry.
            TimeSpan daysAgo = DateTime.Now.Subtract(DateTime.FromBinary(ticks));

            if (daysAgo.TotalDays > 0)
            {
                return false;
            }

            String data = extension.Substring(dashIndex + 1);

            // The low 32 bits of the decrypted data hold the days granted. Bits 32–39 must equal
            // the low byte of the ID's ticks.
            long extTicks = BitConverter.ToInt64(Decrypt(Convert.FromBase64String(data)), 0);

            //don't allow hackers to to extended trials
            if ((extTicks & 0xFF00000000) != ((ticks & 0xFF) << 32))
                return false;

            extTicks &= 0xFFFFFFFF; // get rid of the hashtag

            //Calculate new trial date
            DateTime newTrialDate = DateTime.Now.Subtract(new TimeSpan(TrialTotalDays - (int) extTicks, 0, 0, 0));
            // The start becomes now minus (21 - granted days). Example: 10 granted puts the start
            // 11 days ago, so 21 - 11 = 10 days are left. GetTrialDaysLeft reads this field only
            // when ContinuousDays is true.
            EncryptedDate = Encrypt(BitConverter.GetBytes(newTrialDate.ToBinary()));

            //add the ID to the end
            if (ExtensionsUsed == null)
                ExtensionsUsed = new List<byte[]>();

            ExtensionsUsed.Add(attemptedId);

            return true;
        }

        #endregion

        /// <summary>
        /// Encrypt and Decrypt share this key. Changing it makes every previously stored value
        /// undecryptable.
        /// </summary>
        private static readonly byte[] Key =
            new byte[]
                {
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                };

        /// <summary>
        /// Shared IV. Encrypt and Decrypt must use the same one.
        /// </summary>
        private static readonly byte[] IV =
            new byte[]
                {
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                };

        /// <summary>
        /// The CryptoStream must be disposed before ToArray so the final padded block is written.
        /// ToArray still works on the MemoryStream after the CryptoStream closes it.
        /// </summary>
        private static byte[] Encrypt(byte[] clearData)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                using (CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(clearData, 0, clearData.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Mirrors Encrypt by writing through a decryptor. Bytes encrypted with another key, or
        /// with bad padding, throw a CryptographicException.
        /// </summary>
        private static byte[] Decrypt(byte[] cipherData)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                using (CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(cipherData, 0, cipherData.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Built from TrialTotalDays so the wording follows that constant.
        /// </summary>
        public static string ExpiredDescription
        {
            get
            {
                return "The " + TrialTotalDays +
                       "-day trial of obteNix has expired. If you need more time to evaluate obteNix you can request additional days by e-mailing us at support@vendor.example.";
            }
        }
    }
}
