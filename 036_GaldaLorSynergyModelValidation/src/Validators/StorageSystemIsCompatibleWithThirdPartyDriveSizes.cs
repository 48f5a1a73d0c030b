/*
 * Checks each third-party drive's size in bytes against the minimum and maximum sizes that
 * VSeriesLunLimits gives for the storage system's platform/OS row. The drives come from the
 * system's AllDrives, filtered to ThirdPartyDrive, and the size is the compared property.
 * ValidateSubPropertyAgainstMainProperty is overridden with a range check, while
 * GetCompatiblePartInformation returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the size of a <see cref="ThirdPartyDrive"/> is compatible with
    /// the platform/OS bundle of a storage system.
    /// </summary>
    public class StorageSystemIsCompatibleWithThirdPartyDriveSizes : StorageSystemIsCompatibleWith<ThirdPartyDrive, long>
    {
        protected override IEnumerable<long> GetCompatiblePartInformation(BoundPlatformOSRow platformInfo)
        {
            return Enumerable.Empty<long>();
        }

        protected override IEnumerable<ThirdPartyDrive> GetSubPartsAndAddTargets(StorageSystem system)
        {
            return GetValueAndAddTargets(system, s => s.AllDrives).OfType<ThirdPartyDrive>();
        }

        protected override long GetSubPropertyAndAddTargets(ThirdPartyDrive drive)
        {
            return GetValueAndAddTargets(drive, d => d.Size_Bytes);
        }

        protected override void ValidateSubPropertyAgainstMainProperty(BoundPlatformOSRow platformInfo, long sizeBytes, IEnumerable<ThirdPartyDrive> drives)
        {
            Tuple<int, long> limits = VSeriesLunLimits.GetThirdPartyDriveSizeLimits(platformInfo);
            // Both bounds are inclusive. With limits (100, 1000), a size of 99 gives the minimum
            // error and 1001 gives the maximum error; 100 or 1000 only add an information entry.
            if (sizeBytes < limits.Item1)
            {
                Add.Error("Third Party Drive size less than the minimum requirement");
            }
            else if (sizeBytes > limits.Item2)
            {
                Add.Error("Third Party Drive size exceed the maximum limit");
            }
            else
            {
                Add.Information(this.ToString());
            }
        }
    }
}
