using System;
using System.IO;
using System.Diagnostics;
using wyUpdate.Common;
using System.Windows.Forms;
using System.Collections;

namespace obteNix
{
    public enum FileFolderType
    {
        Folder = 0,
        File = 1
    }

    public class FileFolderInfo
    {
        public string Name;
        public FileFolderType Type;
        public string CompletePath;
        public bool IsSelected;
        public bool IsExpanded;

        public ShortcutInfo ShortcutInfo;

        public bool RegisterCOM;
        public bool ExecuteFile;
        public bool ExecuteBefore;
        public string ReturnCodeExceptions;
        public string CommandLineSwitch;
        public ProcessWindowStyle StartStyle;
        public ElevationType ElevationType;
        public bool WaitForExecution = true;
        public bool RollbackOnNonZeroRet = true;

        public FileFolderInfo()
        {
        }

        public FileFolderInfo(string name, FileFolderType type)
        {
            Name = name;
            Type = type;
        }

        public static FileFolderInfo LoadFromStream(Stream fs)
        {
            FileFolderInfo fi = new FileFolderInfo();

            for (byte propertyId = (byte) fs.ReadByte();
                 !ReadFiles.ReachedEndByte(fs, propertyId, 0x9A) &&
                 propertyId != 0x9B;
                 propertyId = (byte) fs.ReadByte())
            {
                switch (propertyId)
                {
                    case 0x42:
                        fi.Type =
                            (FileFolderType)
                            Enum.Parse(typeof (FileFolderType), ReadFiles.ReadDeprecatedString(fs), true);
                        break;
                    case 0x51:
                        fi.Type = (FileFolderType) ReadFiles.ReadInt(fs);
                        break;
                    case 0x43:
                        fi.Name = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 0x44:
                        fi.CompletePath = ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case 0x45:
                        fi.ExecuteBefore = ReadFiles.ReadBool(fs);
                        break;
                    case 0x46:
                        fi.ExecuteFile = ReadFiles.ReadBool(fs);
                        break;
                    case 0x47:
                        fi.WaitForExecution = ReadFiles.ReadBool(fs);
                        break;
                    case 0x05:
                        fi.RollbackOnNonZeroRet = ReadFiles.ReadBool(fs);
                        break;
                    case 0x06:
                        fi.ReturnCodeExceptions = ReadFiles.ReadString(fs);
                        break;
                    case 0x48:
                        fi.CommandLineSwitch = ReadFiles.ReadDeprecatedString(fs);
                        break;
                    case 0x4A:
                        fi.StartStyle = (ProcessWindowStyle) ReadFiles.ReadInt(fs);
                        break;
                    case 0x4E:
                        fi.ElevationType = (ElevationType) ReadFiles.ReadInt(fs);
                        break;
                    case 0x49:
                        fi.IsExpanded = ReadFiles.ReadBool(fs);
                        break;
                    case 0x50:
                        fi.IsSelected = ReadFiles.ReadBool(fs);
                        break;
                    case 0x55:
                        fi.RegisterCOM = ReadFiles.ReadBool(fs);
                        break;
                    case 0x8D:
                        fi.ShortcutInfo = ShortcutInfo.LoadFromStream(fs);
                        break;
                    default:
                        ReadFiles.SkipField(fs, propertyId);
                        break;
                }
            }

            return fi;
        }

        public void SaveToStream(Stream fs)
        {
            WriteFiles.WriteInt(fs, 0x51, (int) Type);
            WriteFiles.WriteDeprecatedString(fs, 0x43, Name);

            if (Type == FileFolderType.File)
            {
                if (ShortcutInfo == null)
                {
                    WriteFiles.WriteDeprecatedString(fs, 0x44, CompletePath);
                    WriteFiles.WriteBool(fs, 0x46, ExecuteFile);
                    WriteFiles.WriteBool(fs, 0x45, ExecuteBefore);
                    WriteFiles.WriteBool(fs, 0x47, WaitForExecution);

                    if (WaitForExecution)
                    {
                        WriteFiles.WriteBool(fs, 0x05, RollbackOnNonZeroRet);

                        if (RollbackOnNonZeroRet)
                            WriteFiles.WriteString(fs, 0x06, ReturnCodeExceptions);
                    }

                    if (!String.IsNullOrEmpty(CommandLineSwitch))
                        WriteFiles.WriteDeprecatedString(fs, 0x48, CommandLineSwitch);

                    if (ExecuteFile)
                        WriteFiles.WriteInt(fs, 0x4A, (int) StartStyle);

                    if (ElevationType != ElevationType.NoElevation)
                        WriteFiles.WriteInt(fs, 0x4E, (int) ElevationType);

                    if (RegisterCOM)
                        WriteFiles.WriteBool(fs, 0x55, true);
                }
                else
                {
                    ShortcutInfo.SaveToStream(fs, false);
                }
            }

            if (IsExpanded)
                WriteFiles.WriteBool(fs, 0x49, true);

            if (IsSelected)
                WriteFiles.WriteBool(fs, 0x50, true);
        }

        public static int Compare(FileFolderInfo info1, FileFolderInfo info2)
        {
            if (info1.Type == info2.Type)
                return FilenameComparer.Compare(info1.Name, info2.Name);

            return (info1.Type == FileFolderType.File && info2.Type == FileFolderType.Folder) ? 1 : -1;
        }

        public static int Compare(FileFolderInfo info1, FileFolderType type2, string name2)
        {
            if (info1.Type == type2)
                return FilenameComparer.Compare(info1.Name, name2);

            return (info1.Type == FileFolderType.File && type2 == FileFolderType.Folder) ? 1 : -1;
        }
    }

    public class FilesNodeSorter : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            FileFolderInfo item1 = (FileFolderInfo) ((TreeNode) x).Tag;
            FileFolderInfo item2 = (FileFolderInfo) ((TreeNode) y).Tag;

            return FileFolderInfo.Compare(item1, item2);
        }
    }
}
