/*
 * Reports an error for a switch name that is null or empty.
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SwitchNameIsWellFormed : ValidatesSpecificProperty<Switch, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            if (string.IsNullOrEmpty(name))
                Add.Error("switch name is empty");
        }
    }
}
