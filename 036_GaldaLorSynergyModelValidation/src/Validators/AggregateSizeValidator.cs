/*
 * Base for validators that need an aggregate's drive count and capacity summary.
 * GetAggregateSummary uses the intended drive capacity and count when both are set, and builds a
 * RAID estimate from them. Otherwise it summarises the drives actually assigned, or returns null
 * when there are none, so callers must handle null. Each property read goes through
 * GetValueAndAddTargets, so every input to the summary is also registered as a dependency target.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Abstract base for validations that need to figure out how much physical and usable capacity an aggregate has
    /// </summary>
    public abstract class AggregateSizeValidator : ValidatesSpecificType<Aggregate>
    {
        protected AggregateDriveCountAndCapacitySummary GetAggregateSummary()
        {
            DriveSummary driveCapacityInfo = GetValueAndAddTargets(a => a.IntendedDriveCapacityInfo);
            int intendedDriveCount = GetValueAndAddTargets(a => a.IntendedDriveCount);
            // Intent wins only when capacity info is present and the intended count is nonzero;
            // either one missing falls back to the assigned drives.
            if (driveCapacityInfo == null || intendedDriveCount == 0)
            {
                return GetSummaryFromAssignedDrives();
            }
            else
            {
                return GetSummaryFromIntent();
            }
        }

        private AggregateDriveCountAndCapacitySummary GetSummaryFromAssignedDrives()
        {
            INotifiableCollection<Drive> drives = GetValueAndAddTargets(a => a.Drives);
            if (drives.Count == 0)
            {
                return null; // cannot summarize with no drives
            }
            // Targets are registered before summarising, because SummarizeDriveCountsAndCapacities
            // reads the part directly rather than through GetValueAndAddTargets.
            AddTargetsRequiredForPhysicalCapacitySummary();
            return ExtendsModelObjectsToProvideCapacitySummaries.SummarizeDriveCountsAndCapacities(base.CurrentPart);
        }

        private void AddTargetsRequiredForPhysicalCapacitySummary()
        {
            // these GetValueAndAddTargets calls attach events without using the returned values, because dependency tracking is accomplished as a side effect
            Aggregate aggregate = base.CurrentPart;
            Proportion snapres = GetValueAndAddTargets(a => a.SnapReserve);
            bool isSyncMirrored = GetValueAndAddTargets(a => a.IsSyncMirrored);
            // Calling Sum forces the Select to run, so every drive's CapacitySummary is registered
            // as a target.
            decimal physCap = GetValueAndAddTargets(a => a.Drives).Select(GetDriveRightSizedCapacityGiBAndAddTarget).Sum();
        }

        private decimal GetDriveRightSizedCapacityGiBAndAddTarget(Drive drive)
        {
            DriveSummary driveCap = GetValueAndAddTargets(drive, d => d.CapacitySummary);
            return driveCap.RightSizedCapacity.Value; // return in GiB
        }

        private AggregateDriveCountAndCapacitySummary GetSummaryFromIntent()
        {
            // The estimate is always computed as a Large64Bit aggregate, whatever the aggregate's
            // own AggrType is.
            return PerformsRAIDCalculations.GetAggregateCapacityEstimate(
                  GetValueAndAddTargets(a => a.IntendedDriveCapacityInfo),
                  GetValueAndAddTargets(a => a.RAIDType),
                  GetValueAndAddTargets(a => a.RaidSize),
                  GetValueAndAddTargets(a => a.IntendedDriveCount),
                  GetValueAndAddTargets(a => a.SnapReserve),
                  GetValueAndAddTargets(a => a.IsSyncMirrored),
                  GetValueAndAddTargets(a => a.IsHybrid),
                  AggregateType.Large64Bit);
        }
    }
}
