/*
 * Holds two Flash Pool checks on an aggregate's raid groups, each plugged into
 * FlashPoolValidator's ValidateFlashPool hook. One requires a raid group containing an SSD and a
 * single drive class across such groups. The other requires a raid group with a non-SSD drive, a
 * single drive class across those groups, and no LUN drives there.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class FlashPoolHasAtleastOneSSDRaidGroup : FlashPoolValidator
    {
        protected override void ValidateFlashPool(Aggregate aggr)
        {
            // A group counts as SSD if any one of its drives is SSD, so a mixed group is included
            // here and caught by the class count below.
            var ssdRaidGroups = GetValueAndAddTargets(a => a.RaidGroups)
                .Where(rg => rg.Drives.Select(drive => drive.DriveClass).Contains(DriveType.SSD));

            if(ssdRaidGroups.Count() == 0)
            {
                Add.Error("Flash Pool must have at least one SSD raid group.");
                return;
            }
            // Drives from all SSD groups are pooled before grouping by class. Since each group
            // holds an SSD, a count above 1 means some non-SSD drive sits in an SSD group.
            var numberOfDriveClasses = ssdRaidGroups.SelectMany(rg => rg.Drives).GroupBy(drive => drive.DriveClass).Count();
            if(numberOfDriveClasses > 1)
            {
                Add.Error("SSD raid group can not have mixed drives");
            }
        }
        
        public override string ToString()
        {
            return "Flash Pool must have at least one SSD raid group";
        }
    }

    public class FlashPoolHasAtleastOneSpinningDriveRaidGroup : FlashPoolValidator
    {
        protected override void ValidateFlashPool(Aggregate aggr)
        {
            // Any non-SSD drive marks a group as spinning, so a group mixing SSD and HDD also
            // lands here.
            var hddRaidGroups = GetValueAndAddTargets(a => a.RaidGroups)
                .Where(rg => rg.Drives.Where(d => !(d.DriveClass == DriveType.SSD)).Any());
 
            if(hddRaidGroups.Count() == 0)
            {
                Add.Error("Flash Pool has no spinning drive raid group");
                return;
            }
            var drivesInAllRaidGroups = hddRaidGroups.SelectMany(rg => rg.Drives);
            // Classes are pooled across all spinning groups, so two separate groups of different
            // spinning classes also trigger this error.
            if(drivesInAllRaidGroups.GroupBy(drive => drive.DriveClass).Count() > 1)
            {
                Add.Error("spinning drive raid group can not have mixed drives");
                return;
            }
            // Reached only when the pooled drives share one class, so this fires only when every
            // drive in those groups is a LUN.
            if(drivesInAllRaidGroups.Where(d => d.DriveClass == DriveType.LUN).Any())
            {
                Add.Error("Flash Pool on V-Series systems is only supported when using only GaldaLor SSD and HDD");
            }
        }

        public override string ToString()
        {
            return "Flash Pool has at least one spinning drive raid group";
        }
    }
}
