/*
 * Gathers the key/value lines of an asup_info section into a dictionary, then turns them into
 * model rows when the null end-of-input line arrives. A missing required key raises a failure. The
 * storage system is asserted with or without a partner, and its imported details are filled in.
 * The partner controller is then named and the sending-controller callback fires. The version and
 * model refusal check runs last, so a refusal comes after the model has already been changed.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesAsupInfo : ParsesAsupSections
    {
        /// <summary>
        /// Keyed by the first split part. A key seen twice keeps its last value.
        /// </summary>
        readonly Dictionary<string, string> asupInfoMap;

        public ParsesAsupInfo(AsupParser parser, string asupInfo) : base(parser, asupInfo)
        {
            NextLineHandler = HandleAllLines;
            asupInfoMap = new Dictionary<string, string>();
        }
                
        public System.Action<PortableModel.ControllerRow> SendingControllerFoundCallback { get; set; }
        public Dictionary<string, string> AsupInfo { get { return asupInfoMap; } }

        /// <summary>
        /// A missing key gives null rather than an exception, for the optional entries.
        /// </summary>
        static string TryGet(IDictionary<string, string> info, string key)
        {
            string result;
            if (info.TryGetValue(key, out result))
                return result;
            return null;
        }

        /// <summary>
        /// Turns a missing required key into a Messenger failure exception that names the key; for
        /// example, with no hostname line the message ends in '(hostname)'.
        /// </summary>
        string GetOrComplain(IDictionary<string, string> info, string key)
        {
            try
            {
                return info[key];
            }
            catch (KeyNotFoundException)
            {
                throw Messenger.MakeFailureException("required key not found in asup_info ({0})", key);
            }
        }

        void HandleAllLines(string line)
        {
            if (line == null)
                HandleEndOfFile();
            else
                ExtractInfo(line);
        }

        void ExtractInfo(string line)
        {
            var lineParts = Expressions.AsupInfo.LineSplitter.Split(line);
            // Lines that do not split into exactly two parts are ignored, including those whose
            // value holds a second separator.
            if (lineParts.Length != 2) 
                return;

            // Only the value is trimmed, and only at its end. The key is kept as split.
            AsupInfo[lineParts[0]] = lineParts[1].TrimEnd();
        }

        void HandleEndOfFile()
        {
            var system_id = GetOrComplain(AsupInfo, "system_id");
            var sys_model = GetOrComplain(AsupInfo, "sys_model");
            var hostname = GetOrComplain(AsupInfo, "hostname");
            var sys_version = GetOrComplain(AsupInfo, "sys_version");
            // sys_version_type is optional; a missing or empty entry becomes an empty string.
            var sys_version_type = string.IsNullOrEmpty(TryGet(AsupInfo, "sys_version_type")) ?
                                        string.Empty : TryGet(AsupInfo, "sys_version_type");
            var sys_serialno = GetOrComplain(AsupInfo, "sys_serialno");
            var partner_system_id = TryGet(AsupInfo, "p0_system_id");
            var partner_hostname = TryGet(AsupInfo, "p0_hostname");

            // With no partner id the single-system overload is used. A '-' id is not empty, so it
            // takes the partner overload, even though FillInFoundPartnerDetails skips it later.
            var result = string.IsNullOrEmpty(partner_system_id) ?
                PortableModel.AssertNewSystemFromImport(sys_model, system_id) :
                PortableModel.AssertNewSystemFromImport(sys_model, system_id, partner_system_id);

            var system = result.StorageSystemRow;

            result.ImportedSystemID = system_id;
            result.ImportedSerialNumber = sys_serialno;
            result.Name = hostname;

            system.ImportedModel = sys_model;
            system.ImportedOperatingSystemVersion = sys_version;
            system.ImportedOSVersionType = sys_version_type;
            system.IsImported = true;

            FillInFoundPartnerDetails(partner_system_id, partner_hostname, system);

            OnSendingControllerFound(result);

            var x = new RefusesParsingByOntapVersionAndSystemModel(Messenger, AsupInfo);
            x.Check();
        }

        void FillInFoundPartnerDetails(string partner_system_id, string partner_hostname, PortableModel.StorageSystemRow system)
        {
            PortableModel.ControllerRow partner = null;
            // Partner naming is skipped for an empty or '-' id. partner_hostname is null when
            // p0_hostname is absent.
            if (!string.IsNullOrEmpty(partner_system_id) && !partner_system_id.Equals("-"))
            {
               partner = system.GetControllerBySystemId(partner_system_id);
               partner.Name = partner_hostname;
            }
        }

        void OnSendingControllerFound(PortableModel.ControllerRow sendingController)
        {
            if (SendingControllerFoundCallback != null)
                SendingControllerFoundCallback(sendingController);
        }
    }
}
