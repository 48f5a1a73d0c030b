/*
 * Extension methods that answer capability questions about a bound platform and operating-system
 * row. Aggregate support is decided by the release's supported aggregate types from
 * ExtendsOperatingSystemReleaseRow, and size limits come from the row's own columns. Supported
 * RAID types are read from the row's RAID-limit rows, and each description text is mapped back to
 * a RaidType enum value by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using System.ComponentModel;
using System.Reflection;
using System.Linq.Expressions;
namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsBoundPlatformOSRow
    {
        /// <summary>
        /// Returns the row's 32-bit or 64-bit size limit cast to TiB. Only the 64-bit branch checks
        /// that the release supports the type; the 32-bit limit is returned without a check. Any
        /// other type throws, including VolumeGroup, which the release check can report as
        /// supported.
        /// </summary>
        public static TiB GetAggregateSizeLimitByType(this BoundPlatformOSRow boundPlatform, AggregateType aggregateType)
        {
            switch (aggregateType)
            {
                case AggregateType.Standard32Bit:
                    return (TiB)boundPlatform.MaxAggrSize32bit_TB;
                case AggregateType.Large64Bit:
                    // A release whose version does not start with "8" lists no Large64Bit type, so
                    // asking it for the 64-bit limit throws here instead of returning the column
                    // value.
                    if (!ExtendsOperatingSystemReleaseRow.GetSupportedAggregateTypes(boundPlatform.OperatingSystemReleaseRow).Contains(aggregateType))
                    {
                        string message = string.Format("64-bit aggregates not supported on {0}", boundPlatform.OperatingSystemReleaseRow.FullVersionName);
                        throw new ArgumentOutOfRangeException("aggregateType", message);
                    }
                    return (TiB)boundPlatform.MaxAggrSize64bit_TB;
                default:
                    throw new ArgumentOutOfRangeException("aggregateType", "unknown aggregate type");
            }
        }

        /// <summary>
        /// Yields the same five modes in this fixed order for every platform; the platform model
        /// read above does not affect the result.
        /// </summary>
        public static IEnumerable<CFModeType> GetSupportedCFModes(this BoundPlatformOSRow boundPlatform)
        {
            var platform = boundPlatform.PlatformModel;
            yield return CFModeType.dual_fabric;
            yield return CFModeType.mixed;
            yield return CFModeType.partner;
            yield return CFModeType.single_image;
            yield return CFModeType.standby;
        }

        /// <summary>
        /// Gives the same answer as the guard in GetAggregateSizeLimitByType, so callers can test
        /// support before asking for a limit that would otherwise throw.
        /// </summary>
        public static bool IsAggregateTypeSupported(this BoundPlatformOSRow boundPlatform, AggregateType aggrType)
        {
            return ExtendsOperatingSystemReleaseRow.GetSupportedAggregateTypes(boundPlatform.OperatingSystemReleaseRow).Contains(aggrType);
        }
        
        /// <summary>
        /// Collects the distinct RAID-type description strings from the RAID-limit rows and
        /// converts each one lazily, so an unmatched string throws only when the sequence is
        /// enumerated.
        /// </summary>
        [Obsolete("don't use this util EPIC has all the binding and our unit test pass")]
        public static IEnumerable<RaidType> GetSupportedRaidTypes(this BoundPlatformOSRow boundPlatform)
        {
            IEnumerable<String> raidTypeDescriptions = boundPlatform.GetBoundPlatformOSRAIDLimitsRows()
                                .Select(bprd => bprd.RAIDType).Distinct();
            return raidTypeDescriptions.Select(rd => GetValueFromDescription<RaidType>(rd));
        }
              
        /// <summary>
        /// Scans the enum's fields for a match. A field carrying a DescriptionAttribute matches
        /// only on that description text, and any other field matches on its name. The first match
        /// wins; with no match it throws ArgumentException, and a non-enum T throws
        /// InvalidOperationException.
        /// </summary>
        private static T GetValueFromDescription<T>(string desc)
        {
            if (typeof(T).IsEnum)
            {
                foreach (FieldInfo field in typeof(T).GetFields())
                {
                    DescriptionAttribute attribute = Attribute.GetCustomAttribute(field,
                        typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attribute != null)
                    {
                        if (attribute.Description == desc)
                            return (T)field.GetValue(null);
                    }
                    else
                    {
                        if (field.Name == desc)
                            return (T)field.GetValue(null);
                    }
                }
                throw new ArgumentException("invalid argument");
            }
            else
                throw new InvalidOperationException();
        } 
    }
}
