using System;
using System.IO;
using Microsoft.Win32;

namespace wyUpdate.Common
{
    /// <summary>
    /// One registry change of a version. ValueData is a string for String, ExpandString and
    /// MultiString values, an int for DWord, a long for QWord, and for Binary the path of the file
    /// that holds the bytes (or the bytes themselves once they were embedded in an update).
    /// </summary>
    public class RegChange : ICloneable
    {
        public RegOperations RegOperation;
        public RegBasekeys RegBasekey;
        public string SubKey;
        public bool Is32BitKey;
        public string ValueName;
        public object ValueData;
        public RegistryValueKind RegValueKind = RegistryValueKind.String;

        // Stream layout: 0x8E, the fields below, then 0x9A.
        const byte StartMarker = 0x8E;
        const byte EndMarker = 0x9A;

        const byte OperationId = 0x01;
        const byte BaseKeyId = 0x02;
        const byte ValueKindId = 0x03;
        const byte SubKeyId = 0x04;
        const byte ValueNameId = 0x05;
        const byte Is32BitKeyId = 0x06;
        const byte StringDataId = 0x07;
        const byte DWordDataId = 0x08;
        const byte QWordDataId = 0x09;
        const byte BinaryDataId = 0x0A;

        public RegChange()
        {
        }

        public RegChange(RegOperations regOp, RegBasekeys regBase, string subKey, bool is32BitKey, string valueName, object valueData, RegistryValueKind valueKind)
        {
            RegOperation = regOp;
            RegBasekey = regBase;
            SubKey = subKey;
            Is32BitKey = is32BitKey;
            ValueName = valueName;
            ValueData = valueData;
            RegValueKind = valueKind;
        }

        /// <summary>
        /// Reads the fields of a change whose 0x8E start byte the caller has already read, up to
        /// and including the 0x9A end byte.
        /// </summary>
        public static RegChange ReadFromStream(Stream fs)
        {
            RegChange reg = new RegChange();

            for (byte b = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, b, EndMarker); b = (byte)fs.ReadByte())
            {
                switch (b)
                {
                    case OperationId:
                        reg.RegOperation = (RegOperations)ReadFiles.ReadInt(fs);
                        break;
                    case BaseKeyId:
                        reg.RegBasekey = (RegBasekeys)ReadFiles.ReadInt(fs);
                        break;
                    case ValueKindId:
                        reg.RegValueKind = (RegistryValueKind)ReadFiles.ReadInt(fs);
                        break;
                    case SubKeyId:
                        reg.SubKey = ReadFiles.ReadString(fs);
                        break;
                    case ValueNameId:
                        reg.ValueName = ReadFiles.ReadString(fs);
                        break;
                    case Is32BitKeyId:
                        reg.Is32BitKey = ReadFiles.ReadBool(fs);
                        break;
                    case StringDataId:
                        reg.ValueData = ReadFiles.ReadString(fs);
                        break;
                    case DWordDataId:
                        reg.ValueData = ReadFiles.ReadInt(fs);
                        break;
                    case QWordDataId:
                        reg.ValueData = ReadFiles.ReadLong(fs);
                        break;
                    case BinaryDataId:
                        reg.ValueData = ReadFiles.ReadByteArray(fs);
                        break;
                    default:
                        ReadFiles.SkipField(fs, b);
                        break;
                }
            }

            return reg;
        }

        /// <summary>
        /// Writes the 0x8E start byte, the fields and the 0x9A end byte. With embedBinaryData (the
        /// update details) a Binary value is written as the bytes of the file its path names; without
        /// it (the project file) the path itself is kept.
        /// </summary>
        public void WriteToStream(Stream fs, bool embedBinaryData)
        {
            fs.WriteByte(StartMarker);

            WriteFiles.WriteInt(fs, OperationId, (int)RegOperation);
            WriteFiles.WriteInt(fs, BaseKeyId, (int)RegBasekey);
            WriteFiles.WriteInt(fs, ValueKindId, (int)RegValueKind);
            WriteFiles.WriteString(fs, SubKeyId, SubKey);
            WriteFiles.WriteString(fs, ValueNameId, ValueName);

            if (Is32BitKey)
                WriteFiles.WriteBool(fs, Is32BitKeyId, true);

            if (ValueData is int)
                WriteFiles.WriteInt(fs, DWordDataId, (int)ValueData);
            else if (ValueData is long)
                WriteFiles.WriteLong(fs, QWordDataId, (long)ValueData);
            else if (ValueData is byte[])
                WriteFiles.WriteByteArray(fs, BinaryDataId, (byte[])ValueData);
            else if (ValueData != null)
            {
                if (embedBinaryData && RegValueKind == RegistryValueKind.Binary)
                    WriteFiles.WriteByteArray(fs, BinaryDataId, File.ReadAllBytes((string)ValueData));
                else
                    WriteFiles.WriteString(fs, StringDataId, (string)ValueData);
            }

            fs.WriteByte(EndMarker);
        }

        public object Clone()
        {
            RegChange reg = (RegChange)MemberwiseClone();

            if (ValueData is byte[])
                reg.ValueData = ((byte[])ValueData).Clone();

            return reg;
        }
    }
}
