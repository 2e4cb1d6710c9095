using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace wyUpdate.Common
{
    /// <summary>
    /// One file of an update (or of client.wyc). Filename is the file on this machine,
    /// RelativePath its place in the update (e.g. "base\app.exe"). DeltaPatchRelativePath holds the
    /// old file while the builder makes the patch, then the patch's place in the update.
    /// </summary>
    public class UpdateFile
    {
        public string Filename;
        public string RelativePath;
        public string DeltaPatchRelativePath;
        public long NewFileAdler32;

        public bool DeleteFile;

        public bool Execute;
        public bool ExBeforeUpdate;
        public string CommandLineArgs;
        public bool WaitForExecution;
        public bool RollbackOnNonZeroRet;
        public List<int> RetExceptions;
        public ProcessWindowStyle ProcessWindowStyle;
        public ElevationType ElevationType;

        public COMRegistration RegisterCOMDll;

        public bool IsNETAssembly;
        public CPUVersion CPUVersion;
        public FrameworkVersion FrameworkVersion;

        public UpdateFile()
        {
        }

        public UpdateFile(string filename, string relativePath)
        {
            Filename = filename;
            RelativePath = relativePath;
        }

        /// <summary>
        /// Parses a comma-separated list of integers such as "4, 15, 3674". Empty entries are
        /// ignored (so "" gives an empty list); anything else that is not an integer throws.
        /// </summary>
        public static List<int> StringToIntList(string str)
        {
            List<int> ints = new List<int>();

            foreach (string part in str.Split(','))
            {
                string trimmed = part.Trim();

                if (trimmed.Length != 0)
                    ints.Add(int.Parse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture));
            }

            return ints;
        }
    }
}
