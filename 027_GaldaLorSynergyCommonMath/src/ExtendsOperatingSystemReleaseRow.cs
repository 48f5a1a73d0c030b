/*
 * Extension methods that read capabilities from an operating-system release row. They parse its
 * version, list the aggregate types it supports, and, through an obsolete path, decide from the
 * version's leading characters whether limits count only data disks.
 */
using System;
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsOperatingSystemReleaseRow
    {
        public static OntapVersion GetParsedOntapVersion(this OperatingSystemReleaseRow release)
        {
            // Relies on an explicit conversion from the row to OntapVersion.
            return (OntapVersion)release;
        }

        public static IEnumerable<AggregateType> GetSupportedAggregateTypes(this OperatingSystemReleaseRow release)
        {
            // A SANtricity family release supports volume groups and nothing else.
            if (release.OperatingSystemFamilyRow.OSTypeName.Equals("SANtricity"))
            {
                yield return AggregateType.VolumeGroup;
            }
            else
            {
                // A version starting with "8" yields Large64Bit first and then Standard32Bit;
                // other versions yield only Standard32Bit.
                if (release.Version.StartsWith("8"))
                {
                    yield return AggregateType.Large64Bit;
                }
                yield return AggregateType.Standard32Bit;
            }
        }

        /// <summary>
        /// Decides from characters of the version string: any "6" release gives false, any "8"
        /// release gives true, and a "7" release gives true only when its minor digit is not 0, 1
        /// or 2. For example, "7.3" gives true and "7.2" gives false. Any other leading character
        /// throws.
        /// </summary>
        [Obsolete("Use GetAggregateLimitType extension method on the OntapVersion")]
        public static bool EnforcesAggregateLimitsByDataDiskPreWaflYield(this OperatingSystemReleaseRow release)
        {
            switch (release.Version[0])
            {
                case '6': return false;
                case '7':
                    return (release.Version.Length >= 2)
                           && (release.Version[1] == '.')
                           && (release.Version[2] != '0')
                           && (release.Version[2] != '1')
                           && (release.Version[2] != '2');
                case '8': return true;
                default:  throw new ArgumentOutOfRangeException("release.Version");
            }
        }
    }
}
