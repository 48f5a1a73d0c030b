/*
 * Translates rows of the imported model into the summary objects held by a StorageSystem.
 * CreateVolumes computes used space from data and snapshot figures, then enriches each volume from
 * its options, LUNs, snapshot list and consumption data in a fixed order. A second pass then marks
 * clones among the finished volumes. CreateAggregates keeps aggregates with positive total space
 * and records RAID-DP and the drive types of their RAID groups. Disks are bucketed into size
 * labels by right-sized capacity and counted by role, and licence entries are classed as
 * permanent, temporary or expired.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.SEA.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.SEA.ReportGenerator
{
    public static class ExtendsStorageSystem
    {
        /// <summary>
        /// The imported right-sized capacity is tried first. The drive model's capacity is tried
        /// only when that value matches no size, so each disk is counted at most once.
        /// </summary>
        public static void PopulateDiskDetails(this StorageSystem storageSystem, IEnumerable<PortableModel.DiskDriveRow> drives)
        {
            foreach (PortableModel.DiskDriveRow disk in drives)
            {
                var driveCountIncreased = storageSystem.IncreaseDriveCountBasedOnRightSizedCapacity(disk.ImportedRightSizedCapacity_KiB, disk.Role);
                if (!driveCountIncreased)
                {
                    // A disk whose imported capacity is unmatched and which has no drive model is
                    // not counted at all.
                    if (disk.DriveModel != null)
                    {
                        storageSystem.IncreaseDriveCountBasedOnRightSizedCapacity(disk.DriveModel.RightSizedCapacity_KiB, disk.Role);
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the capacity was mapped to a size label. The value is rounded to whole
        /// KiB and compared as text with exact capacities, so a value off by even one KiB after
        /// rounding falls to the default branch.
        /// </summary>
        private static bool IncreaseDriveCountBasedOnRightSizedCapacity(this StorageSystem storageSystem, decimal rightSizedCapacity_KiB, string role)
        {
            bool driveDetected = true;
            switch (Decimal.Round(rightSizedCapacity_KiB, 0).ToString())
            {
                case "428032000":
                    AddDriveByRoleAndSize(storageSystem, "450GB", role);
                    break;
                case "216450880":
                    AddDriveByRoleAndSize(storageSystem, "250GB", role);
                    break;
                case "139264000":
                    AddDriveByRoleAndSize(storageSystem, "144GB", role);
                    break;
                case "1736157184":
                    AddDriveByRoleAndSize(storageSystem, "2000GB", role);
                    break;
                case "867897088":
                    AddDriveByRoleAndSize(storageSystem, "1000GB", role);
                    break;
                case "278528000":
                    AddDriveByRoleAndSize(storageSystem, "300GB", role);
                    break;
                case "280985600":
                    AddDriveByRoleAndSize(storageSystem, "320GB", role);
                    break;
                case "433265792":
                    AddDriveByRoleAndSize(storageSystem, "500GB", role);
                    break;
                case "573440000":
                    AddDriveByRoleAndSize(storageSystem, "600GB", role);
                    break;
                case "69632000":
                    AddDriveByRoleAndSize(storageSystem, "72GB", role);
                    break;
                case "650809088":
                    AddDriveByRoleAndSize(storageSystem, "750GB", role);
                    break;
                default:
                    driveDetected = false;
                    break;
            }

            // This check runs regardless of the switch: any capacity of at most 33.691 after
            // dividing the KiB value by 1048576 counts as 36GB, so a capacity of 0 lands here. The
            // smallest switch value, 69632000, gives about 66.4, so a disk is never counted under
            // two labels.
            if (Convert.ToDouble(rightSizedCapacity_KiB / 1048576) <= 33.691)
            {
                AddDriveByRoleAndSize(storageSystem, "36GB", role);
                driveDetected = true;
            }

            return driveDetected;
        }

        /// <summary>
        /// Parses the licence text as comma-delimited key/value pairs and adds one License per
        /// non-empty key.
        /// </summary>
        public static void PopulateLicenses(this StorageSystem storageSystem, string license)
        {
            CommaDelimitedDictionary options = new CommaDelimitedDictionary(license);
            foreach (KeyValuePair<string, string> option in options)
            {
                if (!string.IsNullOrEmpty(option.Key))
                {
                    var value = option.Value;
                    var isTemporary = false;
                    var isLicensed = false;
                    // Status comes from substrings of the value, checked in this order,
                    // case-sensitively. A value containing expired gives a temporary, unlicensed
                    // entry. Otherwise expires or site gives a temporary but licensed entry.
                    // Anything else, including an empty value, is a permanent licence.
                    if (value.Contains("expired"))
                    {
                        isTemporary = true;
                    }
                    else if (value.Contains("expires") || value.Contains("site"))
                    {
                        isTemporary = true;
                        isLicensed = true;
                    }
                    else
                    {
                        isLicensed = true;
                    }

                    storageSystem.Licenses.Add(new License
                    {
                        Name = option.Key,
                        IsLicensed = isLicensed,
                        IsTemporary = isTemporary
                    });
                }
            }
        }

        /// <summary>
        /// Adds one to the Parity, Data or Spare count of the size bucket. Parity and dparity share
        /// the Parity count. Any other role, including one in a different case, leaves the counts
        /// unchanged even though the caller still reports the size as detected.
        /// </summary>
        private static void AddDriveByRoleAndSize(this StorageSystem storageSystem, string raw, string role)
        {
            DiskDetail diskDetail = storageSystem.DiskDetails[raw];
            if (role == "parity" || role == "dparity")
            {
                diskDetail.Parity += 1;
            }

            if (role == "data")
            {
                diskDetail.Data += 1;
            }

            if (role == "spare")
            {
                diskDetail.Spare += 1;
            }
        }

        public static void CreateAggregates(this StorageSystem storageSystem, IEnumerable<PortableModel.AggregateRow> aggregateRows)
        {
            foreach (PortableModel.AggregateRow aggregateRow in aggregateRows)
            {
                ConsumptionInformation aggrConsumptionInformation = aggregateRow.AggregateConsumptionInformation;
                // Available space includes the snapshot reserve, and the total adds the data in
                // use. For example, 500 available, 100 reserve and 400 used give AvailableInKB 600
                // and a total of 1000. Aggregates whose total is zero or less are left out.
                long available = aggrConsumptionInformation.AvailableForAdditionalData + aggrConsumptionInformation.SizeOfSnapshotReserve;
                long totalAvailable = available;
                totalAvailable += aggrConsumptionInformation.UsedByData;
                if (totalAvailable > 0)
                {
                    Aggregate aggregate = new Aggregate();
                    aggregate.Name = aggregateRow.Name;
                    aggregate.AvailableInKB = available;
                    aggregate.UsedInKB = aggrConsumptionInformation.UsedByData;
                    aggregate.SizeInKB = aggrConsumptionInformation.TotalSizeIncludingSnapshotReserve;

                    if (!aggregateRow.IsCommaDelimitedOptionsNull())
                    {
                        CommaDelimitedDictionary aggregateOptions = new CommaDelimitedDictionary(aggregateRow.CommaDelimitedOptions);
                        // RAID-DP is recognised only from a non-empty raidtype option that equals
                        // raid_dp, ignoring case. Aggregates without options are never marked
                        // RAID-DP.
                        if ((aggregateOptions.ContainsKey("raidtype")) && (!string.IsNullOrEmpty(aggregateOptions["raidtype"])) &&
                            (aggregateOptions["raidtype"].ToString().ToLower() == "raid_dp"))
                        {
                            aggregate.IsRaidDP = true;
                        }
                    }

                    // The dictionary collects distinct drive types, each stored once with an empty
                    // value. Only the first disk of each RAID group is inspected, and groups with
                    // no disks or no drive model contribute nothing.
                    CommaDelimitedDictionary types = new CommaDelimitedDictionary();
                    foreach (PortableModel.RaidGroupRow raidGroup in aggregateRow.GetRaidGroupRows())
                    {
                        PortableModel.DiskDriveRow diskDrive = raidGroup.GetDiskDriveRows().FirstOrDefault();
                        if (diskDrive != null && diskDrive.DriveModel != null)
                        {
                            var driveType = diskDrive.DriveModel.DriveType;
                            if (!types.ContainsKey(driveType))
                            {
                                types.Add(driveType, string.Empty);
                            }
                        }
                    }

                    // Type holds the string form of the collected types; when no RAID group
                    // qualified, it is that of an empty dictionary.
                    aggregate.Type = types.ToString();
                    storageSystem.Aggregates.Add(aggregate);
                }
            }
        }

        public static void CreateVolumes(this StorageSystem storageSystem, IEnumerable<PortableModel.VolumeRow> volumeRows)
        {
            foreach (PortableModel.VolumeRow volumeRow in volumeRows)
            {
                ConsumptionInformation volumeConsumptionInformation = volumeRow.VolumeConsumptionInformation;
                // Used space is data plus snapshot usage capped at the snapshot reserve. With 1000
                // used by data and a reserve of 200, snapshots of 300 give 1200, and snapshots of
                // 150 give 1150.
                long volumeUsed = volumeConsumptionInformation.UsedByData;
                if (volumeConsumptionInformation.UsedBySnapshots < volumeConsumptionInformation.SizeOfSnapshotReserve)
                {
                    volumeUsed = volumeUsed + volumeConsumptionInformation.UsedBySnapshots;
                }
                else
                {
                    volumeUsed += volumeConsumptionInformation.SizeOfSnapshotReserve;
                }

                // The total is only tested for sign: a volume whose available space plus
                // volumeUsed is zero or less is not added.
                var totalVolumeSizeInMb = (volumeConsumptionInformation.TotalAvailableIncludingSnapshotReserve + volumeUsed) / 1024d;
                if (totalVolumeSizeInMb > 0)
                {
                    var volume = new Volume();
                    volume.Name = volumeRow.Name;
                    volume.Aggregate = volumeRow.AggregateRow.Name;
                    // Provisioned size stays unset when the model holds none; otherwise bytes are
                    // divided by 1024, so 1048576 bytes give 1024.
                    if (!volumeRow.IsProvisionedSize_BytesNull())
                    {
                        volume.ProvisionedSizeInKB = (double)volumeRow.ProvisionedSize_Bytes / 1024;
                    }

                    // The options step must run first because it sets IsThin and ThinType, which
                    // the consumption step reads to decide whether clone figures are recorded.
                    // IsClone is still false at this point; only the later clone pass sets it.
                    GetVolumeDetailsFromCommaDelimitedOptions(volumeRow, volume);
                    GetVolumeDetailsFromLunRows(volumeRow, volume);
                    GetVolumeDetailsFromSnapShots(volumeRow, volume);
                    GetVolumeDetailsFromConsumptionInformation(volumeConsumptionInformation, volumeUsed, volume);
                    storageSystem.Volumes.Add(volume);

                    }
            }

            // Runs after the loop because clones are looked up among the Volume objects already
            // added, so volumes skipped above cannot be marked.
            SetCloneVolumeDetails(storageSystem, volumeRows);
        }

        /// <summary>
        /// For each row with HasClone, splits ClonesName at commas and marks each named volume,
        /// matched after trimming, as a clone.
        /// </summary>
        private static void SetCloneVolumeDetails(this StorageSystem storageSystem, IEnumerable<PortableModel.VolumeRow> volumeRows)
        {
            var vols = volumeRows.Where(vol => vol.HasClone);
            foreach (PortableModel.VolumeRow volumeRow in vols)
            {
                var cloneVolumesTemp = volumeRow.VolumeConsumptionInformation.ClonesName;
                foreach (string clone in cloneVolumesTemp.Split(",".ToCharArray()))
                {
                    // SingleOrDefault throws if two added volumes share the clone's name; when no
                    // volume matches, that entry is simply skipped.
                    Volume cloneVolume = storageSystem.Volumes.Where(vol => vol.Name.Equals(clone.Trim())).SingleOrDefault();
                    if (cloneVolume != null)
                    {
                        cloneVolume.IsClone = true;
                        PortableModel.VolumeRow parentVolume = volumeRows.Where(vol => vol.Name.Equals(clone.Trim())).FirstOrDefault();
                        if (parentVolume != null)
                        {
                            // Details are recomputed now that IsClone is true, so the clone used
                            // and allocated figures are filled. Passing the clone's own UsedInKB
                            // as the used amount keeps UsedInKB unchanged.
                            GetVolumeDetailsFromConsumptionInformation(parentVolume.VolumeConsumptionInformation, cloneVolume.UsedInKB, cloneVolume);
                        }
                    }
                }
            }
        }

        private static void GetVolumeDetailsFromConsumptionInformation(ConsumptionInformation consumptionInformation, double volUsed, Volume volume)
        {
            volume.AvailableInKB = consumptionInformation.TotalAvailableIncludingSnapshotReserve;

            // Data used excludes snapshot usage when there is any; for example, 1200 used with 300
            // by snapshots gives 900.
            if (consumptionInformation.UsedBySnapshots > 0)
            {
                volume.DataUsedInKB = volUsed - consumptionInformation.UsedBySnapshots;
            }
            else
            {
                volume.DataUsedInKB = volUsed;
            }

            volume.UsedInKB = volUsed;
            volume.IsDeduped = consumptionInformation.Deduped;
            volume.SavedInKB = consumptionInformation.Saved;
            volume.SavedPct = consumptionInformation.SavedPct;
            volume.UsedBySnapshotInKB = consumptionInformation.UsedBySnapshots;
            volume.LunReservedInKB = consumptionInformation.LunReserved;
            volume.SizeInKB = consumptionInformation.TotalSizeIncludingSnapshotReserve;

            // Clone figures are recorded only for clones and for thin volumes whose ThinType is
            // none, that is, guarantee none or volume(disabled). Volumes with a file guarantee do
            // not get them.
            if (volume.IsClone || (volume.IsThin && !string.IsNullOrEmpty(volume.ThinType) && volume.ThinType.Equals("none")))
            {
                volume.CloneUsedInKB = consumptionInformation.UsedIncludingMetadataToMaintainFlexibleVolume;
                volume.CloneAllocatedInKB = consumptionInformation.Allocated;
            }
        }

        /// <summary>
        /// Derives snapshot age, replication flags and application tags from the imported snapshot
        /// list; with no list they stay zero, false or empty.
        /// </summary>
        private static void GetVolumeDetailsFromSnapShots(PortableModel.VolumeRow volumeRow, Volume volume)
        {
            IEnumerable<SnapShotInfo> snapShotInfoDetails = volumeRow.ImportedSnapShotsDetails;
            long days = 0;
            bool snapVault = false;
            bool snapMirror = false;
            string specificApplications = string.Empty;

            if (snapShotInfoDetails != null)
            {
                volume.NumberOfSnaps = snapShotInfoDetails.Count();
                foreach (SnapShotInfo info in snapShotInfoDetails)
                {
                    DateTime now = DateTime.Today;
                    int monthIndex = Utility.MonthIndexByName(info.Month);

                    // Snapshots carry only a month and day, so each date is first placed in the
                    // current year, and a date that is today or later is taken as last year's. A
                    // snapshot two days ahead of today's month and day is about 363 days old, and
                    // one from today is 365 or 366. The largest age is kept, which is the age of
                    // the oldest snapshot.
                    DateTime snapDt = new DateTime(now.Year, monthIndex, Math.Min(Convert.ToInt16(info.Day), DateTime.DaysInMonth(now.Year, monthIndex)));
                    var span = now - snapDt;
                    var diff = span.Days;
                    if (diff > 0)
                    {
                        if (days == 0 || days < span.Days)
                        {
                            days = span.Days;
                        }
                    }
                    else
                    {
                        snapDt = new DateTime(now.Year - 1, monthIndex, Math.Min(Convert.ToInt16(info.Day), DateTime.DaysInMonth(now.Year - 1, monthIndex)));
                        span = now - snapDt;
                        if (days == 0 || days < span.Days)
                        {
                            days = span.Days;
                        }
                    }

                    // Each flag is set once any snapshot has it and is never cleared.
                    if (info.SnapVault && !snapVault)
                    {
                        snapVault = true;
                    }

                    if (info.SnapMirror && !snapMirror)
                    {
                        snapMirror = true;
                    }

                    // Snapshot name prefixes map to application labels. One name can match several
                    // prefixes, and the labels are combined by Utility.AppendValueToString.
                    if (info.Name.Contains("smvi_"))
                    {
                        specificApplications = Utility.AppendValueToString(specificApplications, "VMware");
                    }

                    if (info.Name.Contains("smo_"))
                    {
                        specificApplications = Utility.AppendValueToString(specificApplications, "Oracle");
                    }

                    if (info.Name.Contains("eloginfo__"))
                    {
                        specificApplications = Utility.AppendValueToString(specificApplications, "Exchange");
                    }

                    if (info.Name.Contains("sqlinfo__"))
                    {
                        specificApplications = Utility.AppendValueToString(specificApplications, "MS-SQL");
                    }
                }
            }

            volume.SnapDays = days;
            volume.IsSnapMirror = snapMirror;
            volume.IsSnapVault = snapVault;
            volume.Application = specificApplications;
            // The per-application flags are read back from the combined label text, so they depend
            // on those exact label words.
            if (specificApplications.Contains("VMware"))
            {
                volume.IsSMVI = true;
            }

            if (specificApplications.Contains("Oracle"))
            {
                volume.IsSMO = true;
            }

            if (specificApplications.Contains("Exchange"))
            {
                volume.IsSME = true;
            }

            if (specificApplications.Contains("MS-SQL"))
            {
                volume.IsSMSQL = true;
            }
        }

        private static void GetVolumeDetailsFromLunRows(PortableModel.VolumeRow volumeRow, Volume volume)
        {
            var luns = volumeRow.GetLunRows();
            double volumeLunSize = 0;
            double totalISCSILunSize = 0;
            double totalFCPLunSize = 0;

            foreach (PortableModel.LunRow lun in luns)
            {
                volumeLunSize = volumeLunSize + lun.Size_Bytes;
                // Once any LUN has space reservation disabled the volume stays LUN-thin; later
                // LUNs cannot clear it.
                if (!volume.IsLunThin)
                {
                    volume.IsLunThin = !lun.SpaceReservationIsEnabled;
                }

                var mappings = lun.GetLunMappingRows();
                var protocol = string.Empty;
                // Only the first mapping's igroup protocol is used, compared without regard to
                // case. A LUN with no mapping, or with a protocol other than iSCSI or FCP, adds to
                // the full size but to no protocol count.
                if (mappings.Length > 0)
                {
                    protocol = mappings[0].IGroupRow.Protocol.ToLower();
                }

                if (protocol.ToUpper().Equals("ISCSI"))
                {
                    volume.NumberOfiSCSILuns += 1;
                    volume.NumberOfMappedLuns += 1;

                    totalISCSILunSize += lun.Size_Bytes;
                }
                else if (protocol.ToUpper().Equals("FCP"))
                {
                    volume.NumberOfFCPLuns += 1;
                    volume.NumberOfMappedLuns += 1;

                    totalFCPLunSize += lun.Size_Bytes;
                }
            }

            volume.LunFullSizeInKB = volumeLunSize / 1024;
            volume.SizeOfFCPLunsInKB = totalFCPLunSize / 1024;
            volume.SizeOfiSCSILunsInKB = totalISCSILunSize / 1024;
            var type = "NAS";
            // SAN or NAS is decided by ContainsLUNs on the row, not by the counts gathered above.
            if (volumeRow.ContainsLUNs())
            {
                type = "SAN";
            }

            volume.Type = type;
        }

        private static void GetVolumeDetailsFromCommaDelimitedOptions(PortableModel.VolumeRow volumeRow, Volume volume)
        {
            if (!volumeRow.IsCommaDelimitedOptionsNull())
            {
                CommaDelimitedDictionary volumeOptions = new CommaDelimitedDictionary(volumeRow.CommaDelimitedOptions);
                // A guarantee of none, file or volume(disabled), compared case-sensitively, marks
                // the volume thin. None and volume(disabled) give ThinType none, and file gives
                // file. Any other guarantee leaves IsThin unchanged.
                if (volumeOptions.ContainsKey("guarantee"))
                {
                    string guarantee = volumeOptions["guarantee"].ToString();
                    if (guarantee == "none" || guarantee == "file" || guarantee == "volume(disabled)")
                    {
                        volume.IsThin = true;
                        if (guarantee == "none" || guarantee == "volume(disabled)")
                        {
                            volume.ThinType = "none";
                        }
                        else
                        {
                            volume.ThinType = "file";
                        }
                    }
                }

                // The FlexCache and SnapLock options are compared with on, ignoring case. SnapLock
                // is set when either the compliance or the enterprise option is on.
                if (volumeOptions.ContainsKey("flexcache") && volumeOptions["flexcache"].ToString().ToLower() == "on")
                {
                    volume.IsFlexCache = true;
                }

                if (volumeOptions.ContainsKey("snaplock_compliance") || volumeOptions.ContainsKey("snaplock_enterprise"))
                {
                    if ((volumeOptions.ContainsKey("snaplock_compliance") && volumeOptions["snaplock_compliance"].ToString().ToLower() == "on") ||
                        (volumeOptions.ContainsKey("snaplock_enterprise") && volumeOptions["snaplock_enterprise"].ToString().ToLower() == "on"))
                    {
                        volume.IsSnapLock = true;
                    }
                }
            }
        }
    }
}
