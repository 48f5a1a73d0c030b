/*
 * One volume of a storage system: space figures in KB, thin provisioning, LUNs, snapshots and the
 * applications found from snapshot names, as ExtendsStorageSystem fills them from the imported model.
 */
namespace GaldaLor.Synergy.SEA.Model
{
    public class Volume
    {
        public string Name { get; set; }
        public string Aggregate { get; set; }

        /// <summary>
        /// NAS or SAN.
        /// </summary>
        public string Type { get; set; }

        public double ProvisionedSizeInKB { get; set; }
        public double SizeInKB { get; set; }
        public double AvailableInKB { get; set; }
        public double UsedInKB { get; set; }
        public double DataUsedInKB { get; set; }
        public double UsedBySnapshotInKB { get; set; }
        public double LunReservedInKB { get; set; }
        public bool IsDeduped { get; set; }
        public double SavedInKB { get; set; }
        public double SavedPct { get; set; }

        public bool IsThin { get; set; }

        /// <summary>
        /// none or file.
        /// </summary>
        public string ThinType { get; set; }

        public bool IsFlexCache { get; set; }
        public bool IsSnapLock { get; set; }
        public bool IsClone { get; set; }
        public double CloneUsedInKB { get; set; }
        public double CloneAllocatedInKB { get; set; }

        public bool IsLunThin { get; set; }
        public int NumberOfMappedLuns { get; set; }
        public int NumberOfiSCSILuns { get; set; }
        public int NumberOfFCPLuns { get; set; }
        public double LunFullSizeInKB { get; set; }
        public double SizeOfiSCSILunsInKB { get; set; }
        public double SizeOfFCPLunsInKB { get; set; }

        public int NumberOfSnaps { get; set; }

        /// <summary>
        /// Age in days of the oldest snapshot.
        /// </summary>
        public long SnapDays { get; set; }

        public bool IsSnapMirror { get; set; }
        public bool IsSnapVault { get; set; }

        /// <summary>
        /// The application labels found in snapshot names, comma separated.
        /// </summary>
        public string Application { get; set; }

        public bool IsSMVI { get; set; }
        public bool IsSMO { get; set; }
        public bool IsSME { get; set; }
        public bool IsSMSQL { get; set; }
    }
}
