/*
 * Represents an export policy that belongs to a scenario and reaches its rules through an index
 * declared on the registry. DeclareIndexes must run before NfsExportPolicyRules is read. Delete
 * removes the policy's rules, clears it from any volume that points to it, and then runs the base
 * deletion.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Json;
using GaldaLor.Synergy.Model.Things.Json.Converters;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class ExportPolicy : BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// This field is not serialized, so a deserialized policy has no rule index until
        /// DeclareIndexes runs again.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<ExportPolicyRule>> nfsExportPolicyRules;

        public VServer VServer
        {
            get { return vserver; }
            // The change event fires only when the value really changes, and it carries the old
            // value.
            set { var originalValue = vserver; vserver = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("VServer", originalValue); }
        }
        private VServer vserver;

        public string Name { get; set; }

        public INotifiableCollection<ExportPolicyRule> NfsExportPolicyRules
        {
            get { return nfsExportPolicyRules.Value; }
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            nfsExportPolicyRules = registry.DeclareIndex<ExportPolicyRule>
                (this, r => r.ExportPolicy == this);
        }

        public override void Delete()
        {
            NfsExportPolicyRules.DeleteAll();
            // ToList collects the matching volumes first, so clearing their ExportPolicy does not
            // change the query while it runs.
            Model.GetAllOf<Volume>().Where(v => v.ExportPolicy == this).ToList().ForEach(v => v.ExportPolicy = null);
            base.Delete();
        }

    }
}
