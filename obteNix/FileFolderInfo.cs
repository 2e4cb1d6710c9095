/*
 * Models one entry of a project's file tree, either a file or a folder, with its per-file run,
 * rollback, elevation and COM registration settings. LoadFromStream and SaveToStream read and
 * write it as marker-tagged fields, and SaveToStream leaves out fields that the loader's defaults
 * already cover. The static Compare overloads order entries with folders first, then by name.
 * FilesNodeSorter applies that order to tree nodes through their Tag. A toolstrip renderer that
 * draws no border and a plain control-coloured background is also defined here.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using wyUpdate.Common;

namespace obteNix
{
    public class FileFolderInfo : ICloneable
    {
        public string Name;
        public FileFolderType Type;
        public string CompletePath;
        public ShortcutInfo ShortcutInfo;
        /// <summary>
        /// These editor-state flags are only written when true, so on load a missing marker leaves
        /// them false.
        /// </summary>
        public bool IsSelected, IsExpanded;

        public bool RegisterCOM;

        //execute file settings
        public bool ExecuteFile;
        public bool ExecuteBefore;
        /// <summary>
        /// Defaults to true, and the loader keeps this default when no WaitForExecution marker is
        /// present.
        /// </summary>
        public bool WaitForExecution = true;
        /// <summary>
        /// Only saved when WaitForExecution is true, so a non-waiting entry reloads with this back
        /// at its default of true.
        /// </summary>
        public bool RollbackOnNonZeroRet = true;
        /// <summary>
        /// Only saved when both WaitForExecution and RollbackOnNonZeroRet are true.
        /// </summary>
        public string ReturnCodeExceptions;
        public string CommandLineSwitch;
        /// <summary>
        /// Only saved when ExecuteFile is true.
        /// </summary>
        public ProcessWindowStyle StartStyle;
        /// <summary>
        /// Not saved when it equals SameAswyUpdate, so an absent marker loads as
        /// default(ElevationType).
        /// </summary>
        public ElevationType ElevationType;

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
            // Starts from a fresh instance, so every field without a marker in the stream keeps
            // its initializer or default value.
            FileFolderInfo info = new FileFolderInfo();

            // Each byte read is a field marker, and the matching reader consumes that field's
            // value, which moves the stream to the next marker. Reading stops at the sub-block end
            // marker or at byte 0x9B.
            for (byte b = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, b, ((byte)ProjectFileStreamMarkers.SubBlockEnd)) && b != 0x9B; b = (byte)fs.ReadByte())
            {
                switch (b)
                {
                    case (int)ProjectFileStreamMarkers.ChildObsoleteFileFolderType:
                        // Older streams hold the type as its enum name. Enum.Parse matches it
                        // ignoring case and throws if the name is not a member of FileFolderType.
                        info.Type = (FileFolderType)Enum.Parse(typeof(FileFolderType), ReadFiles.ReadDeprecatedString(fs), true);
                        break;

                    case (int)ProjectFileStreamMarkers.ChildFileFolderType:
                        // The current form stores the type as its integer value, and this is what
                        // SaveToStream writes.
                        info.Type = (FileFolderType)ReadFiles.ReadInt(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ChildName:
                        info.Name = ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ChildCompletePath:
                        info.CompletePath = ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ExecuteBefore:
                        info.ExecuteBefore = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ExecuteFile:
                        info.ExecuteFile = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.WaitForExecution:
                        info.WaitForExecution = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.RollbackOnNonZeroRet:
                        info.RollbackOnNonZeroRet = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ReturnCodeExceptions:
                        info.ReturnCodeExceptions = ReadFiles.ReadString(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.CommandLineSwitch:
                        info.CommandLineSwitch = ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.StartStyle:
                        info.StartStyle = (ProcessWindowStyle)ReadFiles.ReadInt(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ElevationType:
                        info.ElevationType = (ElevationType)ReadFiles.ReadInt(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.IsExpanded:
                        info.IsExpanded = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.IsSelected:
                        info.IsSelected = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.RegisterCOM:
                        info.RegisterCOM = ReadFiles.ReadBool(fs);
                        break;

                    case (int)ProjectFileStreamMarkers.ShortcutInfoStart:
                        // The shortcut block is read by ShortcutInfo's own loader, which consumes
                        // it from the stream before this loop reads its next marker.
                        info.ShortcutInfo = wyUpdate.Common.ShortcutInfo.LoadFromStream(fs);
                        break;

                    default:
                        // Unknown markers are skipped rather than rejected, so a field this switch
                        // does not handle does not stop the read.
                        ReadFiles.SkipField(fs, b);
                        break;
                }
            }

            return info;
        }

        public void SaveToStream(Stream fs)
        {
            // Type and Name are written for every entry. Folders get nothing more except the
            // expanded and selected flags below.
            WriteFiles.WriteInt(fs, (byte)ProjectFileStreamMarkers.ChildFileFolderType, (int)Type);
            WriteFiles.WriteDeprecatedString(fs, (byte)ProjectFileStreamMarkers.ChildName, Name);

            if (Type == FileFolderType.File)
            {
                // A file carrying ShortcutInfo is saved as its shortcut block only. Its path and
                // run settings are not written.
                if (ShortcutInfo == null)
                {
                    WriteFiles.WriteDeprecatedString(fs, (byte)ProjectFileStreamMarkers.ChildCompletePath, CompletePath);
                    WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.ExecuteFile, ExecuteFile);
                    WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.ExecuteBefore, ExecuteBefore);

                    //wait for execution
                    WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.WaitForExecution, WaitForExecution);

                    if (WaitForExecution)
                    {
                        //rollback on non-zero return
                        WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.RollbackOnNonZeroRet, RollbackOnNonZeroRet);

                        if (RollbackOnNonZeroRet)
                        {
                            // Written with WriteString rather than the deprecated writer, which
                            // matches the ReadString call used for this marker on load.
                            WriteFiles.WriteString(fs, (byte)ProjectFileStreamMarkers.ReturnCodeExceptions, ReturnCodeExceptions);
                        }
                    }

                    //command line switches
                    if (!String.IsNullOrEmpty(CommandLineSwitch))
                    {
                        // An empty or null switch is not written, and it loads back as null.
                        WriteFiles.WriteDeprecatedString(fs, (byte)ProjectFileStreamMarkers.CommandLineSwitch, CommandLineSwitch);
                    }

                    if (ExecuteFile)
                    {
                        WriteFiles.WriteInt(fs, (byte)ProjectFileStreamMarkers.StartStyle, (int)StartStyle);
                    }

                    if (ElevationType != ElevationType.SameAswyUpdate)
                    {
                        WriteFiles.WriteInt(fs, (byte)ProjectFileStreamMarkers.ElevationType, (int)ElevationType);
                    }

                    //register DLLs/COM objects
                    if (RegisterCOM)
                    {
                        // Only true is written, because false is already the value a load starts
                        // with.
                        WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.RegisterCOM, true);
                    }
                }
                else
                {
                    // Passes false as the second argument of ShortcutInfo's own writer.
                    ShortcutInfo.SaveToStream(fs, false);
                }
            }

            // Expansion and selection are saved only when set, so the tree can restore them.
            if (IsExpanded)
            {
                WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.IsExpanded, true);
            }

            if (IsSelected)
            {
                WriteFiles.WriteBool(fs, (byte)ProjectFileStreamMarkers.IsSelected, true);
            }
        }

        /// <summary>
        /// Sorts folders to the top in alphabetical order,
        /// then sorts files in alphabetical order.
        /// </summary>
        /// <returns>1 if info1 > info2, -1 if info1 &lt; info2, or 0 otherwise</returns>
        public static int Compare(FileFolderInfo info1, FileFolderInfo info2)
        {
            // With equal types the names decide, through FilenameComparer. For example, folders
            // "b" and "a" order by that name comparison.
            if (info1.Type == info2.Type)
            {
                return FilenameComparer.Compare(info1.Name, info2.Name);
            }
            else
            {
                // With different types, only a file compared against a folder returns 1, so
                // folders sort first. A folder compared against a file returns -1.
                if (info1.Type == FileFolderType.File && info2.Type == FileFolderType.Folder)
                    return 1;
                else
                    return -1;
            }
        }

        /// <summary>
        /// Applies the same ordering as the two-entry overload but takes the second entry's type
        /// and name directly, so no FileFolderInfo has to be built for it.
        /// </summary>
        public static int Compare(FileFolderInfo info1, FileFolderType type2, string name2)
        {
            if (info1.Type == type2)
            {
                return FilenameComparer.Compare(info1.Name, name2);
            }
            else
            {
                if (info1.Type == FileFolderType.File && type2 == FileFolderType.Folder)
                    return 1;
                else
                    return -1;
            }
        }

        public object Clone()
        {
            // The initializer copies every field except ShortcutInfo. Strings are shared, since
            // they cannot change.
            FileFolderInfo ffi = new FileFolderInfo(Name, Type)
            {
                CompletePath = CompletePath,
                IsExpanded = IsExpanded,
                IsSelected = IsSelected,

                RegisterCOM = RegisterCOM,

                ExecuteFile = ExecuteFile,
                ExecuteBefore = ExecuteBefore,
                WaitForExecution = WaitForExecution,
                RollbackOnNonZeroRet = RollbackOnNonZeroRet,
                ReturnCodeExceptions = ReturnCodeExceptions,
                CommandLineSwitch = CommandLineSwitch,
                StartStyle = StartStyle,
                ElevationType = ElevationType
            };

            if (ShortcutInfo != null)
            {
                // ShortcutInfo is cloned separately, so changing the clone's shortcut does not
                // change this entry's.
                ffi.ShortcutInfo = (wyUpdate.Common.ShortcutInfo)ShortcutInfo.Clone();
            }

            return ffi;
        }
    }

    /// <summary>
    /// Sorts tree nodes in FileFolderInfo.Compare order. Every node it compares must have a
    /// FileFolderInfo in its Tag, or the casts throw InvalidCastException.
    /// </summary>
    public class FilesNodeSorter : System.Collections.IComparer
    {
        // Compares the file/folder infos held by two tree nodes.
        int System.Collections.IComparer.Compare(object x, object y)
        {
            FileFolderInfo ffiX = (FileFolderInfo)((TreeNode)x).Tag;
            FileFolderInfo ffiY = (FileFolderInfo)((TreeNode)y).Tag;

            return FileFolderInfo.Compare(ffiX, ffiY);
        }
    }

    /// <summary>
    /// The empty border override stops any toolstrip border from being drawn.
    /// </summary>
    public class TSRendererNoBorder : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Fills only the affected bounds with the system control colour instead of the base
            // renderer's background.
            e.Graphics.FillRectangle(SystemBrushes.Control, e.AffectedBounds);
        }
    }
}
