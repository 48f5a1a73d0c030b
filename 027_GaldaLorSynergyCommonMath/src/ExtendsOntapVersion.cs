/*
 * Picks how aggregate size limits are counted for a given OS version.
 */
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsOntapVersion
    {
        /// <summary>
        /// Parsed once and shared as the exclusive bounds of the data-drives-only window.
        /// </summary>
        private static readonly OntapVersion ontap73 = OntapVersion.FromVersionString("7.3");
        private static readonly OntapVersion ontap10 = OntapVersion.FromVersionString("10.0");

        public static AggregateLimitType GetAggregateLimitType(this OntapVersion ontapVersion)
        {
            // Both bounds are exclusive: 8.1 gives ByDataDrives, while 7.3 and 10.0 each give
            // ByDataAndParityDrives.
            return (ontapVersion > ontap73) && (ontapVersion < ontap10)
                ? AggregateLimitType.ByDataDrives
                : AggregateLimitType.ByDataAndParityDrives;
        }

        public static AggregateLimitType GetAggregateLimitType(this OntapVersion ontapVersion, PlatformModelRow platform)
        {
            // An E-Series platform always counts data and parity drives, whatever its version; a
            // null platform falls back to the version rule.
            return ((platform != null) && platform.IsESeries())
                ? AggregateLimitType.ByDataAndParityDrives
                : ontapVersion.GetAggregateLimitType();
        }
    }
}
