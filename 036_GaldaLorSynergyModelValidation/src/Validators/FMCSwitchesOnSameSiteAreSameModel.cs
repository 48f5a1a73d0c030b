/*
 * Requires switches on the same site to share a SwitchModel. The comparison is done by the
 * ValidateSpecificPropertyForMatching base. This class supplies the candidate switches, the
 * mismatch text, the skip condition and the skip message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "81861FF2-0CDA-4BE1-9D49-88B9A65FD254",
        Intent =
            "Switches connected on the same site are the same model")]
    public class FMCSwitchesOnSameSiteAreSameModel : ValidateSpecificPropertyForMatching<Switch, SwitchRow>
    {
        public override string PropertyName { get { return "SwitchModel"; } }

        public override string ToString()
        {
            return "Fabric MetroCluster FC switches on same site are same model";
        }

        /// <summary>
        /// Switches of the same storage system whose Site equals the current switch's Site,
        /// including the current switch. StorageSystem is dereferenced without a check here.
        /// </summary>
        protected override IEnumerable<Switch> FindPotentiallyShouldMatchingParts() 
        {
            var stgSys = CurrentPart.StorageSystem;
            return stgSys.Switches.Where(s => s.Site == CurrentPart.Site);
        }

        protected override string GetNotMatchErrorText() 
        {
            return "Fabric MetroCluster FC switches on same site are required to be same model";
        }

        /// <summary>
        /// The only skip condition is a missing storage system.
        /// </summary>
        protected override bool ShouldSkipValidation()
        {
            return (CurrentPart.StorageSystem == null);
        }

        /// <summary>
        /// Text paired with the skip condition above.
        /// </summary>
        protected override string GetMessageForSkippedValidation()
        {
            return "not a Fabric MetroCluster FC switch";
        }
    }
}
