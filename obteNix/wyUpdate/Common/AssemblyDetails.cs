using System;
using System.IO;
using System.Text;

namespace wyUpdate.Common
{
    /// <summary>
    /// The platform and runtime that a .NET assembly needs, read from its PE and CLI headers.
    /// </summary>
    public class AssemblyDetails
    {
        public CPUVersion CPUVersion;
        public FrameworkVersion FrameworkVersion;

        const ushort MachineI386 = 0x14C;
        const ushort MachineAMD64 = 0x8664;
        const ushort PE32Magic = 0x10B;
        const ushort PE32PlusMagic = 0x20B;
        const int CLIHeaderDirectory = 14;
        const uint ILOnlyFlag = 0x1;
        const uint Requires32BitFlag = 0x2;
        const uint MetadataSignature = 0x424A5342; // "BSJB"

        /// <summary>
        /// Returns null when the file is not a PE file or has no CLI header (a native program).
        /// </summary>
        public static AssemblyDetails FromFile(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                try
                {
                    return Read(fs, br);
                }
                catch (EndOfStreamException)
                {
                    return null;
                }
            }
        }

        static AssemblyDetails Read(FileStream fs, BinaryReader br)
        {
            // DOS header: "MZ", and at 0x3C the offset of the PE signature
            if (br.ReadUInt16() != 0x5A4D)
                return null;

            fs.Position = 0x3C;
            int peOffset = br.ReadInt32();

            if (peOffset < 0)
                return null;

            fs.Position = peOffset;

            if (br.ReadUInt32() != 0x00004550) // "PE\0\0"
                return null;

            // COFF header
            ushort machine = br.ReadUInt16();
            ushort numberOfSections = br.ReadUInt16();
            fs.Position += 12; // time stamp, symbol table pointer and count
            ushort sizeOfOptionalHeader = br.ReadUInt16();
            fs.Position += 2; // characteristics

            // optional header: the data directories follow the standard and Windows fields
            long optionalHeader = fs.Position;
            ushort magic = br.ReadUInt16();

            if (magic != PE32Magic && magic != PE32PlusMagic)
                return null;

            fs.Position = optionalHeader + (magic == PE32PlusMagic ? 108 : 92);

            if (br.ReadUInt32() <= CLIHeaderDirectory) // NumberOfRvaAndSizes
                return null;

            fs.Position += CLIHeaderDirectory * 8;
            uint cliRva = br.ReadUInt32();

            if (cliRva == 0)
                return null;

            long sectionTable = optionalHeader + sizeOfOptionalHeader;

            long cliOffset = RvaToOffset(fs, br, sectionTable, numberOfSections, cliRva);
            if (cliOffset < 0)
                return null;

            // CLI header: cb, runtime version, metadata directory, flags
            fs.Position = cliOffset + 8;
            uint metadataRva = br.ReadUInt32();
            fs.Position += 4;
            uint flags = br.ReadUInt32();

            AssemblyDetails details = new AssemblyDetails();

            if (machine == MachineAMD64)
                details.CPUVersion = CPUVersion.x64;
            else if ((flags & ILOnlyFlag) != 0 && (flags & Requires32BitFlag) == 0)
                details.CPUVersion = CPUVersion.AnyCPU;
            else
                details.CPUVersion = CPUVersion.x86;

            // metadata root: signature, major, minor, reserved, version length, version ("v4.0.30319")
            details.FrameworkVersion = FrameworkVersion.Unknown;

            long metadataOffset = RvaToOffset(fs, br, sectionTable, numberOfSections, metadataRva);

            if (metadataOffset >= 0)
            {
                fs.Position = metadataOffset;

                if (br.ReadUInt32() == MetadataSignature)
                {
                    fs.Position += 8;
                    int length = br.ReadInt32();

                    if (length > 0 && length <= 255)
                    {
                        string version = Encoding.ASCII.GetString(br.ReadBytes(length)).TrimEnd('\0');

                        if (version.StartsWith("v4", StringComparison.Ordinal))
                            details.FrameworkVersion = FrameworkVersion.Net4_0;
                        else if (version.StartsWith("v2", StringComparison.Ordinal) || version.StartsWith("v1", StringComparison.Ordinal))
                            details.FrameworkVersion = FrameworkVersion.Net2_0;
                    }
                }
            }

            return details;
        }

        /// <summary>
        /// The file offset of an RVA, from the section that holds it; -1 if none does.
        /// </summary>
        static long RvaToOffset(FileStream fs, BinaryReader br, long sectionTable, int numberOfSections, uint rva)
        {
            for (int i = 0; i < numberOfSections; i++)
            {
                fs.Position = sectionTable + i * 40 + 8; // skip the name
                uint virtualSize = br.ReadUInt32();
                uint virtualAddress = br.ReadUInt32();
                uint sizeOfRawData = br.ReadUInt32();
                uint pointerToRawData = br.ReadUInt32();

                if (rva >= virtualAddress && rva < virtualAddress + Math.Max(virtualSize, sizeOfRawData))
                    return rva - virtualAddress + pointerToRawData;
            }

            return -1;
        }
    }
}
