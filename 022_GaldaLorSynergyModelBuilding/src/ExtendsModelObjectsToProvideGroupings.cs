/*
 * Drives are bucketed by their capacity summary, each bucket is sized by the storage system's
 * estimate for that summary and drive count, and buckets are then merged under a type-and-speed
 * description. A separate total collects every bucket and is added under the caller's key when one
 * is given.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
  public static class ExtendsModelObjectsToProvideGroupings
  {
    /// <summary>
    /// Builds the description from the drive's own class and imported speed, not from its capacity
    /// summary as the grouping below does.
    /// </summary>
    public static DriveTypeByRPM DriveTypeByRPM(this Drive drive)
    {
      return new DriveTypeByRPM(drive.DriveClass.ToString(), drive.ImportedDriveSpeed);
    }

    public static Dictionary<string, GroupedDriveCountAndCapacitySummary>
      GroupedDriveCountAndCapacitySummary(this StorageSystem storageSystem, string driveDescriptionForTotal = null)
    {
      Dictionary<string, GroupedDriveCountAndCapacitySummary>
        driveSummaryDict = new Dictionary<string, GroupedDriveCountAndCapacitySummary>();

      // Starts at zero so the total equals the sum of all buckets; it also serves as the result
      // for a system with no drives.
      var totalDriveCountAndCapacitySummary = new GroupedDriveCountAndCapacitySummary
      {
        DriveDescription = driveDescriptionForTotal,
        DriveCountAndCapacitySummary = new DriveCountAndCapacitySummary
        {
          DriveCountSummary = new DriveCountSummary(0, 0),
          MarketingCapacity_GB = (CommonMath.Units.GB)0,
          UsableCapacity_GiB = 0
        }
      };

      if(storageSystem.AllDrives == null || storageSystem.AllDrives.Count == 0)
      {
        // With no drives the result is either empty or holds only the all-zero total.
        if(driveDescriptionForTotal != null)
        {
          driveSummaryDict.Add(driveDescriptionForTotal, totalDriveCountAndCapacitySummary);
        }
        return driveSummaryDict;
      }

      // Several capacity summaries can share one type-and-speed description, so buckets are merged
      // by description below.
      storageSystem.AllDrives.GroupBy(d => d.CapacitySummary).ToList().ForEach(group =>
      {
        var driveCountAndCapacitySummary =
          storageSystem.DetermineEstimatedDriveCountSummary(group.Key, group.Count());

        var driveDescription = new DriveTypeByRPM(group.Key.DriveType.ToString(), group.Key.RotationalSpeed_kRPM);
        var currentGroupDriveCountAndCapacitySummary = new GroupedDriveCountAndCapacitySummary
        {
          DriveDescription = driveDescription.ToString(),
          DriveCountAndCapacitySummary = driveCountAndCapacitySummary
        };
        // The first bucket's summary object is stored, and later buckets with the same description
        // are added into it in place, e.g. marketed capacities of 12000 GB and 4800 GB become
        // 16800 GB.
        if (!driveSummaryDict.ContainsKey(driveDescription.ToString()))
        {
          driveSummaryDict.Add(driveDescription.ToString(), currentGroupDriveCountAndCapacitySummary);
        }
        else
        {
          driveSummaryDict[driveDescription.ToString()].DriveCountAndCapacitySummary.MarketingCapacity_GB +=
            currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB;
          driveSummaryDict[driveDescription.ToString()].DriveCountAndCapacitySummary.DriveCountSummary +=
            currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.DriveCountSummary;
          driveSummaryDict[driveDescription.ToString()].DriveCountAndCapacitySummary.UsableCapacity_GiB +=
            currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB;
        }

        // Every bucket feeds the total, whether it started an entry or merged into one.
        totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.DriveCountSummary +=
          currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.DriveCountSummary;
        totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB +=
          currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB;
        totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB +=
          currentGroupDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB;
      });

      if(!string.IsNullOrEmpty(driveDescriptionForTotal))
      {
        // Dictionary.Add throws if this key equals a group description, so the total's label must
        // differ from every type-and-speed description.
        driveSummaryDict.Add(driveDescriptionForTotal, totalDriveCountAndCapacitySummary);
      }

      return driveSummaryDict;
    }
  }
}
