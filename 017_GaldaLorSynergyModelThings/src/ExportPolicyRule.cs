/*
 * Holds one rule of an export policy: the client and rule strings, its position, and its VServer.
 */
using System;
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Json;
using GaldaLor.Synergy.Model.Things.Json.Converters;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class ExportPolicyRule : BelongsToScenario
    {
        public ExportPolicyRule()
        {
            // The string fields start empty instead of null, and RuleIndex starts at -1 instead of
            // 0.
            this.Clients = String.Empty;
            this.Rorule = String.Empty;
            this.Rwrule = String.Empty;
            this.RuleIndex = -1;
            // The backing field is already null, so this assignment raises no change event.
            this.VServer = null;
        }
        public VServer VServer
        {
            get { return vserver; }
            set { var originalValue = vserver; vserver = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("VServer", originalValue); }
        }
        private VServer vserver;

        /// <summary>
        /// The owning policy's rule index compares this value with the policy, so this property
        /// decides which NfsExportPolicyRules the rule appears in.
        /// </summary>
        public ExportPolicy ExportPolicy { get; set; }
        public string Name { get; set; }
        public string Clients { get; set; }
        public string Rorule { get; set; }
        public string Rwrule { get; set; }
        public int RuleIndex { get; set; }
    }
}
