/*
 * Checks that controller names are unique. The comparison is done by the
 * ValidatesSpecificPropertyForClashing base. This class supplies the candidates: every Controller
 * in the current part's model.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "C3211B0F-4062-425B-9C51-0C88C6BFA1F2",
        Intent = "Check that the Controller Names are unique",
        Obsoletes = "BD7F3A86-39D2-4E09-A695-310013AED0EA")]
    public class ControllerNameDoesNotClash : ValidatesSpecificPropertyForClashing<Controller, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<Controller> FindPotentiallyClashingParts()
        {
            // The cast assumes the part's model is a ScenarioModel. Any other model type throws
            // InvalidCastException here.
            var scenarioModel = (ScenarioModel)CurrentPart.Model;
            return scenarioModel.OfType<Controller>();
        }
    }
}
