/*
 * Extension methods that turn drive sets and drives into short display text. A drive set shows its
 * storage system's name, or a placeholder when the set or its system is missing. A drive shows its
 * name, its array's vendor and a size in whole GB.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public static class DescribesThirdPartyDriveSets
    {
        public static string GetDescription(this ThirdPartyDriveSet driveSet)
        {
            if (driveSet == null)
            {
                return "(null)";
            }
            return driveSet.StorageSystem == null ? "(unallocated)" : driveSet.StorageSystem.StorageSystemName;
        }

        public static string GetDescription(this ThirdPartyDrive drive)
        {
            String driveName = drive.Name == null ? string.Empty : drive.Name;
            // The raw marketing capacity is used first and truncated to a whole number; only when
            // it is 0 is Size_Bytes converted instead.
            long driveSize = (long)drive.CapacitySummary.RawMarketingCapacity.Value;
            if (driveSize ==0)
            {
                driveSize=ConvertByteToSizeInUnit(drive.Size_Bytes,"GB");
            }
            string vendorName = drive.DriveSet == null ? string.Empty : drive.DriveSet.Array.ThirdPartyVendor;

            return string.Format("{0}({1}-{2}GB)", driveName, vendorName, driveSize);

        }

        private static long ConvertByteToSizeInUnit(long bytevalue, string unit)
        {
            decimal size;
            switch (unit)
            {
                case "MB":
                    size = bytevalue / 1000 / 1000;
                    break;
                case "GB":
                    // Long division truncates at each step before the result becomes decimal, so
                    // 1,999,999,999 bytes gives 1,999,999 then 1,999 then 1 GB.
                    size = bytevalue / 1000 / 1000 / 1000;
                    break;
                case "TB":
                    size = bytevalue / 1000 / 1000 / 1000 / 1000;
                    break;
                default:
                    throw new NotImplementedException();
            }
            return (long)size;
        }
    }
}
