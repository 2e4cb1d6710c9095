using System;
using System.Collections.Generic;
using System.Reflection;

namespace wyUpdate.Common
{
    /// <summary>
    /// Version strings such as "1.0", "1.0.1" or "1.1 beta 2". A version is read as a list of
    /// parts: runs of digits (numbers) and runs of letters (words); anything else only separates
    /// parts.
    /// </summary>
    public static class VersionTools
    {
        // words ranked before any other word, in this order
        static readonly string[] PreReleaseWords = { "alpha", "beta", "rc" };

        /// <summary>
        /// Compares two versions part by part: numbers by value, words case-insensitively with
        /// alpha &lt; beta &lt; rc &lt; other words. A word marks a pre-release of what comes
        /// before it, so at the same place a word sorts below the end of the version and the end
        /// sorts below a number: "1.0 beta 2" &lt; "1.0" &lt; "1.0.1" &lt; "1.1 alpha".
        /// Returns -1, 0 or 1.
        /// </summary>
        public static int Compare(string versionA, string versionB)
        {
            List<string> a = Split(versionA);
            List<string> b = Split(versionB);

            for (int i = 0; i < a.Count || i < b.Count; i++)
            {
                if (i == a.Count)
                    return IsNumber(b[i]) ? -1 : 1;

                if (i == b.Count)
                    return IsNumber(a[i]) ? 1 : -1;

                int result = ComparePart(a[i], b[i]);

                if (result != 0)
                    return result;
            }

            return 0;
        }

        /// <summary>
        /// The version of the assembly that holds this code, e.g. "1.2.0.0".
        /// </summary>
        public static string FromExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Proposes the version after this one by adding 1 to its last number, keeping the rest:
        /// "1.0" gives "1.1", "1.1 beta 1" gives "1.1 beta 2", "1.9" gives "1.10". A version
        /// without a number gets ".1" added ("" gives "1").
        /// </summary>
        public static string VersionPlusPlus(string version)
        {
            if (string.IsNullOrEmpty(version))
                return "1";

            int end = version.Length - 1;

            while (end >= 0 && !IsDigit(version[end]))
                end--;

            if (end < 0)
                return version + ".1";

            char[] chars = version.ToCharArray();
            int i = end;

            // add 1 with carry, e.g. "099" -> "100"
            for (; i >= 0 && IsDigit(chars[i]); i--)
            {
                if (chars[i] != '9')
                {
                    chars[i]++;
                    return new string(chars);
                }

                chars[i] = '0';
            }

            // every digit was a 9: put a 1 in front of the number
            return new string(chars, 0, i + 1) + "1" + new string(chars, i + 1, chars.Length - i - 1);
        }

        static List<string> Split(string version)
        {
            List<string> parts = new List<string>();

            if (version == null)
                return parts;

            int i = 0;

            while (i < version.Length)
            {
                int start = i;

                if (IsDigit(version[i]))
                {
                    while (i < version.Length && IsDigit(version[i]))
                        i++;
                }
                else if (char.IsLetter(version[i]))
                {
                    while (i < version.Length && char.IsLetter(version[i]))
                        i++;
                }
                else
                {
                    i++;
                    continue;
                }

                parts.Add(version.Substring(start, i - start));
            }

            return parts;
        }

        static int ComparePart(string a, string b)
        {
            bool numA = IsNumber(a), numB = IsNumber(b);

            if (numA && numB)
            {
                // compare as numbers of any length: drop leading zeros, the longer is larger
                a = a.TrimStart('0');
                b = b.TrimStart('0');

                if (a.Length != b.Length)
                    return a.Length < b.Length ? -1 : 1;

                return Math.Sign(string.CompareOrdinal(a, b));
            }

            if (numA != numB)
                return numA ? 1 : -1;

            int rankA = WordRank(a), rankB = WordRank(b);

            if (rankA != rankB)
                return rankA < rankB ? -1 : 1;

            return Math.Sign(string.Compare(a, b, StringComparison.OrdinalIgnoreCase));
        }

        static int WordRank(string word)
        {
            for (int i = 0; i < PreReleaseWords.Length; i++)
            {
                if (string.Equals(word, PreReleaseWords[i], StringComparison.OrdinalIgnoreCase))
                    return i;
            }

            return PreReleaseWords.Length;
        }

        static bool IsNumber(string part)
        {
            return IsDigit(part[0]);
        }

        static bool IsDigit(char c)
        {
            return c >= '0' && c <= '9';
        }
    }
}
