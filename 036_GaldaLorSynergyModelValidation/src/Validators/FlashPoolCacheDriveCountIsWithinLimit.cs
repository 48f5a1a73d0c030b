/*
 * Checks that the total capacity of SSD cache drives in Flash Pool (hybrid) aggregates stays
 * within the bound platform's cache limit, and adds an error when it is exceeded.
 * ValidateFlashPool first needs a controller, a storage system and a bound platform; if any of
 * them is missing it adds a debug message and skips the check. Cache drives are gathered across
 * the whole storage system, not only the aggregate being validated. Platforms whose version parses
 * below 8.2 get the limit split evenly per controller; later versions compare the system-wide sum
 * against the full limit.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class FlashPoolCacheDriveCountIsWithinLimit : FlashPoolValidator
    {
        protected override void ValidateFlashPool(Aggregate aggr)
        {
            // Both links must be present because every later step goes through the controller's
            // storage system, for CurrentPart as well as for aggr.
            if (CurrentPart.Controller == null || CurrentPart.Controller.StorageSystem == null)
            {
                this.Add.Debug("can't validate. aggregate no controller info");
                return;
            }

            GetValueAndAddTargets(a => a.IntendedCacheDriveCount);
            GetValueAndAddTargets(a => a.Drives);

            // Without a bound platform there is no limit to compare against, so the check ends
            // with a debug message.
            var platform = GetValueAndAddTargets(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
            if (platform == null)
            {
                this.Add.Debug("can't validate. storage system has no bound platform");
                return;
            }
            var ctrlCnt = aggr.Controller.StorageSystem.Controllers.Count;

            var maxSizeinTB = platform.MaxCache_with_Pool_no_Flash_TB;

            // A drive counts only if it is an SSD, supports Flash Pool, has role "data", sits in a
            // hybrid aggregate and has Pool equal to 0.
            var allCacheDrives = from drive in CurrentPart.Controller.StorageSystem.AllDrives
                                where drive.DriveClass == CommonMath.DriveType.SSD && drive.SupportFlashPool() &&
                                drive.Role == "data" && drive.Aggregate.IsHybrid && drive.Pool == 0
                                select drive;

            if (CommonMath.OntapVersion.FromVersionString(platform.Version) < CommonMath.OntapVersion.FromVersionString("8.2"))
            {
                // Before 8.2 the limit applies per controller. For example, a 24 TB maximum on a
                // two-controller system allows 12 per controller, and each controller's own drive
                // sum is tested against that share.
                var grpedDrivesByCont = from d in allCacheDrives group d by d.Aggregate.Controller;
                foreach (var grp in grpedDrivesByCont)
                {

                    var totalTiBOnController = grp.Sum(d => ((TiB)d.CapacitySummary.RightSizedCapacity).Value);
                    if (totalTiBOnController > (maxSizeinTB / ctrlCnt))
                    {
                        var msg = String.Format("total Flash Pool SSD cache drive exceed max on controller {0}. Max: {1:F2} TiB; total configured: {2:F2} TiB", grp.Key.Name, maxSizeinTB / ctrlCnt, totalTiBOnController);
                        this.Add.Error(msg);
                    }
                }
            }
            else
            {
                // From 8.2 on, one sum over all cache drives in the system is compared with the
                // undivided platform maximum.
                var totalTB = allCacheDrives.Sum(d => ((TiB)d.CapacitySummary.RightSizedCapacity).Value);

                if (maxSizeinTB < totalTB)
                {
                    var msg = String.Format("Flash Pool SSD cache drive exceed max. Max: {0:F2} TB; configured: {1:F2} TB", maxSizeinTB, totalTB);
                    this.Add.Error(msg);
                }
            }
        }
    }
}
