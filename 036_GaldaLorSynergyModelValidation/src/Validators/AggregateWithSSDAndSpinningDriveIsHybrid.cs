/*
 * Requires that an aggregate whose distinct drive classes are exactly SSD plus one non-SATA class
 * be a Flash Pool, and that a Flash Pool have exactly that mix. Drive classes are gathered once
 * before validation as a deferred LINQ query, so each Count or Contains call enumerates the drives
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateWithSSDAndSpinningDriveIsHybrid : FlashPoolValidator
    {
        private IEnumerable<DriveType> driveTypes;

        protected override void FetchBeforeValidation()
        {
            this.driveTypes = GetValueAndAddTargets(a => a.Drives).Select(drive => drive.DriveClass).Distinct();
        }

        protected override void ValidateFlashPool(Aggregate aggr)
        {
            // For example, {SSD, SAS} passes, while {SSD, SATA}, {SSD} alone, or three classes are
            // errors for a Flash Pool.
            if (driveTypes.Count() != 2 || !driveTypes.Contains(DriveType.SSD) || driveTypes.Contains(DriveType.SATA))
            {
                Add.Error("Flash Pool can have SSD and only one type of spinning drive.");
            }
        }

        protected override void ValidateNormalAggregate(Aggregate aggr)
        {
            // This is the exact opposite of the Flash Pool test, so a non-hybrid {SSD, SAS}
            // aggregate is an error, while {SSD, SATA} or a single class passes.
            if (driveTypes.Count() == 2 && driveTypes.Contains(DriveType.SSD) && !driveTypes.Contains(DriveType.SATA))
            {
                Add.Error("aggregate with SSD and only one type of spinning drive should be Flash Pool.");
            }
        }

        public override string ToString()
        {
            if (!CurrentPart.IsHybrid)
            {
                // The word "mixed " is added whenever more than one drive class is present, even
                // when that mix is valid.
                string type = driveTypes.Count() > 1 ? "mixed " : string.Empty;
                return string.Format("aggregate has valid {0}drives", type);
            }

            return "aggregate with SSD and spinning drive is Flash Pool.";
        }
    }
}
