using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the name of a <see cref="ThirdPartyArray"/> does not clash with
    ///   other names in its scenario model.
    /// </summary>
    public class ArrayNameDoesNotClash : ValidatesSpecificPropertyForClashing<ThirdPartyArray, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override IEnumerable<ThirdPartyArray> FindPotentiallyClashingParts()
        {
            // Assumes the array's model is a ScenarioModel; any other model type makes the cast
            // yield null.
            return (CurrentPart.Model as ScenarioModel).ThirdPartyArrays;
        }
    }
}
