using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// The sizing facts of a fuzzy drive: its capacity summary, and the right-sized capacity
    /// that the older RAID calculations read from it.
    /// </summary>
    public class FuzzyDriveSizingDetails
    {
        public FuzzyDriveSizingDetails(DriveSummary driveCapacitySummary)
        {
            DriveCapacitySummary = driveCapacitySummary;
        }

        public DriveSummary DriveCapacitySummary { get; private set; }

        public GiB RightSizedCapacity
        {
            get { return DriveCapacitySummary.RightSizedCapacity; }
        }
    }
}
