/*
 * Writes the Storage Efficiency Analyzer figures into the opened report template. The template
 * holds one sheet per table, each with its header in the first row: Summary (labels in column A,
 * values in column B), Storage Systems, Volumes, Aggregates, Disks and Licenses. Create fills the
 * Summary values and one row per system, volume, aggregate, drive size in use and licence, from
 * the second row on, each row starting with the system's host name. A cost left at NaN is left
 * blank.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Aspose.Cells;
using GaldaLor.Synergy.SEA.Model;

namespace GaldaLor.Synergy.SEA.ReportEngine
{
    public class ReportEngine
    {
        public ReportEngine(Workbook workbook, ObservableCollection<StorageSystem> storageSystems)
        {
            ReportWorkBook = workbook;
            StorageSystems = storageSystems;
        }

        public Workbook ReportWorkBook { get; set; }

        public ObservableCollection<StorageSystem> StorageSystems { get; set; }

        public string CustomerName { get; set; }

        public double CostOfKWPerHour { get; set; }

        public double CostIfTherm { get; set; }

        public void Create()
        {
            Cells summary = ReportWorkBook.Worksheets["Summary"].Cells;
            summary[0, 1].PutValue(CustomerName);
            summary[1, 1].PutValue(double.IsNaN(CostOfKWPerHour) ? null : (object)CostOfKWPerHour);
            summary[2, 1].PutValue(double.IsNaN(CostIfTherm) ? null : (object)CostIfTherm);
            summary[3, 1].PutValue(StorageSystems.Count);
            summary[4, 1].PutValue(StorageSystems.Sum(s => s.Volumes.Count));
            summary[5, 1].PutValue(StorageSystems.Sum(s => s.Volumes.Sum(v => v.SizeInKB)));
            summary[6, 1].PutValue(StorageSystems.Sum(s => s.Volumes.Sum(v => v.UsedInKB)));
            summary[7, 1].PutValue(StorageSystems.Sum(s => s.Volumes.Sum(v => v.SavedInKB)));

            int systemRow = 1, volumeRow = 1, aggregateRow = 1, diskRow = 1, licenseRow = 1;
            foreach (StorageSystem system in StorageSystems)
            {
                WriteRow("Storage Systems", systemRow++, system.HostName, system.SystemId, system.SerialNumber, system.Model, system.Version,
                    system.GenerationDate.ToString("yyyy-MM-dd HH:mm"), system.Volumes.Count, system.Aggregates.Count);

                foreach (Volume v in system.Volumes)
                {
                    WriteRow("Volumes", volumeRow++, system.HostName, v.Name, v.Aggregate, v.Type, v.SizeInKB, v.UsedInKB, v.AvailableInKB,
                        v.DataUsedInKB, v.UsedBySnapshotInKB, v.ProvisionedSizeInKB, v.IsThin, v.ThinType, v.IsDeduped, v.SavedInKB, v.SavedPct,
                        v.IsClone, v.CloneUsedInKB, v.CloneAllocatedInKB, v.IsFlexCache, v.IsSnapLock, v.IsLunThin, v.NumberOfMappedLuns,
                        v.NumberOfiSCSILuns, v.NumberOfFCPLuns, v.LunFullSizeInKB, v.SizeOfiSCSILunsInKB, v.SizeOfFCPLunsInKB, v.LunReservedInKB,
                        v.NumberOfSnaps, v.SnapDays, v.IsSnapMirror, v.IsSnapVault, v.Application);
                }

                foreach (Aggregate a in system.Aggregates)
                {
                    WriteRow("Aggregates", aggregateRow++, system.HostName, a.Name, a.Type, a.IsRaidDP, a.SizeInKB, a.UsedInKB, a.AvailableInKB);
                }

                foreach (DiskDetail d in system.DiskDetails.Values.Where(d => d.Parity + d.Data + d.Spare > 0))
                {
                    WriteRow("Disks", diskRow++, system.HostName, d.Size, d.Data, d.Parity, d.Spare);
                }

                foreach (License l in system.Licenses)
                {
                    WriteRow("Licenses", licenseRow++, system.HostName, l.Name, l.IsLicensed, l.IsTemporary);
                }
            }
        }

        private void WriteRow(string sheetName, int row, params object[] values)
        {
            Cells cells = ReportWorkBook.Worksheets[sheetName].Cells;
            for (int column = 0; column < values.Length; column++)
            {
                cells[row, column].PutValue(values[column]);
            }
        }
    }
}
