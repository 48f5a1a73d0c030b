using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// One row of a drive summary: a drive description (type and speed, or "Totals") with the
    /// counts and capacities of the drives it covers.
    /// </summary>
    public class GroupedDriveCountAndCapacitySummary
    {
        public string DriveDescription { get; set; }

        public DriveCountAndCapacitySummary DriveCountAndCapacitySummary { get; set; }

        public TiB EstimatedUsableCapacity_TiB
        {
            get { return DriveCountAndCapacitySummary.UsableCapacity_GiB; }
        }

        public decimal MarketedCapacity_TB
        {
            get { return ((TB)DriveCountAndCapacitySummary.MarketingCapacity_GB).Value; }
        }
    }
}
