using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the name of a <see cref="ThirdPartyDrive"/> does not clash with
    ///   other names in its <see cref="ThirdPartyArray"/> or scenario model.
    /// </summary>
    public class ThirdPartyDriveNameDoesNotClash : ValidatesSpecificPropertyForClashing<ThirdPartyDrive, string>
    {
        ThirdPartyDriveSet driveSet;

        public override string PropertyName
        {
            get { return "Name"; }
        }
      
        protected override void FetchBeforeValidation()
        {
            driveSet = GetValueAndAddTargets((ThirdPartyDrive d) => d.DriveSet);
        }
        
        protected override IEnumerable<ThirdPartyDrive> FindPotentiallyClashingParts()
        {
            // A drive not yet placed in a drive set has nothing to clash with.
            if (driveSet == null)
            {
                return Enumerable.Empty<ThirdPartyDrive>();
            }
            // Gathers drives across all drive sets of the array, so names must be unique
            // array-wide, not just within one set.
            return driveSet.Array.ThirdPartyDriveSets.SelectMany((ThirdPartyDriveSet driveSets) => driveSets.Drives);
        }
    }
}
