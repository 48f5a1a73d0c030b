using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things
{
    // ReSharper disable once InconsistentNaming
    public static class ExtendAggregate
    {
        /// <summary>
        /// Guaranteed volumes count as provisioned size divided by this, so 100 GiB counts as about
        /// 101.06 GiB.
        /// </summary>
        static private decimal thickVolumeConsumeDivider = new decimal(0.9895);
        /// <summary>
        /// Non-guaranteed volumes count at 1% of their provisioned size, so 100 GiB counts as 1
        /// GiB.
        /// </summary>
        static private decimal thinVolumeConsumeDivider = new decimal(100);
        /// <summary>
        /// Get Aggregate total provisioned space in bytes. Spaces are measured per guarantee type of the volume
        /// </summary>
        /// <returns></returns>
        public static long ProvisionedSpace_Byte(this Aggregate aggregate)
        {
            // Guaranteed volumes add their consumed size, truncated to whole bytes, while the
            // others add their full provisioned size.
            var sumOfGuaranteedVolume = (long)aggregate.Volumes.Where(v => v.IsVolumeGuaranteed()).Sum(v => v.GetVolumeConsumedSize());
            var sumOfNonGuaranteedVolume = aggregate.Volumes.Where(v => !v.IsVolumeGuaranteed()).Sum(v => v.ProvisionedSize_Bytes);
            return sumOfGuaranteedVolume + sumOfNonGuaranteedVolume;
        }

        /// <summary>
        /// Check if the aggregate data constituent is provisioned
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static bool IsDataConstituentProvisioned(this Aggregate aggregate)
        {
            return aggregate.Volumes.Where(v => v.ConstituentRole == ConstituentRoleType.Data && v.InfiniVol != null && v.InfiniVol.IsVolumeGuaranteed()).Any();
        }
        
        /// <summary>
        /// Get Aggregate provisioned space in %. Percentage is calculated from usable aggregate size and provisioned space
        /// </summary>
        /// <returns></returns>
        public static double ProvisionedSpace_Pct(this Aggregate aggregate)
        {
            var totalUsableAggrSpace_GB = aggregate.DetermineUsableCapacityFromDataDrives();
            // The usable capacity is turned into KiB and then multiplied by 1024 to get bytes. The
            // result is 0 when usable capacity is not positive, which avoids dividing by zero.
            return totalUsableAggrSpace_GB.Value > 0 ? System.Convert.ToDouble(aggregate.ProvisionedSpace_Byte()) / (double)(((KiB)totalUsableAggrSpace_GB).Value * 1024) * 100 : 0;
        }

        /// <summary>
        /// Get Aggregate guaranteed space in bytes. Guaranteed are measured per guarantee type of the volume
        /// </summary>
        /// <returns></returns>
        public static long GuaranteedSpace_Byte(this Aggregate aggregate)
        {
            // Unlike ProvisionedSpace_Byte, every volume counts here by consumed size, thin ones
            // at 1%. The fraction is dropped.
            return (long)aggregate.Volumes.Sum(v => v.GetVolumeConsumedSize());
        }

        public static double GuaranteedSpace_Pct(this Aggregate aggregate)
        {
            var totalUsableAggrSpace_GB = aggregate.DetermineUsableCapacityFromDataDrives();
            return totalUsableAggrSpace_GB.Value > 0 ? System.Convert.ToDouble(aggregate.GuaranteedSpace_Byte()) / ((double)((KiB)totalUsableAggrSpace_GB).Value * 1024) * 100 : 0;
        }

        /// <summary>
        /// Get Aggregate provisioned space in GiB. Spaces are measured per guarantee type of the volume
        /// </summary>
        /// <returns></returns>
        public static GiB ProvisionedSpace_GiB(this Aggregate aggregate)
        {
            return (GiB)KiB.ByteValueToKiB(aggregate.ProvisionedSpace_Byte());
        }

        /// <summary>
        /// If mirrored aggr = 2, non mirrored = 1
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static int RequiredPlexCount(this Aggregate aggregate)
        {
            return aggregate.IsSyncMirrored ? 2 : 1;
        }

        /// <summary>
        /// Devide number of drives into required num plex
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static int RequiredAggregateDriveCountPerPlex(this Aggregate aggregate)
        {
            // Integer division, so a mirrored aggregate with 9 drives gives 4 per plex and the odd
            // drive is dropped.
            return aggregate.IntendedDriveCount / (aggregate.RequiredPlexCount());
        }

        /// <summary>
        /// Checks if the aggregate has a data constituent
        /// </summary>
        /// <param name="aggregate"></param>
        /// <returns></returns>
        public static bool ContainsDataConstituent(this Aggregate aggregate)
        {
            return aggregate.Volumes.Where(v => v.ConstituentRole == ConstituentRoleType.Data).Any();
        }

        /// <summary>
        /// Gets the aggregate Overcommitment Ratio
        /// </summary>
        /// <param name="aggr"></param>
        /// <returns></returns>
        public static decimal GetAggrOvercommitmentRatio(this Aggregate aggr)
        {
            var totalAggrUsableSpace_GB = aggr.DetermineUsableCapacityFromDataDrives();
            decimal spaceOvercommited = Math.Max(0, (aggr.ProvisionedSpace_GiB() - totalAggrUsableSpace_GB).Value);
            // Zero usable capacity gives 0 rather than dividing by it.
            // Under-provisioned aggregates give 0, not a negative ratio.
            return totalAggrUsableSpace_GB.Value != 0 ? spaceOvercommited / totalAggrUsableSpace_GB.Value : 0;
        }

        /// <summary>
        /// Determine Aggregate Free Space in consideration of T58 reservation from actual provision size
        /// </summary>
        /// <param name="aggr"></param>
        /// <returns></returns>
        public static GiB DetermineAggregateFreeUsableCapacity(this Aggregate aggr, bool isGuaranteed, bool isInfiniteVol)
        {
            var totalAggrUsableSpace_GB = aggr.DetermineUsableCapacityFromDataDrives();

            // Only 91% of usable space is kept when an infinite volume is requested or any data
            // constituent is already present, so 1000 GiB becomes 910 GiB.
            if (isInfiniteVol || aggr.Volumes.Where(v => v.ConstituentRole == ConstituentRoleType.Data).Any())
            {
                totalAggrUsableSpace_GB *= ((decimal)91) / 100;
            }

            // Consumed sizes are summed as decimal and truncated to whole bytes before conversion.
            var totalUsedAggrPhysicalSpace = aggr.Volumes.Count == 0 ? 0 : decimal.ToInt64(aggr.Volumes.Sum(v => v.GetVolumeConsumedSize()));

            decimal guaranteeModifier = isGuaranteed ? thickVolumeConsumeDivider : 100;

            var freeUsableAggrSpace_GB = (totalAggrUsableSpace_GB - (GiB)KiB.ByteValueToKiB(totalUsedAggrPhysicalSpace)) * guaranteeModifier;
            return freeUsableAggrSpace_GB;
        }

        /// <summary>
        /// This overload never applies the infinite-volume reduction unless the aggregate already
        /// holds a data constituent.
        /// </summary>
        public static GiB DetermineAggregateFreeUsableCapacity(this Aggregate aggr, /** less tolerance for user promised space **/bool isGuaranteed = true)
        {
            return DetermineAggregateFreeUsableCapacity(aggr, isGuaranteed, false);
        }

        /// <summary>
        /// Get actual volume size consumed from an aggregate in bytes
        /// </summary>
        /// <returns></returns>
        public static decimal GetVolumeConsumedSize(this Volume vol)
        {
            if (vol.IsVolumeGuaranteed())
            {
                return (decimal)vol.ProvisionedSize_Bytes / thickVolumeConsumeDivider ;
            }
            else
            {
                return (decimal)vol.ProvisionedSize_Bytes / thinVolumeConsumeDivider;
            }
        }
    }
}
