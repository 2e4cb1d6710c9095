using System;
using System.IO;

namespace wyUpdate.Common
{
    /// <summary>
    /// A shortcut that an update creates. Path and WorkingDirectory may hold variables such as
    /// %basedir%. RelativeOutputPath is where the shortcut goes (e.g. "comdesktop\App.lnk"); the
    /// builder sets it when it adds the shortcut to an update.
    /// </summary>
    public class ShortcutInfo : ICloneable
    {
        public string Path;
        public string WorkingDirectory;
        public string Description;
        public string RelativeOutputPath;
        public WindowStyle WindowStyle = WindowStyle.ShowNormal;

        // Stream layout: 0x8D, the fields below, then 0x9A.
        const byte StartMarker = 0x8D;
        const byte EndMarker = 0x9A;

        const byte PathId = 0x01;
        const byte WorkingDirectoryId = 0x02;
        const byte DescriptionId = 0x03;
        const byte WindowStyleId = 0x04;
        const byte RelativeOutputPathId = 0x05;

        /// <summary>
        /// Reads the fields of a shortcut whose 0x8D start byte the caller has already read, up to
        /// and including the 0x9A end byte.
        /// </summary>
        public static ShortcutInfo LoadFromStream(Stream fs)
        {
            ShortcutInfo si = new ShortcutInfo();

            for (byte b = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, b, EndMarker); b = (byte)fs.ReadByte())
            {
                switch (b)
                {
                    case PathId:
                        si.Path = ReadFiles.ReadString(fs);
                        break;
                    case WorkingDirectoryId:
                        si.WorkingDirectory = ReadFiles.ReadString(fs);
                        break;
                    case DescriptionId:
                        si.Description = ReadFiles.ReadString(fs);
                        break;
                    case WindowStyleId:
                        si.WindowStyle = (WindowStyle)ReadFiles.ReadInt(fs);
                        break;
                    case RelativeOutputPathId:
                        si.RelativeOutputPath = ReadFiles.ReadString(fs);
                        break;
                    default:
                        ReadFiles.SkipField(fs, b);
                        break;
                }
            }

            return si;
        }

        /// <summary>
        /// Writes the 0x8D start byte, the fields and the 0x9A end byte. RelativeOutputPath is
        /// written only with saveRelativePath (the update details); the project file leaves it out.
        /// </summary>
        public void SaveToStream(Stream fs, bool saveRelativePath)
        {
            fs.WriteByte(StartMarker);

            WriteFiles.WriteString(fs, PathId, Path);
            WriteFiles.WriteString(fs, WorkingDirectoryId, WorkingDirectory);
            WriteFiles.WriteString(fs, DescriptionId, Description);
            WriteFiles.WriteInt(fs, WindowStyleId, (int)WindowStyle);

            if (saveRelativePath)
                WriteFiles.WriteString(fs, RelativeOutputPathId, RelativeOutputPath);

            fs.WriteByte(EndMarker);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
