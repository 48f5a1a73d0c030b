using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// A drive type paired with its rotational speed, so drives of one type but different speeds
    /// are told apart. Its text, e.g. "FC_SAS 15K RPM" or "SSD", labels and keys drive groupings.
    /// </summary>
    public class DriveTypeByRPM
    {
        private readonly string driveType;
        private readonly decimal rotationalSpeed_kRPM;

        public DriveTypeByRPM(string driveType, decimal rotationalSpeed_kRPM)
        {
            this.driveType = driveType;
            this.rotationalSpeed_kRPM = rotationalSpeed_kRPM;
        }

        /// <summary>
        /// Drives without a speed (SSD) show the type alone.
        /// </summary>
        public override string ToString()
        {
            return rotationalSpeed_kRPM > 0 ? string.Format("{0} {1:0.#}K RPM", driveType, rotationalSpeed_kRPM) : driveType;
        }
    }

    public static class ExtendsDriveRowToProvideDriveTypeByRPM
    {
        public static DriveTypeByRPM DriveTypeByRPM(this DriveRow driveRow)
        {
            return new DriveTypeByRPM(driveRow.DriveType, driveRow.DriveSpeed);
        }
    }
}
