/*
 * Holds a client configuration and packs it, together with a list of files, into a zip archive.
 * The configuration covers product names, server sites, header appearance, languages, signing key
 * and password. The public SaveClientFile adds each file under its relative path, then adds an
 * "iuclient.iuc" entry. The private SaveClientFile serializes that entry in memory as a header,
 * then fields tagged with one byte each, then a 0xFF end marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Ionic.Zip;
using System.Text;
namespace wyUpdate.Common
{
    public class ClientFile
    {
        /// <summary>
        /// An explicit GUID. Only this value, never the one derived from ProductName, is written to
        /// the client file.
        /// </summary>
        private string m_GUID;

        /// <summary>
        /// SaveClientFile casts every value to LanguageCulture, so a value of any other type
        /// throws.
        /// </summary>
        public Hashtable Languages = new Hashtable();


        //Optional: Displayed to user by default, but can be specified by program:
        public  string InstalledVersion;
        public string CompanyName;
        public string ProductName;

        //which client is currently being updated
        public UpdateOn CurrentlyUpdating = UpdateOn.DownloadingUpdate;

        //GUID default is: ProductName (strip InvalidFilenameCharacters)
        public string GUID
        {
            get
            {
                // Example: ProductName "My:App" becomes "MyApp", because ':' is an invalid
                // filename character. The result is not stored, so it is rebuilt on each get, and
                // a null ProductName gives null.
                if (string.IsNullOrEmpty(m_GUID))
                {
                    char[] IllegalChars = Path.GetInvalidFileNameChars();

                    if (ProductName != null && ProductName.IndexOfAny(IllegalChars) != -1)
                    {
                        List<char> invalid = new List<char>(IllegalChars);

                        StringBuilder sb = new StringBuilder(ProductName.Length - 1);

                        for (int i = 0; i < ProductName.Length; i++)
                            if (invalid.IndexOf(ProductName[i]) == -1)
                                sb.Append(ProductName[i]);
                        return sb.ToString();
                    }
                    return ProductName;
                }
                return m_GUID;
            }
            set { m_GUID = value; }
        }

        /// <summary>
        /// Each site is written as tag 0x04 in list order.
        /// </summary>
        public List<string> ServerFileSites = new List<string>(1);

        /// <summary>
        /// Each site is written as tag 0x09 in list order.
        /// </summary>
        public List<string> ClientServerSites = new List<string>(1);

        public ImageAlign HeaderImageAlign;
        public string HeaderTextColorName; //Named color, i.e: White
        /// <summary>
        /// Always written as int tag 0x12, including the default of -1.
        /// </summary>
        public int HeaderTextIndent = -1;
        public bool HideHeaderDivider;

        //Images to show on 'initial screen' or 'header'
        public Image TopImage, SideImage;
        /// <summary>
        /// Only these filenames are serialized, never the Image objects.
        /// </summary>
        public string TopImageFilename, SideImageFilename;


        public bool CloseOnSuccess;

        public string CustomWyUpdateTitle;

        public string PublicSignKey;

        
         /// <summary>
        /// Compresses an extended version of the client app and the client file to outputFilename, (be sure you include any extra files your executable may have)
        /// </summary>
        public void SaveClientFile(List<UpdateFile> files, string outputFilename)
        {
            // Any failure is rethrown as a new Exception whose message starts with the output
            // file's name and then gives the original message.
            try
            {
                if (File.Exists(outputFilename))
                    File.Delete(outputFilename);

                //this only gets executed if outputFilename doesn't exist (or if it was just deleted)
                //create a new zip file
                using (ZipFile zf = new ZipFile(outputFilename))
                {
                    //allow for files with UTF8 filenames
                    zf.AlternateEncoding = Encoding.UTF8;
                    // UTF-8 is used only for entry names that the default encoding cannot hold.
                    zf.AlternateEncodingUsage = ZipOption.AsNecessary;

                    //compression level = 7
                    zf.CompressionLevel = Ionic.Zlib.CompressionLevel.Level7;

                    //Add the files
                    ZipEntry ze;
                    for (int i = 0; i < files.Count; i++)
                    {
                        // An empty directory path is passed, then FileName is overwritten, so the
                        // entry's archive path is the file's RelativePath. The timestamp comes
                        // from the file on disk.
                        ze = zf.AddFile(files[i].Filename, "");
                        ze.FileName = files[i].RelativePath;
                        ze.LastModified = File.GetLastWriteTime(files[i].Filename);
                    }

                    //Add client file (modified)
                    using (Stream st = SaveClientFile())
                    {
                        // The stream must stay open until zf.Save reads it, which is why Save is
                        // called inside this using block.
                        ze = zf.AddEntry("iuclient.iuc", st);
                        ze.LastModified = DateTime.Now;

                        zf.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Path.GetFileName(outputFilename) + ". \r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns a MemoryStream rewound to position 0, and the caller owns it. On failure the
        /// stream is disposed and the exception is rethrown.
        /// </summary>
        private Stream SaveClientFile()
        {
            //this is called from SaveClientFile(List<UpdateFile> files, string outputFilename)

            MemoryStream memStream = new MemoryStream();

            const string HeaderText = "IUCDFV2";

            try
            {
                WriteFiles.WriteHeader(memStream, HeaderText);

                #region Write client file data
                // Optional fields are skipped when they are empty or false. GUID (tag 0x0A) is
                // written only when it was set explicitly.
                WriteFiles.WriteDeprecatedString(memStream, 0x01, CompanyName);

                WriteFiles.WriteDeprecatedString(memStream, 0x02, ProductName);

                if (m_GUID != null)
                    WriteFiles.WriteString(memStream, 0x0A, m_GUID);

                WriteFiles.WriteDeprecatedString(memStream, 0x03, InstalledVersion);

                foreach (string site in ServerFileSites)
                    WriteFiles.WriteDeprecatedString(memStream, 0x04, site);

                foreach (string site in ClientServerSites)
                    WriteFiles.WriteDeprecatedString(memStream, 0x09, site);

                WriteFiles.WriteDeprecatedString(memStream, 0x11, HeaderImageAlign.ToString());
                WriteFiles.WriteInt(memStream, 0x12, HeaderTextIndent);

                if (!string.IsNullOrEmpty(HeaderTextColorName))
                    WriteFiles.WriteDeprecatedString(memStream, 0x13, HeaderTextColorName);

                if (!string.IsNullOrEmpty(TopImageFilename))
                    WriteFiles.WriteDeprecatedString(memStream, 0x14, TopImageFilename);

                if (!string.IsNullOrEmpty(SideImageFilename))
                    WriteFiles.WriteDeprecatedString(memStream, 0x15, SideImageFilename);

                // Each culture is written as tag 0x18, followed by its filename as tag 0x16 only
                // when one is set, so a 0x16 field belongs to the 0x18 just before it.
                foreach (LanguageCulture lc in Languages.Values)
                {
                    WriteFiles.WriteDeprecatedString(memStream, 0x18, lc.Culture);

                    if (!string.IsNullOrEmpty(lc.Filename))
                        WriteFiles.WriteDeprecatedString(memStream, 0x16, lc.Filename);
                }

                if (HideHeaderDivider)
                    WriteFiles.WriteBool(memStream, 0x17, true);

                if (CloseOnSuccess)
                    WriteFiles.WriteBool(memStream, 0x19, true);

                if (!string.IsNullOrEmpty(CustomWyUpdateTitle))
                    WriteFiles.WriteString(memStream, 0x1A, CustomWyUpdateTitle);

                if (!string.IsNullOrEmpty(PublicSignKey))
                    WriteFiles.WriteString(memStream, 0x1B, PublicSignKey);

                if (!string.IsNullOrEmpty(UpdatePassword))
                    WriteFiles.WriteString(memStream, 0x1C, UpdatePassword);

                //end of file marker
                memStream.WriteByte(0xFF);
                #endregion

                // Rewinds the stream so the zip entry reads it from the start.
                memStream.Position = 0; //go back to beginning
            }
            catch (Exception)
            {
                memStream.Dispose();
                throw;
            }

            return memStream;
        }

        /// <summary>
        /// Written as tag 0x1C only when it is non-empty.
        /// </summary>
        public string UpdatePassword;
    }
}
