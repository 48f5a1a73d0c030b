/*
 * Accepts VLAN IDs from 1 to 4094 inclusive.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VlanIdIsSpecifiedWithinCorrectRange : ValidatesSpecificProperty<VLAN, int>
    {
        public override string PropertyName { get { return "ID"; } }

        protected override void ValidateProperty(int id)
        {
            // Example: 0 and 4095 both error, while 1 and 4094 pass.
            if (id < 1 || id > 4094)
                Add.Error("id should be from 1 to 4094");
        }
    }
}
