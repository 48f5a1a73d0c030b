/*
 * Static sizing rules for disk storage planning: RAID group sizes, parity and minimum disk counts
 * keyed on exact RAID-type strings, plus binary (1024-based) unit conversion. Size lookups first
 * call GetDiskType on the disk string. Drive models are looked up through the SynergyDataManager
 * singleton, using the model and version of the storage-system row found by cluster ID. Anything
 * classed as "LUN" is instead matched by name against that row's VSeriesLUN rows.
 * MaxinumDisksAllowforAggr and CalculateDisksUsableSize build on those lookups together with the
 * parity and RG rules. No state is kept between calls, so the methods can be called in any order.
 */
namespace SDS_Utils {
    using System;
    using System.Data;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using static GaldaLor.Synergy.Data.DM;
    using System.Linq;

    /// <summary>
    /// StandardModule gives the class Visual Basic module semantics; every member is static and
    /// needs no instance.
    /// </summary>
    [StandardModule]
    public sealed class WAFL {
        /// <summary>
        /// RAID types are matched exactly and case-sensitively, and model patterns are
        /// case-sensitive too. An unknown RAID type, a null argument or a model matching no pattern
        /// keeps the default of 14. For example, "RAID4" with a model containing "ATA" gives 7.
        /// </summary>
        public static long DefaultRGSize(string DiskModel, string RaidType) {
            long num = 14L;
            if ((DiskModel != null) && (RaidType != null)) {
                string compareVal = RaidType;
                if (Operators.CompareString(compareVal, "RAID-DP", false) == 0) {
                    // FC is tested before ATA, so a model string containing both substrings takes
                    // the FC value.
                    if (LikeOperator.LikeString(DiskModel, "*FC*", CompareMethod.Binary)) {
                        num = 16L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*ATA*", CompareMethod.Binary)) {
                        num = 14L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*SAS*", CompareMethod.Binary)) {
                        num = 16L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*SSD*", CompareMethod.Binary)) {
                        num = 23L;
                    }

                }
                else if (Operators.CompareString(compareVal, "RAID4", false) == 0) {
                    if (LikeOperator.LikeString(DiskModel, "*FC*", CompareMethod.Binary)) {
                        num = 8L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*ATA*", CompareMethod.Binary)) {
                        num = 7L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*SAS*", CompareMethod.Binary)) {
                        num = 8L;
                    }
                    else if (LikeOperator.LikeString(DiskModel, "*SSD*", CompareMethod.Binary)) {
                        num = 8L;
                    }

                }
                else if (Operators.CompareString(compareVal, "RAID0", false) == 0) {
                    num = 8L;
                }
            }
            return num;
        }

        /// <summary>
        /// The default of 8 is returned for null arguments or an unknown RAID type. For RAID-DP the
        /// limit depends on whether the model contains "ATA" and whether the version string starts
        /// with "8.". For example, ATA on "8.1" gives 20, and ATA on "7.3" gives 16.
        /// </summary>
        public static long MaxRGSize(string DiskModel, string RaidType, string ontapVersion) {
            long num = 8L;
            if ((DiskModel != null) && (RaidType != null)) {
                string compareVal = RaidType;
                if (Operators.CompareString(compareVal, "RAID-DP", false) == 0) {
                    if (LikeOperator.LikeString(DiskModel, "*ATA*", CompareMethod.Binary)) {
                        // A null version is treated like a pre-8 version rather than throwing.
                        if ((ontapVersion != null) && ontapVersion.StartsWith("8.")) {
                            num = 20L;
                        }
                        else {
                            num = 16L;
                        }
                    }
                    else {
                        num = 28L;
                    }

                }
                else if (Operators.CompareString(compareVal, "RAID4", false) == 0) {
                    if (LikeOperator.LikeString(DiskModel, "*ATA*", CompareMethod.Binary)) {
                        num = 7L;
                    }
                    else {
                        num = 14L;
                    }

                }
                else if (Operators.CompareString(compareVal, "RAID0", false) == 0) {
                    num = 26L;
                }
            }
            return num;
        }

        /// <summary>
        /// RAID0 and any unrecognised or differently cased type both yield zero parity disks.
        /// Callers subtract this value per RG, so an unknown type counts every disk as data.
        /// </summary>
        public static long ParityDisksPerRG(string RAIDType) {
            long num = 0L;
            string compareVal = RAIDType;
            if (Operators.CompareString(compareVal, "RAID-DP", false) == 0) {
                num = 2L;
            }

            else {
                if (Operators.CompareString(compareVal, "RAID4", false) == 0) {
                    num = 1L;
                }

                else {
                    if (Operators.CompareString(compareVal, "RAID0", false) == 0) {
                        num = 0L;
                    }

                }

            }

            return num;
        }

        ///(RG Data + RG Parity) = Minimum Disk Per RG
        public static long MinDisksPerRG(string RAIDType) {
            // This is always one more than ParityDisksPerRG for the three known types. Any other
            // string falls back to 1.
            long num = 1L;
            string compareVal = RAIDType;
            if (Operators.CompareString(compareVal, "RAID-DP", false) == 0) {
                num = 3L;
            }

            else {
                if (Operators.CompareString(compareVal, "RAID4", false) == 0) {
                    num = 2L;
                }

                else {
                    if (Operators.CompareString(compareVal, "RAID0", false) == 0) {
                        num = 1L;
                    }

                }

            }

            return num;
        }

        public static string GetDiskType(string diskModel) {
            // A whitespace-only model returns the empty string, which callers do not treat as
            // "LUN".
            if (diskModel.Trim().Length == 0) {
                return string.Empty;
            }

            string ret = string.Empty;

            // ATA is checked first here, the opposite order to DefaultRGSize, so a model
            // containing both "ATA" and "FC" is typed "ATA".
            if (diskModel.Contains("ATA")) {
                ret = "ATA";
            }
            else if (diskModel.Contains("FC") | diskModel.Contains("SAS")) {
                ret = "FC";
            }
            else if (diskModel.Contains("SSD")) {
                ret = "SSD";
            }
            else {
                ret = "LUN";
            }

            return ret;
        }

        /// <summary>
        /// A disk count is rejected when its last partial RG could hold only parity disks. For
        /// example, with RAID-DP and RGSize 16, 18 disks leave 2 (invalid) while 20 disks leave 4
        /// (valid). An exact multiple leaves 0 and is valid.
        /// </summary>
        public static bool ValidDiskCountForRG(long DiskCount, long RGSize, string RAIDType) {
            // This guard also avoids a modulo by zero on the next step.
            if (RGSize == 0L)
                return false;

            long lastRGDiskCount = DiskCount % RGSize;
            if (lastRGDiskCount > 0 & lastRGDiskCount <= ParityDisksPerRG(RAIDType))
                return false;

            return true;
        }

        /// <summary>
        /// Identical units skip the factor lookup. Any pair UnitConvert does not know yields a
        /// factor of 0, so the result becomes 0.
        /// </summary>
        public static double ConvertSize(double Size, string InputUnit, string ConvertUnit) {
            double result;
            if (Operators.CompareString(InputUnit, ConvertUnit, false) == 0) {
                result = Size;
            }
            else {
                result = Size * UnitConvert(InputUnit, ConvertUnit);
            }
            // The value is formatted with "f" and parsed back, which rounds it to two decimals.
            // For example, 1.5 TB to MB gives 1572864.00.
            return Conversions.ToDouble(string.Format("{0:f}", result));
        }

        /// <summary>
        /// Factors are powers of 1024 between KB, MB, GB and TB, and the result is multiplied by
        /// the source value. A GB source with an unknown destination falls out of its block,
        /// matches none of the later source checks, and returns the 0.0 below.
        /// </summary>
        public static double UnitConvert(string SrcUnit, string DestUnit) {
            double resSize = 0.0;
            string compareVal = SrcUnit;
            if (Operators.CompareString(compareVal, "GB", false) == 0) {
                string compareVal2 = DestUnit;
                if (Operators.CompareString(compareVal2, "GB", false) == 0) {
                    return 1.0;
                }
                if (Operators.CompareString(compareVal2, "TB", false) == 0) {
                    return 0.0009765625;
                }
                if (Operators.CompareString(compareVal2, "MB", false) == 0) {
                    return 1024.0;
                }
                if (Operators.CompareString(compareVal2, "KB", false) == 0) {
                    return 1048576.0;
                }
            }
            if (Operators.CompareString(compareVal, "TB", false) == 0) {
                string compareVal3 = DestUnit;
                if (Operators.CompareString(compareVal3, "GB", false) == 0) {
                    return 1024.0;
                }
                if (Operators.CompareString(compareVal3, "TB", false) == 0) {
                    return 1.0;
                }
                if (Operators.CompareString(compareVal3, "MB", false) == 0) {
                    return 1048576.0;
                }
                if (Operators.CompareString(compareVal3, "KB", false) == 0) {
                    return 1073741824.0;
                }
            } else {
                if (Operators.CompareString(compareVal, "MB", false) == 0) {
                    string compareVal4 = DestUnit;
                    if (Operators.CompareString(compareVal4, "GB", false) == 0) {
                        return 0.0009765625;
                    }
                    if (Operators.CompareString(compareVal4, "TB", false) == 0) {
                        return 9.5367431640625E-07;
                    }
                    if (Operators.CompareString(compareVal4, "MB", false) == 0) {
                        return 1.0;
                    }
                    if (Operators.CompareString(compareVal4, "KB", false) == 0) {
                        return 1024.0;
                    }
                }
                else if (Operators.CompareString(compareVal, "KB", false) == 0) {
                    string compareVal5 = DestUnit;
                    if (Operators.CompareString(compareVal5, "GB", false) == 0) {
                        return 9.5367431640625E-07;
                    }
                    if (Operators.CompareString(compareVal5, "TB", false) == 0) {
                        return 9.313225746154785E-10;
                    }
                    if (Operators.CompareString(compareVal5, "MB", false) == 0) {
                        return 0.0009765625;
                    }
                    if (Operators.CompareString(compareVal5, "KB", false) == 0) {
                        return 1.0;
                    }
                }
            }
            return resSize;
        }

        /// <summary>
        /// The result is the space a LUN needs, in OutputUnit and rounded to two decimals. It is
        /// the allocated part of the base size, plus a fractional-reserve share and a snapshot
        /// share of the full Size. A fixed overhead is added instead when the LUN is reserved but
        /// has no snapshot space. For example, 100 GB reserved with FractionalReserve 100 and
        /// SpaceForSnapShots 0.2 gives 100 + 100 + 20 = 220 GB, which is 225280 MB.
        /// </summary>
        public static double CalculateLUNEffectiveSize(double Size, string Unit, bool Reserved, double FractionalReserve, double SpaceForSnapShots, string OutputUnit = "MB", int AllocatedPct = 100) {
            double effectiveLUNSize = 0.0;
            double lungbsize = 0.0;
            double snapSize = 0.0;
            double luntbsize = 0.0;
            double reserveSize = 0.0;

            // AllocatedPct scales only the base size. The reserve and snapshot shares below use
            // the unscaled Size.
            double size = Size * ((double)AllocatedPct / 100);

            // Values above 1 are read as percentages and values up to 1 as fractions, so both 50
            // and 0.5 mean half.
            if (FractionalReserve > 1) {
                lungbsize = FractionalReserve / 100.0;
            }
            else {
                lungbsize = FractionalReserve;
            }

            // The fractional reserve counts only when snapshot space exists and the LUN is
            // reserved.
            if (SpaceForSnapShots > 0.0 & Reserved) {
                luntbsize = Size * lungbsize;
            }
            else {
                luntbsize = 0.0;
            }

            snapSize = Size * SpaceForSnapShots;
            effectiveLUNSize = size + luntbsize + snapSize;

            // Size is reused to hold the GB figure, which only the threshold checks below read.
            // effectiveLUNSize has already been computed in the input unit.
            if (Operators.CompareString(Unit, "GB", false) != 0) {
                Size = UnitConvert(Unit, "GB") * Size;
            }

            // A fixed reserve is given in MB: under 2 GB adds 20 MB, under 10 GB adds 100 MB, and
            // otherwise 1024 MB is added. For example, 5 GB reserved with no snapshots gives 5120
            // + 100 = 5220 MB.
            if (Reserved & SpaceForSnapShots == 0.0 & luntbsize == 0.0) {
                if (Size < 2.0) {
                    reserveSize = 20;
                }
                else if (Size < 10.0) {
                    reserveSize = 100;
                }
                else {
                    reserveSize = 1024;
                }
            }

            // This converts from the input unit. An unsupported unit pair makes the factor 0 and
            // wipes out the size part.
            effectiveLUNSize = UnitConvert(Unit, OutputUnit) * effectiveLUNSize;
            if (reserveSize > 0) {
                reserveSize = UnitConvert("MB", OutputUnit) * reserveSize;
                effectiveLUNSize = effectiveLUNSize + reserveSize;
            }
            effectiveLUNSize = Conversions.ToDouble(string.Format("{0:F}", effectiveLUNSize));
            return effectiveLUNSize;
        }

        /// <summary>
        /// The raw size in GB is the drive's marketing capacity, or for a LUN its stored MB size
        /// divided by 1024. A missing drive or unmatched LUN name yields 0, and so does a disk
        /// string that is blank or whitespace-only, because GetDiskType returns empty for it and
        /// that is not "LUN".
        /// </summary>
        public static long helperGetDiskRAWSize_GB(string DiskSize, FilerDataSet filerDS, int clusterID) {
            string Disk = DiskSize;
            // The storage-system row for the cluster supplies the platform model and version used
            // in the drive lookup and owns the LUN rows.
            FilerDataSet.StorageSystemRow objFiler = filerDS.StorageSystem.FindByClusterID(clusterID);
            if (Operators.CompareString(WAFL.GetDiskType(Disk), "LUN", false) != 0) {
                var objDrive = SynergyDataManager.getInstance.getDiskDrive(Disk, objFiler.Model, objFiler.ONTAPVersion);
                if (objDrive == null) {
                    return 0L;
                }
                return Convert.ToInt64(objDrive.MarketingCapacity_GB);
            }
            // The LUN name must match exactly, case-sensitively, and only the first match is used.
            FilerDataSet.VSeriesLUNRow[] VSeriesLunRows = objFiler.GetVSeriesLUNRows().Where<FilerDataSet.VSeriesLUNRow>((Func<FilerDataSet.VSeriesLUNRow, bool>)(row => row.VSeriesLunName.Equals(Disk))).ToArray<FilerDataSet.VSeriesLUNRow>();

            if (VSeriesLunRows.Length > 0) {
                FilerDataSet.VSeriesLUNRow row = VSeriesLunRows[0];
                // Math.Round uses banker's rounding. For example, 1536 MB gives 2 GB, and 2560 MB
                // (2.5) also gives 2.
                return (long)Math.Round(row.VSeriesLunONTAPSize_MB / 1024d);
            }
            return 0;
        }

        /// <summary>
        /// The figure is the drive's high physical capacity in KiB divided by 1024, with
        /// Convert.ToInt64 rounding the decimal to the nearest whole MB. A LUN returns its stored
        /// MB size unchanged.
        /// </summary>
        public static long helperGetHighCapacitySize_MB(string DiskSize, FilerDataSet filerDS, int clusterID) {
            string Disk = DiskSize;
            bool IsLUN = false;
            if (Operators.CompareString(WAFL.GetDiskType(Disk), "LUN", false) == 0) {
                IsLUN = true;
            }

            FilerDataSet.StorageSystemRow objFiler = filerDS.StorageSystem.FindByClusterID(clusterID);
            if (!IsLUN) {
                DriveRow driveRow = SynergyDataManager.getInstance.getDiskDrive(Disk, objFiler.Model, objFiler.ONTAPVersion);
                if (driveRow == null) {
                    return 0;
                }
                return Convert.ToInt64(Decimal.Divide(driveRow.HighPhysCapacity_KiB, 1024));
            }
            FilerDataSet.VSeriesLUNRow[] VSeriesLunRows = objFiler.GetVSeriesLUNRows().Where<FilerDataSet.VSeriesLUNRow>((Func<FilerDataSet.VSeriesLUNRow, bool>)(row => row.VSeriesLunName.Equals(Disk))).ToArray<FilerDataSet.VSeriesLUNRow>();

            if (VSeriesLunRows.Length > 0) {
                FilerDataSet.VSeriesLUNRow row = VSeriesLunRows[0];
                return row.VSeriesLunONTAPSize_MB;
            }
            return 0;
        }

        /// <remarks>this function is only for RightSized Size in MB, and the Right Size for VSeries LUN is its size_mb</remarks>
        public static long helperGetDiskRightSize_MB(string DiskSize, FilerDataSet filerDS, int clusterID) {
            // The right-sized KiB capacity is divided by 1024 in the same way as
            // helperGetHighCapacitySize_MB. A LUN's right size is its stored MB value.
            string Disk = DiskSize;
            bool IsLUN = false;
            if (Operators.CompareString(WAFL.GetDiskType(Disk), "LUN", false) == 0) {
                IsLUN = true;
            }

            FilerDataSet.StorageSystemRow objFiler = filerDS.StorageSystem.FindByClusterID(clusterID);
            if (!IsLUN) {
                DriveRow driveRow = SynergyDataManager.getInstance.getDiskDrive(Disk, objFiler.Model, objFiler.ONTAPVersion);
                if (driveRow == null) {
                    return 0;
                }
                return Convert.ToInt64(Decimal.Divide(driveRow.RightSizedCapacity_KiB, 1024));
            }

            FilerDataSet.VSeriesLUNRow[] VSeriesLunRows = objFiler.GetVSeriesLUNRows().Where<FilerDataSet.VSeriesLUNRow>((Func<FilerDataSet.VSeriesLUNRow, bool>)(row => row.VSeriesLunName.Equals(Disk))).ToArray<FilerDataSet.VSeriesLUNRow>();

            if (VSeriesLunRows.Length > 0) {
                FilerDataSet.VSeriesLUNRow row = VSeriesLunRows[0];
                return row.VSeriesLunONTAPSize_MB;
            }
            return 0;
        }

        /// <summary>
        /// Per-disk raw GB times the disk count. An unknown drive gives 0 whatever the count.
        /// </summary>
        public static long CalculateRAWGBSize(long DiskCount, string DiskSize, FilerDataSet filerDS, int clusterID) {
            long RAWSize = 0L;

            long DiskRAWSize = helperGetDiskRAWSize_GB(DiskSize, filerDS, clusterID);
            RAWSize = DiskRAWSize * DiskCount;
            return RAWSize;
        }

        /// <summary>
        /// The remaining aggregate space is the platform maximum minus what is already allocated,
        /// and it is turned into a disk count. Sync mirroring doubles that count. For non-LUN disks
        /// it is then capped by the platform's per-drive hard limit when one exists.
        /// </summary>
        public static int MaxinumDisksAllowforAggr(string diskSize, string ontapVersion, string RaidType, int RGSize, bool isSyncMirrorEnabled, long aggrAllocatedSizeMB, string platform, FilerDataSet filerDS, SDS_Globals.AggregateType aggrType, int clusterID) {
            GaldaLor.Synergy.Data.DM.BoundPlatformOSRow bpo;
            int MaxAggrBySize = 0;
            long rightSizedMB = 0L;
            long diskUsableSizeMB = helperGetHighCapacitySize_MB(diskSize, filerDS, clusterID);
            rightSizedMB = helperGetDiskRightSize_MB(diskSize, filerDS, clusterID);
            // Either size being 0 triggers a message box naming the disk, and no disks are allowed.
            if ((diskUsableSizeMB == 0L | rightSizedMB == 0)) {
                Interaction.MsgBox("Can't determine Disk size for " + diskSize);
                return 0;
            }

            // maxAggrSizeMB becomes the space still free in the aggregate for new disks.
            long maxAggrSizeMB = getMaxAggrMBSize(ontapVersion, platform, aggrType);
            maxAggrSizeMB = maxAggrSizeMB - aggrAllocatedSizeMB;
            object rghardcap;
            long ParityDiskPerRG = ParityDisksPerRG(RaidType);
            // Versions 7.0 to 7.2 divide by the high-capacity size, while 7.3 and 8.x use the
            // right-sized figure. Any other version leaves MaxAggrBySize at 0.
            if ((ontapVersion.StartsWith("7.2") | ontapVersion.StartsWith("7.1") | ontapVersion.StartsWith("7.0"))) {
                /// for pre 7.3 version MaxAggregate size is measured by total capacity of disks
                MaxAggrBySize = (int)(maxAggrSizeMB / diskUsableSizeMB);
            }
            else {
                // For example, 16777216 MB free with a 560000 MB right size gives 29 data disks.
                // RAID-DP with RGSize 16 holds 14 data disks per RG, so 29 needs 3 RGs and the
                // total becomes 29 + 6 = 35.
                if ((ontapVersion.StartsWith("7.3") | ontapVersion.StartsWith("8."))) {
                    /// For 7.3 and above version, MaxAggregate size is measured by total RG count of the disks
                    /// 1st find the number of disks that fit in the max size
                    MaxAggrBySize = (int)(maxAggrSizeMB / rightSizedMB);

                    /// 2nd. find out how many RG will be allowd with the num disks found in step 1
                    long RGCount = MaxAggrBySize / (RGSize - ParityDiskPerRG);

                    /// 3rd. if extra non qualified disks that can't make up a RG found, add more disks in...
                    if (((MaxAggrBySize % (RGSize - ParityDiskPerRG)) > 0)) {
                        // A partial group still needs its own parity disks, so it counts as a
                        // whole RG.
                        RGCount = RGCount + 1;
                    }

                    /// 4th total up the the Qualified disks and the extra disk with the number of parity disks to get the total number of disks
                    MaxAggrBySize = Conversions.ToInteger(MaxAggrBySize + (RGCount * ParityDiskPerRG));
                }
            }
            // Every primary disk needs a mirror partner, so the count is doubled after parity has
            // been added.
            if (isSyncMirrorEnabled) {
                MaxAggrBySize = 2 * MaxAggrBySize;
            }

            // LUNs take no platform drive-count limit.
            if (Operators.CompareString(WAFL.GetDiskType(diskSize), "LUN", false) == 0) {
                return MaxAggrBySize;
            }

            // The hard cap needs both the platform-OS binding and the drive row; with no binding,
            // rghardcap stays 0.
            bpo = SynergyDataManager.getInstance.getPlatformOSBindingRow(platform, ontapVersion);

            var drive = SynergyDataManager.getInstance.getDiskDrive(diskSize, platform, ontapVersion);
            rghardcap = 0;
            if (bpo != null)
                rghardcap = SynergyDataManager.getInstance.getMaxDriveCountForDriveModel(bpo, drive);

            // A cap of 0 means no cap applies. Otherwise the smaller of the computed count and the
            // cap is returned. For example, a computed 35 with a cap of 28 returns 28.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(rghardcap, 0, false), Operators.CompareObjectGreater(rghardcap, MaxAggrBySize, false)))) {
                return MaxAggrBySize;
            }
            return Conversions.ToInteger(rghardcap);
        }

        /// <summary>
        /// Returns a divisor chosen by unit. For disks, MB gives 1024 and GB gives 1048576. For a
        /// VSeriesLUN the table shifts one step down, so MB gives 1 and GB gives 1024. Any other
        /// unit, including "TB", returns 1 in both modes.
        /// </summary>
        public static double getDiskSizeUnitConverter(string unit, bool isVSeriesLun = false) {
            object Converter = 1;
            if (!isVSeriesLun) {
                //MB = 1(Base unit)      =>          MB=>GB = / 1024
                if (Operators.CompareString(unit, "MB", false) == 0) {
                    Converter = 1024;
                }
                //GB =  1024             =>          GB=>TB = / 1024
                else if (Operators.CompareString(unit, "GB", false) == 0) {
                    Converter = 1048576;
                }
            }
            else {
                //VSeries LUN is stored in MB in template
                if (Operators.CompareString(unit, "MB", false) == 0) {
                    Converter = 1;
                }
                else if (Operators.CompareString(unit, "GB", false) == 0) {
                    Converter = 1024;
                }
            }
            return Conversions.ToDouble(Converter);
        }

        /// <summary>
        /// Usable space is the right-sized data-disk capacity, less a per-disk system reserve, a
        /// 10% cut and the snap reserve fraction, reported in the requested unit. For example, 16
        /// disks at 560000 MB with RAID-DP, RGSize 16 and SnapReserve 0.05 give 1 RG and 14 data
        /// disks. The reserve is 287 MB, so (7840000 − 287) × 0.9 × 0.95 ≈ 6702955 MB, or 6546 GB.
        /// </summary>
        public static ulong CalculateDisksUsableSize(int clusterID, string DiskModel, long DiskCount, long RGSize, string RaidType, double SnapReserve, bool SyncMirrored, FilerDataSet filerDS, string unit = "MB", bool includeParityDisks = true) {
            ulong ReturnSize = 0;
            int DiskSize = 0;
            long RGCount;
            long tmpDiskCount;
            long ParityDisks, filesystemAndMetaDataDiskCount;
            long MinDiskPerRG;
            ulong tmpSrg_MB = 0;
            long reservedRightSizedMB = 0;
            tmpDiskCount = 0;
            ParityDisks = 2;
            ulong ResultMB;

            if (DiskModel == null) {
                return 0;
            }

            //No disk then just return
            if (DiskCount == 0) {
                return 0;
            }

            // Excluding parity treats every disk as a data disk.
            if (includeParityDisks) {
                ParityDisks = ParityDisksPerRG(RaidType);
            }
            else {
                ParityDisks = 0;
            }

            //must be minimum disks needed in a RG
            MinDiskPerRG = MinDisksPerRG(RaidType);
            // An undersized RGSize is raised so that each group can hold its parity plus at least
            // one disk.
            if (RGSize < MinDiskPerRG) {
                RGSize = MinDiskPerRG;
            }

            //if sync mirrored the primary and mirror disks are mirrored so we have to take
            //that into account first
            if (SyncMirrored) {
                //if even, we just divide it by 2
                if (DiskCount % 2 == 0) {
                    // Only the primary half carries usable space. For example, 13 mirrored disks
                    // count as 6.
                    DiskCount = (long)Math.Round(DiskCount / 2.0);
                }
                //if odd, the extra disks are useless since we end up in a situation where
                //the primary and mirror disks are not the same - this has won't write
                //anything and will turn aggr offline
                else {
                    DiskCount = (long)Math.Round((DiskCount - 1) / 2.0);
                }
            }

            // A partial last group still counts as a full RG for parity. For example, 20 disks at
            // RGSize 16 make 2 RGs.
            RGCount = (uint)Math.Round(Math.Ceiling(((double)DiskCount / RGSize)));
            filesystemAndMetaDataDiskCount = DiskCount % RGSize;

            if (Operators.CompareString(DiskModel, "", false) == 0) {
                return 0;
            }

            // An unknown model or zero right size gives 0 before any arithmetic.
            DiskSize = (int)helperGetDiskRightSize_MB(DiskModel, filerDS, clusterID);
            if (DiskSize <= 0) {
                return 0;
            }
            // The parity total is subtracted from the disk count to leave the data disks.
            tmpDiskCount = (long)RGCount * ParityDisks;

            //Data disks in SDS will never be 0.
            //if RGSize is 1 then these is no data disk but only parity disks.
            //item(s) in the next if condition will be executed with data = 0
            tmpDiskCount = (DiskCount - tmpDiskCount);
            if (tmpDiskCount >= 1) {
                //System reservation
                //0.5% reservation will be for segment/filesystem labels, checksums and WAFL FSINFO. 
                //The 20-22MB is allowance for failing disks
                reservedRightSizedMB = (long)Math.Round(tmpDiskCount * 20.5);

                //Check if there is any any 'net' space left after taking out system reserve.
                if ((DiskSize * tmpDiskCount - reservedRightSizedMB) <= 0) {
                    return 0;
                }

                //Take the snap reserve out last, since snap reserve is based on DiskUsableGB
                ResultMB = (ulong)Math.Round(((DiskSize * tmpDiskCount) - reservedRightSizedMB) * 0.9 * (1 - SnapReserve));

                // Any unit other than KB, MB, GB or TB leaves the size at 0.
                switch (unit) {
                    case "KB":
                        // The KB figure passes the uint range from about 4 TB, so the result is a
                        // ulong.
                        tmpSrg_MB = Convert.ToUInt64((Decimal)ResultMB * 1024m);
                        break;
                    case "MB":
                        tmpSrg_MB = (uint)ResultMB;
                        break;
                    case "GB":
                        // GB and TB results are rounded with banker's rounding on the decimal
                        // quotient.
                        tmpSrg_MB = (uint)Math.Round((Decimal)ResultMB / 1024m);
                        break;
                    case "TB":
                        tmpSrg_MB = ((uint)Math.Round(((Decimal)ResultMB / 1024m) / 1024m));
                        break;
                }
                ReturnSize = tmpSrg_MB;
            }

            return ReturnSize;
        }

        /// <summary>
        /// The maximum comes from the platform-OS binding column for the aggregate's bit width and
        /// is returned in MB.
        /// </summary>
        public static long getMaxAggrMBSize(string ontapversion, string platform, SDS_Globals.AggregateType aggrType) {
            long maxSize = 0L;
            GaldaLor.Synergy.Data.DM.BoundPlatformOSRow bpo = SynergyDataManager.getInstance.getPlatformOSBindingRow(platform, ontapversion);

            if ((bpo != null)) {
                if ((aggrType == SDS_Globals.AggregateType.Aggr32Bit)) {
                    if (!bpo.IsMaxAggrSize32bit_TBNull()) {
                        maxSize = Convert.ToInt64(bpo.MaxAggrSize32bit_TB);
                    }
                }
                else {
                    if (aggrType == SDS_Globals.AggregateType.Aggr64Bit) {
                        if (!bpo.IsMaxAggrSize64bit_TBNull()) {
                            maxSize = Convert.ToInt64(bpo.MaxAggrSize64bit_TB);
                        }
                    }
                }
            }

            // With no binding, a null column or a zero value, 32-bit falls back to 16 TB and
            // 64-bit to 100 TB. Any other aggregate type stays 0.
            if (maxSize == 0) {
                if (aggrType == SDS_Globals.AggregateType.Aggr32Bit) {
                    maxSize = 16;
                }
                else if (aggrType == SDS_Globals.AggregateType.Aggr64Bit) {
                    maxSize = 100;
                }
            }
            // TB to MB multiplies by 1048576, so 16 TB becomes 16777216 MB.
            return (long)Math.Round(WAFL.ConvertSize(maxSize, "TB", "MB"));
        }

        /// <summary>
        /// This mirrors helperGetDiskRAWSize_GB but reads the drive's SDS_ONTAPSize_GB. Null or
        /// whitespace-only input returns 0 before any lookup.
        /// </summary>
        public static long helperGetDiskOntapSize_GB(string diskSize, FilerDataSet filerDS, int clusterID) {
            string Disk = diskSize;
            long ret = 0;

            if (string.IsNullOrWhiteSpace(Disk)) {
                return ret;
            }

            FilerDataSet.StorageSystemRow objFiler = filerDS.StorageSystem.FindByClusterID(clusterID);
            if (Operators.CompareString(WAFL.GetDiskType(Disk), "LUN", false) != 0) {
                var objDrive = SynergyDataManager.getInstance.getDiskDrive(Disk, objFiler.Model, objFiler.ONTAPVersion);
                if (objDrive != null) {
                    ret = Convert.ToInt64(objDrive.SDS_ONTAPSize_GB);
                }
            }
            else {
                FilerDataSet.VSeriesLUNRow[] VSeriesLunRows = objFiler.GetVSeriesLUNRows().Where<FilerDataSet.VSeriesLUNRow>((Func<FilerDataSet.VSeriesLUNRow, bool>)(row => row.VSeriesLunName.Equals(Disk))).ToArray<FilerDataSet.VSeriesLUNRow>();

                if (VSeriesLunRows.Length > 0) {
                    FilerDataSet.VSeriesLUNRow row = VSeriesLunRows.First();
                    return (long)Math.Round(row.VSeriesLunONTAPSize_MB / 1024d);
                }
            }
            return ret;
        }

        /// <summary>
        /// Only the upper bound is checked. The maximum stays at 8 when either string is null. For
        /// example, RAID-DP ATA on "8.1" allows 20, so 20 passes and 21 fails.
        /// </summary>
        public static bool IsRGSizeValid(string DiskModel, string RaidType, int RGSize, string ontapVersion) {
            int MaxSize = 8;
            if ((DiskModel != null) && (RaidType != null)) {
                MaxSize = (int)WAFL.MaxRGSize(DiskModel, RaidType, ontapVersion);
            }

            return Conversions.ToBoolean(Interaction.IIf((MaxSize < RGSize), false, true));
        }

        /// <summary>
        /// "Block" checksum applies an extra 0.875 factor, and any other type uses 1.0. For
        /// example, 100000 MB with Block gives 100000 × 0.99 × 0.875 = 86625 MB.
        /// </summary>
        public static long getONTAPMB(long VSeriesLUNSize_MB, string checkSumType) {
            double wafl7kBAndChecksumFactor;
            if(Operators.CompareString(checkSumType, "Block", false) == 0) {
                wafl7kBAndChecksumFactor = 0.875;
            } else {
                wafl7kBAndChecksumFactor = 1.0;
            }
            
            long ontapMB = (long)Math.Round(VSeriesLUNSize_MB * 0.99 * wafl7kBAndChecksumFactor);//remove 1% for fs overhead
            return ontapMB;
        }

        /// <summary>
        /// This is the inverse of getONTAPMB, dividing by the same factors, so 86625 MB with Block
        /// gives back 100000. Rounding in each direction can make a round trip differ slightly.
        /// </summary>
        public static long getVSeriesLUNSizeMB(long ONTAPLUNSize_MB, string checkSumType) {
            double wafl7kBAndChecksumFactor;
            if(Operators.CompareString(checkSumType, "Block", false) == 0) {
                wafl7kBAndChecksumFactor = 0.875;
            } else {
                wafl7kBAndChecksumFactor = 1.0;
            }

            long vSeriesMB = (long)Math.Round(ONTAPLUNSize_MB / 0.99 / wafl7kBAndChecksumFactor);//remove 1% for fs overhead
            return vSeriesMB;
        }
    }
}
