/*
 * Checks a qtree's security style: a missing style is a warning, and any other value must be
 * exactly one of three lowercase names.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class QtreeHasAValidSecurityStyle : ValidatesSpecificProperty<Qtree, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Qtree>.SecurityStyle; }
        }

        protected override void ValidateProperty(string securityStyle)
        {
            var validStyles = new[] { "unix", "ntfs", "mixed" };
            if (String.IsNullOrEmpty(securityStyle))
            {
                Add.Warning("qtree security style is not specified.");
            }
            else
            {
                // Contains uses default string equality, so "UNIX" or " unix" is reported as
                // invalid.
                if (!validStyles.Contains(securityStyle))
                {
                    Add.Error("qtree security style is invalid.");
                }
            }
        }
    }
}
