/*
 * Builds a read-only summary of a scenario model for display: controller, shelf and drive counts,
 * a per-role drive breakout, switch and port totals, and formatted capacity strings. The
 * constructor runs four initialization passes once, in order. Each pass walks every storage system
 * and adds into private counters with +=, so every counter is a total over all systems. Properties
 * only read those counters or sum them and never recompute. A null model, or one with no storage
 * systems, skips all passes, which leaves every count at zero and both capacity strings empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using System.Windows;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;
using Units = GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
  public class ScenarioSummaryViewModel
  {

    private int controllersCount = 0;
    private int shelfDS14Counts = 0;
    private int shelfDS4243Counts = 0;
    private int shelfDS2246Counts = 0;
    private int shelfDS4246Counts = 0;
    private int shelfDS4486Counts = 0;
    /// <summary>
    /// Per-type totals from the hardware pass, keyed by the drive type of the physical model; the
    /// LUN total is counted separately, by drive class.
    /// </summary>
    private int disksCountsFC = 0;
    private int disksCountsSAS = 0;
    private int disksCountsSATA = 0;
    private int disksCountsMSATA = 0;
    private int disksCountsSSD = 0;
    private int disksCountsLUN = 0;
    /// <summary>
    /// Per-role counts from the breakout pass, grouped by drive class; FC and SAS share one set
    /// because that pass sees them under a single FC_SAS key.
    /// </summary>
    private int dataDisksCountLUN = 0;
    private int parityDisksCountLUN = 0;
    private int sparesDisksCountLUN = 0;
    private int dedicatedDisksCountLUN = 0;
    private int dataDisksCountFCAndSAS = 0;
    private int parityDisksCountFCAndSAS = 0;
    private int sparesDisksCountFCAndSAS = 0;
    private int dedicatedDisksCountFCAndSAS = 0;
    private int mirrorDisksCountFCAndSAS = 0;
    private int dataDisksCountSATA = 0;
    private int parityDisksCountSATA = 0;
    private int sparesDisksCountSATA = 0;
    private int dedicatedDisksCountSATA = 0;
    private int mirrorDisksCountSATA = 0;
    private int dataDisksCountMSATA = 0;
    private int parityDisksCountMSATA = 0;
    private int sparesDisksCountMSATA = 0;
    private int dedicatedDisksCountMSATA = 0;
    private int mirrorDisksCountMSATA = 0;
    private int dataDisksCountSSD = 0;
    private int parityDisksCountSSD = 0;
    private int sparesDisksCountSSD = 0;
    private int dedicatedDisksCountSSD = 0;
    private int mirrorDisksCountSSD = 0;

    private int switchCounts = 0;
    private int portCounts8GB = 0;
    private int portCounts4GB = 0;
    private int portCounts2GB = 0;

    /// <summary>
    /// No pass writes this field, so TotalPortCounts stays 0.
    /// </summary>
    private int totalPortCounts = 0;

    /// <summary>
    /// Set by the capacity pass; it picks the text of CapacityHeader.
    /// </summary>
    private bool hasAggregatesInModel = false;
    private string marketingRawCapacity = string.Empty;
    private string usable = string.Empty;
    private ScenarioModel model;

    public ScenarioSummaryViewModel(ScenarioModel model)
    {
      this.model = model;
      // The null check short-circuits, so StorageSystems is never read on a null model. Returning
      // early keeps all defaults: CapacityHeader then reads Estimated Capacity and both capacity
      // strings are empty.
      if (model == null || this.model.StorageSystems.Count == 0) { return; }
      InitializeHardwareDetails();
      InitializeStorageBreakoutDetails();
      InitializeSwitchesDetails();
      InitializeEstimatedCapacityDetails();
    }

    /// <summary>
    /// Sums controllers across systems, then runs the drive-type and shelf-model tallies once per
    /// system, adding into the shared counters.
    /// </summary>
    private void InitializeHardwareDetails( )
    {
      model.StorageSystems.ToList().ForEach(sys => { controllersCount += sys.Controllers.Count(); });
      Action<IEnumerable<Drive>> calculateDriveCounts = drives =>
      {
        // Physical drives with no known model are dropped because their type cannot be read.
        // Non-physical drives are kept and grouped under "LUN". Each group's totals come from
        // SummarizeDriveCounts.
        var driveCounts = drives.OfType<Drive>().Where(d => !(d is PhysicalDrive) || ((PhysicalDrive)d).PhysicalModelIfKnown != null).GroupBy(
            d => { return d is PhysicalDrive ? ((PhysicalDrive)d).PhysicalModelIfKnown.DriveType : "LUN"; }).ToDictionary(
            group => group.Key,
            group => group.SummarizeDriveCounts());
        // Only these five type keys are added; a group with any other type name is ignored. For
        // example, groups FC=4 and SAS=10 add 4 and 10.
        if (driveCounts.ContainsKey("FC")) { disksCountsFC += driveCounts["FC"].TotalCount; }
        if (driveCounts.ContainsKey("SAS")) { disksCountsSAS += driveCounts["SAS"].TotalCount; }
        if (driveCounts.ContainsKey("SATA")) { disksCountsSATA += driveCounts["SATA"].TotalCount; }
        if (driveCounts.ContainsKey("MSATA")) { disksCountsMSATA += driveCounts["MSATA"].TotalCount; }
        if (driveCounts.ContainsKey("SSD")) { disksCountsSSD += driveCounts["SSD"].TotalCount; }
        
        // Counted from DriveClass rather than from the groups above, so every drive whose class is
        // LUN is included, whatever the known-model filter kept.
        disksCountsLUN += drives.Where(d=>d.DriveClass.ToString().Equals("LUN")).Count();
      };

      Action<IEnumerable<Shelf>> calculateShelvesCount = shelves =>
      {
        // Shelves without a known model are skipped; the rest are counted per shelf name.
        var shelfCounts = shelves.Where(s => s.ShelfModelIfKnown != null).GroupBy(
            s => { return s.ShelfModelIfKnown.ShelfName; }).ToDictionary(
            group => group.Key,
            group => group.Count());
        foreach (KeyValuePair<string, int> entry in shelfCounts)
        {
          // DS14 matches any shelf name that contains that text, so several DS14 names all add to
          // one counter; the other models need an exact name match.
          if (entry.Key.Contains(ShelfClass.DS14.ToString())) { shelfDS14Counts += entry.Value; }
          if (entry.Key.Equals(ShelfClass.DS4243.ToString())) { shelfDS4243Counts += entry.Value; }
          if (entry.Key.Equals(ShelfClass.DS2246.ToString())) { shelfDS2246Counts += entry.Value; }
          if (entry.Key.Equals(ShelfClass.DS4246.ToString())) { shelfDS4246Counts += entry.Value; }
          if (entry.Key.Equals(ShelfClass.DS4486.ToString())) { shelfDS4486Counts += entry.Value; }
        }
      };

      model.StorageSystems.ToList().ForEach(sys => { calculateDriveCounts(sys.AllDrives.AsEnumerable()); });
      model.StorageSystems.ToList().ForEach(sys => { calculateShelvesCount(sys.Shelves.AsEnumerable()); });
    }

    /// <summary>
    /// Second drive pass: it splits each system's drives by role (data, parity, spare, dedicated,
    /// mirror) rather than by physical type.
    /// </summary>
    private void InitializeStorageBreakoutDetails()
    {
      Action<IEnumerable<Drive>> calculateDriveCounts = drives =>
      {
          // Groups by the DriveClass name with no model filter, so FC and SAS drives fall into one
          // FC_SAS group.
          var driveCounts = drives.GroupBy(
            d => d.DriveClass.ToString()).ToDictionary(
            group => group.Key,
            group => group.SummarizeDriveCounts());        

          CalculateDrivesCountByDriveType(driveCounts, DriveType.FC_SAS.ToString());
          CalculateDrivesCountByDriveType(driveCounts, DriveType.SATA.ToString());
          CalculateDrivesCountByDriveType(driveCounts, DriveType.MSATA.ToString());
          CalculateDrivesCountByDriveType(driveCounts, DriveType.SSD.ToString());
          CalculateDrivesCountByDriveType(driveCounts, DriveType.LUN.ToString());
      };

      model.StorageSystems.ToList().ForEach(sys => { calculateDriveCounts(sys.AllDrives.OfType<Drive>().AsEnumerable()); });
    }

    /// <summary>
    /// Adds one class group's role counts to the counters for that class. A missing key does
    /// nothing, and a key outside the five handled names adds nothing. Spares combine policy-based
    /// and shelf-rounding spares, so 2 plus 1 adds 3.
    /// </summary>
    private void CalculateDrivesCountByDriveType(Dictionary<string, DriveCountSummary> driveCounts,string driveType)
    {
      if (driveCounts.ContainsKey(driveType))
      {
        if (driveType == DriveType.FC_SAS.ToString())
        {
          dataDisksCountFCAndSAS += driveCounts[driveType].DataCount;
          parityDisksCountFCAndSAS += driveCounts[driveType].ParityCount;
          dedicatedDisksCountFCAndSAS += driveCounts[driveType].DedicatedCount;
          mirrorDisksCountFCAndSAS += driveCounts[driveType].MirrorCount;
          sparesDisksCountFCAndSAS += driveCounts[driveType].PolicyBasedSpareCount + driveCounts[driveType].ShelfRoundingSpareCount;
        }
        else if (driveType == DriveType.SATA.ToString())
        {
          dataDisksCountSATA += driveCounts[driveType].DataCount;
          parityDisksCountSATA += driveCounts[driveType].ParityCount;
          dedicatedDisksCountSATA += driveCounts[driveType].DedicatedCount;
          mirrorDisksCountSATA += driveCounts[driveType].MirrorCount;
          sparesDisksCountSATA += driveCounts[driveType].PolicyBasedSpareCount + driveCounts[driveType].ShelfRoundingSpareCount;
        }
        else if (driveType == DriveType.MSATA.ToString())
        {
          dataDisksCountMSATA += driveCounts[driveType].DataCount;
          parityDisksCountMSATA += driveCounts[driveType].ParityCount;
          dedicatedDisksCountMSATA += driveCounts[driveType].DedicatedCount;
          mirrorDisksCountMSATA += driveCounts[driveType].MirrorCount;
          sparesDisksCountMSATA += driveCounts[driveType].PolicyBasedSpareCount + driveCounts[driveType].ShelfRoundingSpareCount;
        }
        else if (driveType == DriveType.SSD.ToString())
        {
          dataDisksCountSSD += driveCounts[driveType].DataCount;
          parityDisksCountSSD += driveCounts[driveType].ParityCount;
          dedicatedDisksCountSSD += driveCounts[driveType].DedicatedCount;
          mirrorDisksCountSSD += driveCounts[driveType].MirrorCount;
          sparesDisksCountSSD += driveCounts[driveType].PolicyBasedSpareCount + driveCounts[driveType].ShelfRoundingSpareCount;
        }
        else if (driveType == DriveType.LUN.ToString())
        {
          // LUN has no mirror counter, so any LUN mirror count is not added.
          dataDisksCountLUN += driveCounts[driveType].DataCount;
          parityDisksCountLUN += driveCounts[driveType].ParityCount;
          dedicatedDisksCountLUN += driveCounts[driveType].DedicatedCount;
          sparesDisksCountLUN += driveCounts[driveType].PolicyBasedSpareCount + driveCounts[driveType].ShelfRoundingSpareCount;
        }
      }
    }

    /// <summary>
    /// Reads no model data and only zeroes the switch and port counters, so their properties report
    /// 0.
    /// </summary>
    private void InitializeSwitchesDetails()
    {
      
      switchCounts = 0;
      portCounts8GB = 0;
      portCounts4GB = 0;
      portCounts2GB = 0;
    }

    private void InitializeEstimatedCapacityDetails()
    {
      hasAggregatesInModel = model.HasAggregatesDefinedInModel();
      var estimatedCapacity = model.DetermineOrEstimateDriveCountAndCapacityForModel();
      // A null capacity formats as 0; otherwise the GB value is converted through Units.TB and
      // then to decimal. The 00.00 pattern pads to two integer digits, so 5.3 becomes "05.30 TB"
      // and 0 becomes "00.00 TB".
      marketingRawCapacity = string.Format("{0:00.00} TB", estimatedCapacity.MarketingCapacity_GB==null?0 : (decimal)((Units.TB)estimatedCapacity.MarketingCapacity_GB));
      // Same scheme for usable capacity: GiB is converted through Units.TiB and padded the same
      // way.
      usable = string.Format("{0:00.00} TiB", estimatedCapacity.UsableCapacity_GiB==null?0 : (decimal)((Units.TiB)estimatedCapacity.UsableCapacity_GiB));

    }

    public int ControllerCounts { get { return controllersCount; } }
    public int DS14Counts { get { return shelfDS14Counts; } }
    public int DS4243Counts { get { return shelfDS4243Counts; } }
    public int DS2246Counts { get { return shelfDS2246Counts; } }
    public int DS4246Counts { get { return shelfDS4246Counts; } }
    public int DS4486Counts { get { return shelfDS4486Counts; } }

    public int FCDisksCounts { get { return disksCountsFC; } }
    public int SASDisksCount { get { return disksCountsSAS; } }
    public int SATADisksCount { get { return disksCountsSATA; } }
    public int MSATADisksCount { get { return disksCountsMSATA; } }
    public int SSDDisksCount { get { return disksCountsSSD; } }
    public int LUNDisksCount { get { return disksCountsLUN; } }

    public Visibility IsLunDrivesExists 
    {
      get 
      {
        // Visible only when the hardware pass counted at least one LUN-class drive.
        return disksCountsLUN <= 0 ? Visibility.Collapsed : Visibility.Visible;
      }
    }
    public int LUNDataDisksCount { get { return dataDisksCountLUN; } }
    public int LUNParityDisksCount { get { return parityDisksCountLUN; } }
    public int LUNSparesDisksCount { get { return sparesDisksCountLUN; } }
    /// <summary>
    /// Dedicated LUN drives are counted but left out of this total; 6 data, 2 parity and 1 spare
    /// give 9.
    /// </summary>
    public int LUNTotalDisksCount { get { return dataDisksCountLUN + parityDisksCountLUN + sparesDisksCountLUN; } }

    /// <summary>
    /// Built from the hardware-pass type totals, not from the breakout counters. It can therefore
    /// differ from the sum of the per-role totals when some physical drives lack a known model.
    /// </summary>
    public int TotalDisks { get { return disksCountsFC + disksCountsSAS + disksCountsSSD + disksCountsSATA + disksCountsLUN + disksCountsMSATA; } }
    
    public int FC_SASDataDisksCount { get { return dataDisksCountFCAndSAS; } }
    public int FC_SASParityDisksCount { get { return parityDisksCountFCAndSAS; } }
    public int FC_SASSparesDisksCount { get { return sparesDisksCountFCAndSAS; } }
    public int FC_SASDedicatedDisksCount { get { return dedicatedDisksCountFCAndSAS; } }
    public int FC_SASMirrorDisksCount { get { return mirrorDisksCountFCAndSAS; } }
    /// <summary>
    /// Sums all five roles of the combined FC and SAS group; 8 data, 2 parity, 2 spares, 0
    /// dedicated and 0 mirror give 12.
    /// </summary>
    public int FC_SASTotalDisksCount { get { return dataDisksCountFCAndSAS + parityDisksCountFCAndSAS + sparesDisksCountFCAndSAS + dedicatedDisksCountFCAndSAS + mirrorDisksCountFCAndSAS; } }

    public int SATADataDisksCount { get { return dataDisksCountSATA; } }
    public int SATAParityDisksCount { get { return parityDisksCountSATA; } }
    public int SATASparesDisksCount { get { return sparesDisksCountSATA; } }
    public int SATADedicatedDisksCount { get { return dedicatedDisksCountSATA; } }
    public int SATAMirrorDisksCount { get { return mirrorDisksCountSATA; } }
    public int SATATotalDisksCount { get { return dataDisksCountSATA + parityDisksCountSATA + sparesDisksCountSATA + dedicatedDisksCountSATA + mirrorDisksCountSATA; } }

    public int MSATADataDisksCount { get { return dataDisksCountMSATA; } }
    public int MSATAParityDisksCount { get { return parityDisksCountMSATA; } }
    public int MSATASparesDisksCount { get { return sparesDisksCountMSATA; } }
    public int MSATADedicatedDisksCount { get { return dedicatedDisksCountMSATA; } }
    public int MSATAMirrorDisksCount { get { return mirrorDisksCountMSATA; } }
    public int MSATATotalDisksCount { get { return dataDisksCountMSATA + parityDisksCountMSATA + sparesDisksCountMSATA + dedicatedDisksCountMSATA + mirrorDisksCountMSATA; } }

    public int SSDDataDisksCount { get { return dataDisksCountSSD; } }
    public int SSDParityDisksCount { get { return parityDisksCountSSD; } }
    public int SSDSparesDisksCount { get { return sparesDisksCountSSD; } }
    public int SSDDedicatedDisksCount { get { return dedicatedDisksCountSSD; } }
    public int SSDMirrorDisksCount { get { return mirrorDisksCountSSD; } }
    public int SSDTotalDisksCount { get { return dataDisksCountSSD + parityDisksCountSSD + sparesDisksCountSSD + dedicatedDisksCountSSD + mirrorDisksCountSSD; } }

    public int SwitchCounts { get { return switchCounts; } }
    public int PortCounts_8GB { get { return portCounts8GB; } }
    public int PortCounts_4GB { get { return portCounts4GB; } }
    public int PortCounts_2GB { get { return portCounts2GB; } }    

    public int TotalPortCounts { get { return totalPortCounts; } }

    public string CapacityHeader
    {
      get
      {
        var header = "Estimated Capacity";
        // The flag comes from the capacity pass and stays false when the constructor returned
        // early.
        if (hasAggregatesInModel) { header = "Actual Capacity"; }
        return header;
      }
    }

    public string MarketingRawCapacity { get { return marketingRawCapacity; } }
    public string NetUsables { get { return usable; } }
  }
}
