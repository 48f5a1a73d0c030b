/*
 * Builds capacity and count reports for each storage system and for the whole scenario. Each
 * instance keeps a cache keyed by StorageSystem: RefreshSystemSummary recomputes and stores a
 * system's ReportSummary, RemoveSystemSummary drops it, and lookups return a zeroed default for
 * systems not in the cache. GetAllSystemDriveCountAndCapacity sums the cached entries with
 * ReportSummary's + operator, then attaches disk-assignment and spare status computed live from
 * the model. Totals are current only for systems refreshed since their last change, while the two
 * status strings reflect the model at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public class DetermineReportSummary
    {
        private readonly ScenarioModel model;
        Dictionary<StorageSystem, ReportSummary> summaryDictionary;

        public DetermineReportSummary(ScenarioModel scenarioModel)
        {
            // Both fields are still null inside the constructor, so both assignments always run.
            if (model == null) { this.model = scenarioModel; }
            if (summaryDictionary == null)
            {
                this.summaryDictionary = new Dictionary<StorageSystem, ReportSummary>();
            }
        }

        public void RefreshSystemSummary(StorageSystem system)
        {
            // Removing first lets Add succeed when the system is already cached.
            RemoveSystemSummary(system);
            this.summaryDictionary.Add(system, ReportDriveCountAndCapacityPerSystem(system));
        }

        public void RemoveSystemSummary(StorageSystem system)
        {
            if (this.summaryDictionary.Keys.Contains(system))
            {
                this.summaryDictionary.Remove(system);
            }
        }
        
        public ReportSummary GetSystemDriveCountAndCapacity(StorageSystem system)
        {
            if (this.summaryDictionary.Keys.Contains(system))
            {
                return this.summaryDictionary[system];
            }
            // A fresh zeroed report is returned and is not stored in the cache.
            return new ReportSummary();
        }

        public ReportSummary GetAllSystemDriveCountAndCapacity()
        {
            var all = new ReportSummary();
            foreach (ReportSummary s in this.summaryDictionary.Values)
            {
                // The + operator builds a new object and does not carry over the status strings,
                // so they are set after the loop.
                all += s;
            }
            all.DiskAssignmentStatus = GetDiskAssignmentStatus(model);
            all.SpareDiskStatus = DetermineDiskSpareStatus.DetermineDiskSpareStatusForScenairoModel(model).ToString();
            return all;
        }

        /// <summary>
        /// Static, and independent of the cache. A system whose AllDrives is null yields a zeroed
        /// report.
        /// </summary>
        public static ReportSummary ReportDriveCountAndCapacityPerSystem(StorageSystem system)
        {
            var report = new ReportSummary();
            if (system.AllDrives != null)
            {
                
                var capacitySummary = system.DetermineOrEstimateDriveCountAndCapacitySummary();
                // A null capacity becomes 0. Otherwise the value is cast through the TB unit type
                // and WrappedDecimal to reach a decimal.
                report.MarketingCapacity_TB = capacitySummary.MarketingCapacity_GB == null ? 0 : (decimal)((WrappedDecimal)(TB)capacitySummary.MarketingCapacity_GB);
                report.UnallocatedCapacity_TB = capacitySummary.UnallocatedRawCapacity_GB == null ? 0 : (decimal)((WrappedDecimal)(TB)capacitySummary.UnallocatedRawCapacity_GB);
                // With aggregates, only ConfiguredSize_TiB is filled and UsableSize_TiB stays 0;
                // without them it is the reverse. Summed totals therefore combine both kinds of
                // system.
                if (system.HasAggregatesDefined())
                {
                    report.ConfiguredSize_TiB = capacitySummary.ConfiguredCapacity_GiB == null ? 0 : (decimal)((WrappedDecimal)(TiB)capacitySummary.ConfiguredCapacity_GiB);
                }
                else
                {
                    report.UsableSize_TiB = capacitySummary.UsableCapacity_GiB == null ? 0 : (decimal)((WrappedDecimal)(TiB)capacitySummary.UsableCapacity_GiB);
                }
                report.DriveCountSummary = capacitySummary.DriveCountSummary;
                report.NumberofShelves = system.Shelves != null ? system.Shelves.Count : 0;
                report.NumberofContollers = system.Controllers != null ? system.Controllers.Count : 0;
            }
            return report;
        }

        /// <summary>
        /// Returns the name Over_Drive_Limit if any system with a known bound platform exceeds its
        /// drive limit or its external shelf limit, and Sufficient otherwise.
        /// </summary>
        private static string GetDiskAssignmentStatus(ScenarioModel model)
        {
            bool limitExceeds = false;
            var compareCounts = new Action<StorageSystem>(storageSystem =>
            {
                // Once a limit is exceeded, the remaining systems skip the checks. Systems with no
                // known platform are never checked.
                if (!limitExceeds && storageSystem.BoundPlatformIfKnown != null)
                {
                    if (storageSystem.IsDriveCountExceedMaxDriveLimit() || storageSystem.IsShelfCountExceedMaxExtShelfLimit())
                    {
                        limitExceeds = true;
                    }
                }
            });

            model.StorageSystems.ToList().ForEach(sys => compareCounts(sys));
            
            if (limitExceeds)
            {
                return Enum.GetName(typeof (DiskStatus), DiskStatus.Over_Drive_Limit);
            }
            return Enum.GetName(typeof (DiskStatus), DiskStatus.Sufficient);
        }
    }


    public class EstimatedDriveCountAndCapacity
    {
        public GiB EstimatedUsableCapacity_GiB { get; set; }
        public DriveCountSummary DriveCountSummary { get; set; }
    }

    public class PortCountSummary
    {
        public PortType PortType { get; set; }
        public int NumberofPort { get; set; }
        public int RequiredSuchPort { get; set; }
    }

    public class ReportSummary
    {
        public DriveCountSummary DriveCountSummary { get; set; }
        public int NumberofContollers { get; set; }
        public int NumberofShelves { get; set; }
        public decimal MarketingCapacity_TB { get; set; }
        public decimal UnallocatedCapacity_TB { get; set; }
        public decimal UsableSize_TiB { get; set; }
        public decimal ConfiguredSize_TiB { get; set; }
        public string DiskAssignmentStatus { get; set; }
        public string SpareDiskStatus { get; set; }
        /// <summary>
        /// Defaults are zero counts and capacities, an empty drive summary, Sufficient assignment
        /// status and Balanced spare status.
        /// </summary>
        public ReportSummary()
        {
            DriveCountSummary = new DriveCountSummary(0, 0);
            MarketingCapacity_TB = 0;
            UnallocatedCapacity_TB = 0;
            UsableSize_TiB = 0;
            ConfiguredSize_TiB = 0;
            NumberofContollers = 0;
            NumberofShelves = 0;
            DiskAssignmentStatus = Enum.GetName(typeof(DiskStatus), DiskStatus.Sufficient);
            SpareDiskStatus = Enum.GetName(typeof (DiskSpareStatus), DiskSpareStatus.Balanced);
        }

        /// <summary>
        /// Numeric fields and DriveCountSummary are summed. The two status strings come from the
        /// new instance's constructor defaults, not from a or b.
        /// </summary>
        public static ReportSummary operator +(ReportSummary a, ReportSummary b)
        {
            return new ReportSummary
             {
                 MarketingCapacity_TB = a.MarketingCapacity_TB + b.MarketingCapacity_TB,
                 UnallocatedCapacity_TB = a.UnallocatedCapacity_TB + b.UnallocatedCapacity_TB,
                 UsableSize_TiB = a.UsableSize_TiB + b.UsableSize_TiB,
                 ConfiguredSize_TiB = a.ConfiguredSize_TiB + b.ConfiguredSize_TiB,
                 DriveCountSummary = a.DriveCountSummary + b.DriveCountSummary,
                 NumberofContollers = a.NumberofContollers + b.NumberofContollers,
                 NumberofShelves = a.NumberofShelves + b.NumberofShelves,
             };
        }
    }
}
