/*
 * Checks that a LIF belongs to a VServer. Cluster management LIFs are exempt and get only a debug
 * note. Any other LIF with a null VServer is an error. Success is reported as a debug message, and
 * both overrides are sealed.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "41F60829-13DC-436C-8D4F-15FB6034A13B",
        Intent = "Verify that all Network Interfaces are Connected, i.e., contained, within a Vserver")]
    public class LIFIsConnected : ValidatesSpecificProperty<LIF, VServer>
    {
        public override string PropertyName { get { return "VServer"; } }

        protected sealed override void ValidateProperty(VServer parent)
        {
            // The exemption runs before the null check, so a cluster management LIF with no
            // VServer gets no error.
            if (ExtendsLIF.IsClusterManagementLif(CurrentPart))
            {
                Add.Debug("cluster management lif VServer not required");
                return;
            }

            if (parent == null)
                Add.Error(GetMessage("is not"));
        }

        protected sealed override void DeclareSuccess()
        {
            Add.Debug(GetMessage("is"));
        }

        /// <summary>
        /// The lowercased type name gives "lif", so the messages read "lif is connected" or "lif is
        /// not connected".
        /// </summary>
        private static string GetMessage(string status)
        {
            var name = typeof(LIF).Name.ToLower();

            var message = string.Format("{0} {1} connected", name, status);

            return message;
        }
    }
}
