/*
 * Checks switch names for duplicates, taking every switch in the scenario model as a candidate.
 */
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SwitchNameDoesNotClash : ValidatesSpecificPropertyForClashing<Switch, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<Switch> FindPotentiallyClashingParts()
        {
            var model = CurrentPart.Model as ScenarioModel;
            return model.Switches;
        }
    }
}
