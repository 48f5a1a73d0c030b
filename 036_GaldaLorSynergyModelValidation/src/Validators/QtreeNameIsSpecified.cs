/*
 * Warns when a qtree name is null or empty; a whitespace-only name passes this check, and the
 * name's characters are not examined here.
 */
using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class QtreeNameIsSpecified : ValidatesSpecificProperty<Qtree, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Qtree>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                Add.Warning("qtree name not specified");
            }
        }
    }
}
