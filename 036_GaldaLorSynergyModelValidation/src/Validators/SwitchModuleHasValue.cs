/*
 * Requires a non-empty description on cards whose controller is a switch; any other card is
 * skipped entirely.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SwitchModuleHasValue : ValidatesSpecificProperty<Card, string>
    {
        public override string PropertyName { get { return "Description"; } }

        private bool CardBelongsToSwitch {  get { return CurrentPart.Controller is Switch; } }

        protected override void ValidateProperty(string description)
        {
            if (!CardBelongsToSwitch)
                return;

            if (string.IsNullOrEmpty(description))
                Add.Error("switch module has no description");
        }

        /// <summary>
        /// Cards not on a switch report no success, so they count as neither passed nor failed.
        /// </summary>
        protected override void DeclareSuccess()
        {
            if(CardBelongsToSwitch)
                base.DeclareSuccess();
        }
    }
}
