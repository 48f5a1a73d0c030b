/*
 * Checks a hybrid aggregate's intended cache drive count against a platform minimum and against
 * the number of SSDs it actually holds. Non-hybrid aggregates get only a debug message. The
 * minimum check and the comparison with the actual count run independently, so one aggregate can
 * get two messages.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class FlashPoolHasRequestedCachedDriveCount : ValidatesSpecificProperty<Aggregate, int>
    {
        public override string PropertyName
        {
            get { return "IntendedCacheDriveCount"; }
        }

        protected override void ValidateProperty(int intendedCacheDriveCount)
        {
            var isHybrid = GetValueAndAddTargets(aggr => aggr.IsHybrid);
            if(isHybrid == false)
            {
                Add.Debug("not flash pool. no validation");
                return;
            }
            var drives = GetValueAndAddTargets(aggr => aggr.Drives);

            var actualCacheDriveCount = GetCacheDriveCount(CurrentPart);

            var platformOS = GetValueAndAddTargets(aggr => aggr.Controller.StorageSystem.BoundPlatformIfKnown);
            // Minimum is the platform's per-aggregate Flash Pool drive count plus the parity
            // drives per group for this RAID type. For example, a platform minimum of 3 with 2
            // parity drives gives 5.
            var minDrvCountForFP = platformOS.MinFlashPoolDriveCountPerAggr + ExtendsRaidType.GetParityCountPerGroup(CurrentPart.RAIDType);

            if(intendedCacheDriveCount < minDrvCountForFP)
            {
                var msg = string.Format("Flash Pool does not meet minimum cached drive count requirement (minimum required {0}; set {1})", minDrvCountForFP, intendedCacheDriveCount);
                Add.Error(msg);
            }

            // Only one branch applies. Want 6 with 0 assigned gives "no cached drives", want 6
            // with 4 gives an insufficient error, want 4 with 6 gives a warning, and equal counts
            // give nothing.
            if(intendedCacheDriveCount > 0 && actualCacheDriveCount == 0)
            {
                Add.Error("aggregate has no cached drives assigned");
            }
            else if(intendedCacheDriveCount > actualCacheDriveCount)
            {
                var msg = string.Format("aggregate has insufficient cached drives assigned (want {0}; got {1})", intendedCacheDriveCount, actualCacheDriveCount);
                Add.Error(msg);
            }
            else if(intendedCacheDriveCount < actualCacheDriveCount)
            {
                var msg = string.Format("aggregate has excess drives assigned (want {0}; got {1})", intendedCacheDriveCount, actualCacheDriveCount);
                Add.Warning(msg);
            }
        }

        /// <summary>
        /// Counts SSD-class drives as cache drives; for a non-hybrid aggregate it returns 0 without
        /// looking at the drives.
        /// </summary>
        private int GetCacheDriveCount(Aggregate aggr)
        {
            if(aggr.IsHybrid)
            {
                return aggr.Drives.Where(d => d.DriveClass == DriveType.SSD).Count();
            }
            return 0;
        }

        public override string ToString()
        {
            return "Flash Pool has requested cached drive count";
        }
    }
}
