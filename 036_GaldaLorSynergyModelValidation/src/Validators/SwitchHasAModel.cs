/*
 * Reports an error when a switch has no model row.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SwitchHasAModel : ValidatesSpecificProperty<Switch, Data.DM.SwitchRow>
    {
        public override string PropertyName { get { return "SwitchModel"; } }

        protected override void ValidateProperty(Data.DM.SwitchRow model)
        {
            if (model == null)
                Add.Error("switch does not have a model specified");
        }
    }
}
