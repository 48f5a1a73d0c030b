/*
 * Reports an error for a third-party drive whose name is null or empty; a name made only of spaces
 * passes. The class is marked Obsolete, so any use of it draws a compiler warning.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the name of a <see cref="ThirdPartyDrive"/> is specified.
    /// </summary>
    [Obsolete("Will drive users insane.")]
    public class ThirdPartyDriveNameIsSpecified : ValidatesSpecificProperty<ThirdPartyDrive, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override void ValidateProperty(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                Add.Error("ThirdParty LUN name not specified");
            }
        }
    }
}
