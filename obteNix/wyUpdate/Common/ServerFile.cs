using System;
using System.Collections.Generic;
using System.IO;

namespace wyUpdate.Common
{
    /// <summary>
    /// The server file: the newest version and, per update, the version it updates from with
    /// its download sites, size and checksum (or signature).
    /// </summary>
    public class ServerFile
    {
        public List<VersionChoice> VersionChoices = new List<VersionChoice>();

        public string NewVersion;
        public string MinClientVersion;
        public string NoUpdateToLatestLinkText;
        public string NoUpdateToLatestLinkURL;

        const string HeaderText = "IUSDFV2";

        const byte NewVersionId = 0x01;
        const byte MinClientVersionId = 0x02;
        const byte NoUpdateToLatestLinkTextId = 0x03;
        const byte NoUpdateToLatestLinkURLId = 0x04;
        const byte ChoiceStart = 0x8B;
        const byte ChoiceEnd = 0x9A;
        const byte EndOfFile = 0xFF;

        // the ids inside a version choice block (0x8B ... 0x9A)
        const byte VersionId = 0x01;
        const byte ChangesId = 0x02;
        const byte FileSiteId = 0x03; // one per site
        const byte InstallingToId = 0x04;
        const byte FileSizeId = 0x05;
        const byte Adler32Id = 0x06;
        const byte SignedSHA1HashId = 0x07;

        /// <summary>
        /// Writes the header "IUSDFV2", the fields, one block per version choice and 0xFF,
        /// replacing any file of that name.
        /// </summary>
        public void Save(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                WriteFiles.WriteHeader(fs, HeaderText);

                WriteFiles.WriteString(fs, NewVersionId, NewVersion);
                WriteFiles.WriteString(fs, MinClientVersionId, MinClientVersion);
                WriteFiles.WriteString(fs, NoUpdateToLatestLinkTextId, NoUpdateToLatestLinkText);
                WriteFiles.WriteString(fs, NoUpdateToLatestLinkURLId, NoUpdateToLatestLinkURL);

                foreach (VersionChoice choice in VersionChoices)
                    WriteVersionChoice(fs, choice);

                fs.WriteByte(EndOfFile);
            }
        }

        static void WriteVersionChoice(Stream fs, VersionChoice choice)
        {
            fs.WriteByte(ChoiceStart);

            WriteFiles.WriteString(fs, VersionId, choice.Version);
            WriteFiles.WriteString(fs, ChangesId, choice.Changes);

            foreach (string site in choice.FileSites)
                WriteFiles.WriteString(fs, FileSiteId, site);

            WriteFiles.WriteInt(fs, InstallingToId, (int)choice.InstallingTo);
            WriteFiles.WriteLong(fs, FileSizeId, choice.FileSize);

            // the builder sets either the signature or the checksum
            if (choice.SignedSHA1Hash != null)
                WriteFiles.WriteByteArray(fs, SignedSHA1HashId, choice.SignedSHA1Hash);
            else
                WriteFiles.WriteLong(fs, Adler32Id, choice.Adler32);

            fs.WriteByte(ChoiceEnd);
        }
    }

    /// <summary>
    /// One update listed in the server file: it updates from Version to the server file's
    /// NewVersion.
    /// </summary>
    public class VersionChoice
    {
        public string Version;
        public string Changes;
        public List<string> FileSites = new List<string>();
        public InstallingTo InstallingTo;
        public long FileSize;
        public long Adler32;
        public byte[] SignedSHA1Hash;
    }
}
