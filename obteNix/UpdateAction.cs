using System;
using System.IO;
using wyUpdate.Common;

namespace obteNix
{
    /// <summary>
    /// A service that an update stops or starts. StartServiceArgs holds the arguments passed to a
    /// started service, one per line.
    /// </summary>
    public class UpdateAction : ICloneable
    {
        public UpdateActionType UpdateActionType;
        public string ServiceName;
        public string StartServiceArgs;

        // Stream layout: 61 (IUPDPro.UpdateAction), the fields below, then 0x9A.
        const byte EndMarker = 0x9A;

        const byte TypeId = 0x01;
        const byte ServiceNameId = 0x02;
        const byte StartServiceArgsId = 0x03;

        public UpdateAction()
        {
        }

        public UpdateAction(UpdateActionType type, string serviceName)
        {
            UpdateActionType = type;
            ServiceName = serviceName;
        }

        /// <summary>
        /// Reads the fields of an action whose tag 61 the caller has already read, up to and
        /// including the 0x9A end byte.
        /// </summary>
        public static UpdateAction LoadFromStream(Stream fs)
        {
            UpdateAction action = new UpdateAction();

            for (byte b = (byte)fs.ReadByte(); !ReadFiles.ReachedEndByte(fs, b, EndMarker); b = (byte)fs.ReadByte())
            {
                switch (b)
                {
                    case TypeId:
                        action.UpdateActionType = (UpdateActionType)ReadFiles.ReadInt(fs);
                        break;
                    case ServiceNameId:
                        action.ServiceName = ReadFiles.ReadString(fs);
                        break;
                    case StartServiceArgsId:
                        action.StartServiceArgs = ReadFiles.ReadString(fs);
                        break;
                    default:
                        ReadFiles.SkipField(fs, b);
                        break;
                }
            }

            return action;
        }

        /// <summary>
        /// Writes the tag 61, the fields and the 0x9A end byte.
        /// </summary>
        public void SaveToStream(Stream fs)
        {
            fs.WriteByte(IUPDPro.UpdateAction);

            WriteFiles.WriteInt(fs, TypeId, (int)UpdateActionType);
            WriteFiles.WriteString(fs, ServiceNameId, ServiceName);
            WriteFiles.WriteString(fs, StartServiceArgsId, StartServiceArgs);

            fs.WriteByte(EndMarker);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public static bool AreEqual(UpdateAction a, UpdateAction b)
        {
            if (a == null || b == null)
                return a == b;

            // an empty argument string and none at all mean the same
            return a.UpdateActionType == b.UpdateActionType
                   && a.ServiceName == b.ServiceName
                   && (a.StartServiceArgs ?? "") == (b.StartServiceArgs ?? "");
        }

        /// <summary>
        /// Splits the arguments text into one argument per line, as the designer's form asks
        /// ("Put each argument on a new line."); blank lines give no argument.
        /// </summary>
        public static string[] ArgumentsToStringArray(string commandLine)
        {
            return commandLine.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The text of the action's node in the list, e.g. "Stop service \"MyService\"".
        /// </summary>
        public override string ToString()
        {
            if (UpdateActionType == UpdateActionType.StopService)
                return "Stop service \"" + ServiceName + "\"";

            if (string.IsNullOrEmpty(StartServiceArgs))
                return "Start service \"" + ServiceName + "\"";

            // one line in the list: the arguments, one a line in the box, are listed with commas
            return "Start service \"" + ServiceName + "\" with arguments: " + string.Join(", ", ArgumentsToStringArray(StartServiceArgs));
        }
    }
}
