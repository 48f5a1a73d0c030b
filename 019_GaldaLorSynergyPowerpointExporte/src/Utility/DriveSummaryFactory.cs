/*
 * Builds a table of drive counts and capacities for one storage system, with one row per drive
 * description plus a "Totals" row. Each read of DiskDriveCapacitySummary recomputes the table from
 * AllDrives. Drives are grouped by capacity summary, and each group is turned into an estimated
 * count and capacity by the storage system. Groups are then merged into rows keyed by the drive
 * type and speed text, and every group is also added into the totals.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Units = GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    public class DriveSummaryFactory
    {
        public StorageSystem SelectedStorageSystem { get; private set; }
        public DriveSummaryFactory(StorageSystem ss)
        {
            SelectedStorageSystem = ss;
        }
        public ObservableCollection<GroupedDriveCountAndCapacitySummary> DiskDriveCapacitySummary
        {
            get
            {
                // The rows are keyed by description text rather than by capacity summary. Groups
                // that differ in capacity but share drive type and speed therefore fold into one
                // row.
                var driveSummaryDict = new Dictionary<string, GroupedDriveCountAndCapacitySummary>();
                var totalDriveCountAndCapacitySummary = new GroupedDriveCountAndCapacitySummary()
                {
                    DriveDescription = "Totals",
                    DriveCountAndCapacitySummary = new DriveCountAndCapacitySummary()
                    {
                        DriveCountSummary = new DriveCountSummary(0, 0),
                        MarketingCapacity_GB = (Units.GB)0m,
                        UsableCapacity_GiB = (Units.GiB)0m
                    }
                };

                // With no drives, or a null list, the result is a single all-zero Totals row.
                if (SelectedStorageSystem.AllDrives == null || SelectedStorageSystem.AllDrives.Count == 0)
                {
                    driveSummaryDict.Add("Totals", totalDriveCountAndCapacitySummary);
                    return new ObservableCollection<GroupedDriveCountAndCapacitySummary>(driveSummaryDict.Values);
                }

                SelectedStorageSystem.AllDrives.GroupBy(d => d.CapacitySummary).ToList()
                    .ForEach(group =>
                   {
                       // Groups whose right-sized capacity is not positive are skipped and count
                       // toward neither a row nor the totals.
                       if (group.Key.RightSizedCapacity.Value > 0)
                       {
                           // The estimate covers all group.Count() drives in the group.
                           var dcandcs = SelectedStorageSystem.DetermineEstimatedDriveCountSummary(group.Key, group.Count());
                           var dtbrpm = new DriveTypeByRPM(group.Key.DriveType.ToString(), group.Key.RotationalSpeed_kRPM);

                           var groupedDCandCS = new GroupedDriveCountAndCapacitySummary()
                           {
                               DriveDescription = dtbrpm.ToString(),
                               DriveCountAndCapacitySummary = dcandcs
                           };
                           // The first group with a given description becomes the row. Later
                           // groups with the same description add their marketing capacity, drive
                           // counts and usable capacity into that row.
                           if (!driveSummaryDict.ContainsKey(dtbrpm.ToString()))
                           {
                               driveSummaryDict.Add(dtbrpm.ToString(), groupedDCandCS);
                               
                           }
                           else
                           {
                               driveSummaryDict[dtbrpm.ToString()].DriveCountAndCapacitySummary.MarketingCapacity_GB += groupedDCandCS.DriveCountAndCapacitySummary.MarketingCapacity_GB;
                               driveSummaryDict[dtbrpm.ToString()].DriveCountAndCapacitySummary.DriveCountSummary += groupedDCandCS.DriveCountAndCapacitySummary.DriveCountSummary;
                               driveSummaryDict[dtbrpm.ToString()].DriveCountAndCapacitySummary.UsableCapacity_GiB += groupedDCandCS.DriveCountAndCapacitySummary.UsableCapacity_GiB;

                           }
                           // The totals take in every group that passed the capacity check, so
                           // they sum the same groups the rows hold.
                           totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.DriveCountSummary += groupedDCandCS.DriveCountAndCapacitySummary.DriveCountSummary;
                           totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB += groupedDCandCS.DriveCountAndCapacitySummary.MarketingCapacity_GB;
                           totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB += groupedDCandCS.DriveCountAndCapacitySummary.UsableCapacity_GiB;
                       }
                   });

                // Totals is added only after the loop. Dictionary.Add throws if a drive
                // description is also the text "Totals".
                driveSummaryDict.Add("Totals", totalDriveCountAndCapacitySummary);
                return new ObservableCollection<GroupedDriveCountAndCapacitySummary>(driveSummaryDict.Values);
            }
        }
    }
}
