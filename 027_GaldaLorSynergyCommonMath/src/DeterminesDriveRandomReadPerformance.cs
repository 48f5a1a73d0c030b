/*
 * Gives a rough random-read rate for one drive from its rotational speed; extension methods for
 * drive summaries and drive rows both feed one lookup.
 */
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public static class DeterminesDriveRandomReadPerformance
    {
        public static decimal GetRoughlyEstimatedRandomReadsAt20ms(this DriveSummary driveSummary)
        {
            return GetRoughlyEstimatedRandomReadsAt20ms((int)driveSummary.RotationalSpeed_kRPM);
        }

        public static decimal GetRoughlyEstimatedRandomReadsAt20ms(this DriveRow driveRow)
        {
            return GetRoughlyEstimatedRandomReadsAt20ms((int)driveRow.DriveSpeed);
        }

        /// <summary>
        /// Speeds are truncated to whole thousands of RPM, so 7.2 becomes 7. Only 15, 10 and 50
        /// have their own values, and every other speed gets the fallback of 40.
        /// </summary>
        static decimal GetRoughlyEstimatedRandomReadsAt20ms(int rotationSpeedInKiloRPM)
        {
            switch (rotationSpeedInKiloRPM)
            {
                case 15:
                    return 190;
                case 10:
                    return 100;
                case 50:
                    return 7000;
                default:
                    return 40;
            }
        }
    }
}
