using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Confirms that no other Bridges have the same name as this one, within a scenario model..
    /// </summary>
    public class BridgeNameDoesNotClash : ValidatesSpecificPropertyForClashing<Things.Bridge, string>
    {
        public override string PropertyName
        {
            get
            {
                return "Name";
            }
        }

        protected override IEnumerable<Things.Bridge> FindPotentiallyClashingParts()
        {
            // Clash candidates are every Bridge in the same scenario model, so names must be
            // unique within that model; the cast assumes the part belongs to a ScenarioModel.
            ScenarioModel scenarioModel = (ScenarioModel)CurrentPart.Model;
            return scenarioModel.OfType<Things.Bridge>();
        }

    }
}
