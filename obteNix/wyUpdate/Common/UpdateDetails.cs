/*
 * UpdateDetails collects what one update does and serializes it as a tagged binary stream. Save
 * writes the header, then one block per registry change (through RegChange.WriteToStream with
 * Binary data embedded), one 0x8A block per file (through WriteUpdateFile), then one tagged string
 * per folder, one shortcut block each, the four lists of earlier shortcuts, the services to stop
 * and the services to start, and finally 0xFF. Everything is written into memory, so the caller
 * gets a complete stream or an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace wyUpdate.Common
{
    /// <summary>
    /// What one update does: the files to add, patch, run or delete, the folders to delete, the
    /// shortcuts, the registry changes and the services to stop and start. Saved into each update
    /// as "updtdetails.udt".
    /// </summary>
    public class UpdateDetails
    {
        /// <summary>
        /// Each file becomes one 0x8A block; Filename is not written, only RelativePath and the
        /// fields that follow it.
        /// </summary>
        public List<UpdateFile> UpdateFiles = new List<UpdateFile>();
        public List<string> FoldersToDelete = new List<string>();

        public List<ShortcutInfo> ShortcutInfos = new List<ShortcutInfo>();
        /// <summary>
        /// Each entry of these four lists is written as its own string field with the list's id, so
        /// an empty list writes nothing.
        /// </summary>
        public List<string> PreviousCommonDesktopShortcuts = new List<string>();
        public List<string> PreviousCommonSMenuShortcuts = new List<string>();
        public List<string> PreviousCUserDesktopShortcuts = new List<string>();
        public List<string> PreviousCUserSMenuShortcuts = new List<string>();

        public List<RegChange> RegistryModifications = new List<RegChange>();

        public List<string> ServicesToStop = new List<string>();
        public List<StartService> ServicesToStart = new List<StartService>();

        /// <summary>
        /// Written first by Save; the server file uses "IUSDFV2", so the two formats can be told
        /// apart by their headers.
        /// </summary>
        const string HeaderText = "IUUDFV2";

        // Top-level ids. Registry changes (0x8E ... 0x9A) and shortcuts (0x8D ... 0x9A) write
        // their own blocks; each file is a block 0x8A ... 0x9A with the file ids below.
        const byte FolderToDeleteId = 0x10;
        const byte PrevCommonDesktopId = 0x11;
        const byte PrevCommonSMenuId = 0x12;
        const byte PrevCUserDesktopId = 0x13;
        const byte PrevCUserSMenuId = 0x14;
        const byte ServiceToStopId = 0x20;
        /// <summary>
        /// The arguments are tied to a service only by position: every 0x22 field belongs to the
        /// most recent 0x21 before it.
        /// </summary>
        const byte ServiceToStartId = 0x21; // followed by one 0x22 per argument
        const byte ServiceArgumentId = 0x22;
        const byte FileStart = 0x8A;
        const byte BlockEnd = 0x9A;
        const byte EndOfFile = 0xFF;

        /// <summary>
        /// These ids are valid only inside a 0x8A block: 0x10 and 0x11 are also FolderToDeleteId
        /// and PrevCommonDesktopId at the top level.
        /// </summary>
        const byte RelativePathId = 0x01;
        const byte DeltaPatchRelativePathId = 0x03;
        const byte NewFileAdler32Id = 0x04;
        const byte DeleteFileId = 0x05;
        const byte ExecuteId = 0x06;
        const byte ExBeforeUpdateId = 0x07;
        const byte CommandLineArgsId = 0x08;
        const byte WaitForExecutionId = 0x09;
        const byte RollbackOnNonZeroRetId = 0x0A;
        const byte RetExceptionId = 0x0B; // one per return code
        const byte ProcessWindowStyleId = 0x0C;
        const byte ElevationTypeId = 0x0D;
        const byte RegisterCOMDllId = 0x0E;
        const byte IsNETAssemblyId = 0x0F;
        const byte CPUVersionId = 0x10;
        const byte FrameworkVersionId = 0x11;

        /// <summary>
        /// Returns a stream at position 0 holding the header "IUUDFV2", every list and 0xFF. The
        /// caller disposes it. Binary registry values are embedded from their files.
        /// </summary>
        public Stream Save()
        {
            // The stream is handed to the caller on success, so it is not wrapped in using.
            MemoryStream ms = new MemoryStream();

            try
            {
                WriteFiles.WriteHeader(ms, HeaderText);

                // Passing true makes Binary values whose data is a path be read from disk with
                // File.ReadAllBytes; a missing file throws here and lands in the catch below.
                foreach (RegChange reg in RegistryModifications)
                    reg.WriteToStream(ms, true);

                foreach (UpdateFile file in UpdateFiles)
                    WriteUpdateFile(ms, file);

                foreach (string folder in FoldersToDelete)
                    WriteFiles.WriteString(ms, FolderToDeleteId, folder);

                foreach (ShortcutInfo shortcut in ShortcutInfos)
                    shortcut.SaveToStream(ms, true);

                foreach (string shortcut in PreviousCommonDesktopShortcuts)
                    WriteFiles.WriteString(ms, PrevCommonDesktopId, shortcut);

                foreach (string shortcut in PreviousCommonSMenuShortcuts)
                    WriteFiles.WriteString(ms, PrevCommonSMenuId, shortcut);

                foreach (string shortcut in PreviousCUserDesktopShortcuts)
                    WriteFiles.WriteString(ms, PrevCUserDesktopId, shortcut);

                foreach (string shortcut in PreviousCUserSMenuShortcuts)
                    WriteFiles.WriteString(ms, PrevCUserSMenuId, shortcut);

                foreach (string service in ServicesToStop)
                    WriteFiles.WriteString(ms, ServiceToStopId, service);

                foreach (StartService service in ServicesToStart)
                {
                    // The name is written even when Arguments is null, in which case the service
                    // gets no 0x22 fields.
                    WriteFiles.WriteString(ms, ServiceToStartId, service.Name);

                    if (service.Arguments != null)
                    {
                        foreach (string arg in service.Arguments)
                            WriteFiles.WriteString(ms, ServiceArgumentId, arg);
                    }
                }

                ms.WriteByte(EndOfFile);

                // The position is rewound so a caller that copies or reads the stream starts at
                // the header.
                ms.Position = 0;
            }
            catch
            {
                // On any failure the partly written stream is disposed before the exception is
                // rethrown, so the caller never receives half a file.
                ms.Dispose();
                throw;
            }

            return ms;
        }

        static void WriteUpdateFile(Stream fs, UpdateFile file)
        {
            fs.WriteByte(FileStart);

            WriteFiles.WriteString(fs, RelativePathId, file.RelativePath);
            WriteFiles.WriteString(fs, DeltaPatchRelativePathId, file.DeltaPatchRelativePath);
            WriteFiles.WriteLong(fs, NewFileAdler32Id, file.NewFileAdler32);
            WriteFiles.WriteBool(fs, DeleteFileId, file.DeleteFile);

            WriteFiles.WriteBool(fs, ExecuteId, file.Execute);
            WriteFiles.WriteBool(fs, ExBeforeUpdateId, file.ExBeforeUpdate);
            WriteFiles.WriteString(fs, CommandLineArgsId, file.CommandLineArgs);
            WriteFiles.WriteBool(fs, WaitForExecutionId, file.WaitForExecution);
            WriteFiles.WriteBool(fs, RollbackOnNonZeroRetId, file.RollbackOnNonZeroRet);

            // A null list and an empty list both write no 0x0B fields; each return code gets its
            // own field.
            if (file.RetExceptions != null)
            {
                foreach (int code in file.RetExceptions)
                    WriteFiles.WriteInt(fs, RetExceptionId, code);
            }

            WriteFiles.WriteInt(fs, ProcessWindowStyleId, (int)file.ProcessWindowStyle);
            WriteFiles.WriteInt(fs, ElevationTypeId, (int)file.ElevationType);
            WriteFiles.WriteInt(fs, RegisterCOMDllId, (int)file.RegisterCOMDll);

            WriteFiles.WriteBool(fs, IsNETAssemblyId, file.IsNETAssembly);

            // IsNETAssembly is always written, but the CPU and framework fields appear only when
            // it is true.
            if (file.IsNETAssembly)
            {
                WriteFiles.WriteInt(fs, CPUVersionId, (int)file.CPUVersion);
                WriteFiles.WriteInt(fs, FrameworkVersionId, (int)file.FrameworkVersion);
            }

            // 0x9A is the same end byte that closes registry change and shortcut blocks.
            fs.WriteByte(BlockEnd);
        }
    }
}
