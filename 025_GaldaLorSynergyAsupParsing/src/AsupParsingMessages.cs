/*
 * Records parsing messages for an ASUP and builds the exceptions used to reject or fail it.
 * AsupParsingMessage holds an ASUP id, the formatted text and a level. Each messenger belongs to
 * one parser and reads that parser's CurrentAsup and sending controller at the moment of each
 * call, so text built before CurrentAsup is set has no ASUP id. Refusal and failure exceptions get
 * a full message naming the ASUP, plus the bare text as ShortMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class AsupParsingMessage
    {
        /// <summary>
        /// Success messages are always stored with an empty AsupID; every other level takes the
        /// current ASUP's identifier when there is one.
        /// </summary>
        public enum WarningLevel { Info, Warning, Error, Refusal, Crash, Success };

        public string AsupID { get; set; }
        public string Message { get; set; }
        public WarningLevel Level { get; set; }

    }

    public class AsupParsingMessenger
    {
        /// <summary>
        /// Kept by reference so each message reflects the parser's state at that moment rather than
        /// at construction.
        /// </summary>
        BaseAsupParser parser;
        List<AsupParsingMessage> messages;

        public AsupParsingMessenger(BaseAsupParser parser)
        {
            this.parser = parser;
            this.messages = new List<AsupParsingMessage>();
        }

        public IEnumerable<AsupParsingMessage> Messages { get { return messages.AsEnumerable(); } }

        public void AddWarning(string fmt, params object[] args)
        {
            AddMessage(AsupParsingMessage.WarningLevel.Warning, fmt, args);
        }

        /// <summary>
        /// Example: AddWarning("{0} is missing.", "DF") while an ASUP is current stores "DF is
        /// missing." at Warning level with that ASUP's identifier.
        /// </summary>
        public void AddMessage(AsupParsingMessage.WarningLevel level, string fmt, params object[] args)
        {
            AsupParsingMessage msg;
            if (level == AsupParsingMessage.WarningLevel.Success)
                 msg = GetAsupWarningMessage(string.Empty, level, fmt, args);
            else if (parser.CurrentAsup == null)
            {
                msg = GetAsupWarningMessage(string.Empty, level, fmt, args);
            }
            else
            {
                msg = GetAsupWarningMessage(parser.CurrentAsup.AsupIdentifier, level, fmt, args);
            }
            messages.Add(msg);
        }

        private AsupParsingMessage GetAsupWarningMessage(string asupId, AsupParsingMessage.WarningLevel level, string fmt, object[] args)
        {
            // String.Format throws FormatException if fmt refers to more arguments than args
            // provides.
            var msg = new AsupParsingMessage
                          {
                              AsupID = asupId,
                              Message = String.Format(fmt, args),
                              Level = level
                          };
            return msg;
        }

        /// <summary>
        /// Produces "Parsing refused for &lt;identification&gt;: &lt;message&gt;"; ShortMessage
        /// keeps only the caller's text.
        /// </summary>
        public ParsingRefusalException MakeRefusalException(string message)
        {
            
            string fullMessage = string.Format("Parsing refused for {0}: {1}", IdentifyAsup(), message);
            return new ParsingRefusalException(fullMessage) { ShortMessage = message };
        }

        /// <summary>
        /// Formats first and then builds the same refusal as the single-string overload.
        /// </summary>
        public ParsingRefusalException MakeRefusalException(string format, params object[] args)
        {
            return MakeRefusalException(string.Format(format, args));
        }

        public ParsingFailureException MakeFailureException(string message)
        {
            string fullMessage = string.Format("Parsing failed for {0}: {1}", IdentifyAsup(), message);
            return new ParsingFailureException(fullMessage) {ShortMessage = message};
        }

        public ParsingFailureException MakeFailureException(string format, params object[] args)
        {
            return MakeFailureException(string.Format(format, args));
        }

        /// <summary>
        /// Prefers model and version from the sending controller of an AsupParser or
        /// AsupToSMParser. Without one it falls back to the ASUP identifier, and with no current
        /// ASUP either, to a fixed placeholder.
        /// </summary>
        private string IdentifyAsup()
        {
            string controllerInfo = string.Empty;
            if (parser is AsupParser && (parser as AsupParser).SendingController != null)
            {
                var storageSystem = (parser as AsupParser).SendingController.StorageSystemRow;
                // AsupParser supplies the version with its type appended when present, while
                // AsupToSMParser supplies only ImportedOperatingSystemVersion.
                controllerInfo = IdentifyAsupWithControllerInformation(storageSystem.ImportedModel, storageSystem.ImportedOperatingSystemsVersionWithTypeIfExist);
            }
            else if (parser is AsupToSMParser && (parser as AsupToSMParser).SendingController != null)
            {
                var storageSystem = (parser as AsupToSMParser).SendingController.StorageSystem;
                controllerInfo = IdentifyAsupWithControllerInformation(storageSystem.ImportedModel, storageSystem.ImportedOperatingSystemVersion);
            }
            if (!string.IsNullOrEmpty(controllerInfo)) return controllerInfo;
            return parser.CurrentAsup != null ? parser.CurrentAsup.AsupIdentifier : "(no identification possible)";
        }

        private string IdentifyAsupWithControllerInformation(string model, string version)
        {
            // Example: identifier "A1", model "M" and version "V" give "A1 (M running V)".
            return string.Format("{0} ({1} running {2})", parser.CurrentAsup.AsupIdentifier, model, version);
        }
    }
}
