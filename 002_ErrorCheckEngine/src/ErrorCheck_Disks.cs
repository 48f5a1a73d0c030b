/*
 * Runs design checks over the planned system held in a FilerDataSet and appends findings to the
 * shared ErrorList. Each finding is a row with an item id, a message, a cluster or host name, a
 * rule, the item shown and a severity of "Error" or "Warning". Each check walks the typed tables
 * and their parent/child row links on its own and keeps no state between calls, so the checks can
 * run in any order. Most shelf and stack checks return at once unless g.Feature_Advanced is set.
 * Unmapped stack ports and shelves with no stack are marked with -1 in the dataset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using System.Collections;
using Microsoft.VisualBasic.CompilerServices;
using SDS_Utils;
using Utility = SDS_Utils.ASPEN_Util;
using g = SDS_Utils.SDS_Globals;
using static GaldaLor.Synergy.Data.DM;


namespace ErrorCheckEngine
{
    internal static class ErrorCheck_Disks
    {
        /// <summary>
        /// Grades each DiskAllocation row by its Spares count. A negative count is reported as an
        /// Error saying not enough disks of that type are assigned. Zero spares with disks
        /// allocated is a Warning. Otherwise the count is compared with the TR3838 balanced spare
        /// figure from Utility, which takes the allocated disks, a raid group count and the FAS2000
        /// flag. A row with zero spares and zero disks allocated falls through to that TR3838
        /// comparison.
        /// </summary>
        internal static void Check_Disks(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            string Rule = "Disks";

            DBHelper myDBHelper = new DBHelper(FilerDS);

            foreach (FilerDataSet.DiskAllocationRow DiskAllocationRow in FilerDS.DiskAllocation)
            {
                bool IsSATAOnFAS2000 = false;
                long iSpares = DiskAllocationRow.Spares;
                int RGCount = 0;


                if (iSpares < 0)
                {
                    string Error = "Not enough " + DiskAllocationRow.DiskType + " assigned.";
                    ErrDS.List.AddListRow(DiskAllocationRow.FilerID.ToString(), Error, DiskAllocationRow.FilerRow.Hostname, Rule, DiskAllocationRow.DiskType, "Error");
                }
                else if (iSpares == 0 && DiskAllocationRow.DisksAllocated > 0)
                {
                    string Error = "No spares for " + DiskAllocationRow.DiskType;
                    ErrDS.List.AddListRow(DiskAllocationRow.FilerID.ToString(), Error, DiskAllocationRow.FilerRow.Hostname, Rule, DiskAllocationRow.DiskType, "Warning");
                }
                else
                {
                    // The FAS2000 flag is set only when the storage system has an onboard disk
                    // type recorded and no disk shelf rows at all, so any attached shelf leaves it
                    // false.
                    if (!DiskAllocationRow.FilerRow.StorageSystemRow.IsFAS2000OnboardDiskTypeNull() && DiskAllocationRow.FilerRow.StorageSystemRow.GetDiskShelfRows().Length == 0)
                    {
                        IsSATAOnFAS2000 = true;
                    }
                    FilerDataSet.AggregateRow[] AggrRows = DiskAllocationRow.FilerRow.GetAggregateRows();
                    foreach (FilerDataSet.AggregateRow AggrRow in AggrRows)
                    {
                        RGCount += AggrRow.GetRaidGroupRows().Length;
                    }
                    if (DiskAllocationRow.Spares < Utility.getTR3838NumberOfBalancedSpareDisks(DiskAllocationRow.DisksAllocated, RGCount, IsSATAOnFAS2000))
                    {
                        string Error = "TR3838 Balanced Spare Policy for " + DiskAllocationRow.DiskType + " is not met.";
                        ErrDS.List.AddListRow(DiskAllocationRow.FilerID.ToString(), Error, DiskAllocationRow.FilerRow.Hostname, Rule, DiskAllocationRow.DiskType, "Warning");
                    }
                }
            }
        }

        /// <summary>
        /// For each LUN defined on a storage system, adds up the Disks counts of every raid group
        /// entry whose DiskSize text equals the LUN name, across all filers and aggregates of that
        /// system. It raises an Error when the total is above the LUN's DrivesCount. For example,
        /// raid groups using 4 and 6 of a LUN with DrivesCount 8 give 10 and an Error, while a
        /// total of exactly 8 passes.
        /// </summary>
        internal static void Check_VSeriesLUNDisks(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            string Error;
            string Rule = "Disks";

            DBHelper myDBHelper = new DBHelper(FilerDS);

            foreach (FilerDataSet.StorageSystemRow StorageSystemRow in FilerDS.StorageSystem)
            {
                foreach (FilerDataSet.VSeriesLUNRow VSeriesLUNRow in StorageSystemRow.GetVSeriesLUNRows())
                {
                    int NumberLUNUsed = 0;
                    foreach (FilerDataSet.FilerRow FilerRow in StorageSystemRow.GetFilerRows())
                    {
                        //Checking each aggregate on the filer
                        foreach (FilerDataSet.AggregateRow AggregateRow in FilerRow.GetAggregateRows())
                        {
                            //Check each RaidGroup on each aggregate
                            foreach (FilerDataSet.RaidGroupRow RaidGroupRow in AggregateRow.GetRaidGroupRows())
                            {
                                // DiskSize is matched against the LUN name with exact,
                                // case-sensitive string equality, so only entries spelling the
                                // name identically are counted.
                                foreach (FilerDataSet.RaidGroupDisksRow RaidGroupDiskRow in RaidGroupRow.GetRaidGroupDisksRows())
                                {
                                    //LUN Matches
                                    if (RaidGroupDiskRow.DiskSize.Equals(VSeriesLUNRow.VSeriesLunName))
                                    {
                                        NumberLUNUsed += RaidGroupDiskRow.Disks;
                                    }
                                }
                            }
                        }
                    }

                    if (NumberLUNUsed > VSeriesLUNRow.DrivesCount)
                    {
                        Error = "Number of LUNs assigned to aggregate(s) (" + NumberLUNUsed + ") exceed available drives count (" + VSeriesLUNRow.DrivesCount + ").";
                        // The row is keyed by the cluster id and shows the LUN name as the item.
                        ErrDS.List.AddListRow(VSeriesLUNRow.StorageSystemRow.ClusterID.ToString(), Error, StorageSystemRow.ClusterName, Rule, VSeriesLUNRow.VSeriesLunName, "Error");
                    }
                }
            }
        }
                   

        /// <summary>
        /// Returns whether SpareCount reaches the spares needed for AllocatedCount disks at one
        /// spare per SpareRatio disks, rounded up. The ratio starts at 28 and is replaced by the
        /// SATA, FC or SAS application setting when the disk type's connectivity matches; any other
        /// connectivity keeps 28.
        /// </summary>
        internal static bool MeetsSpareRatioPolicy(long AllocatedCount, long SpareCount, string DiskType)
        {
            //Default SpareRatio to FC
            long SpareRatio = 28;

            //Check based on DiskType
            switch (Utility.GetDiskConnectivityType(DiskType))
            {
                case g.DiskConnectivityType.SATA:
                    SpareRatio = Conversions.ToLong(Utility.getApplicationSetting("SparesRatioSATA"));
                    break;
                case g.DiskConnectivityType.FC:                    
                    SpareRatio = Conversions.ToLong(Utility.getApplicationSetting("SparesRatioFC"));
                    break;
                case g.DiskConnectivityType.SAS:
                    SpareRatio = Conversions.ToLong(Utility.getApplicationSetting("SparesRatioSAS"));
                    break;
            }

            //Calculated Disks per Spare
            long DisksPerSpare;
            if (SpareRatio > 0)
            {
                // DisksPerSpare holds the number of spares required, ceil(AllocatedCount /
                // SpareRatio): with ratio 28, 56 disks need 2 spares, 57 need 3 and 0 need 0.
                DisksPerSpare = (long)Math.Round(Math.Ceiling((double)AllocatedCount / (double)SpareRatio));
            }
            else
            {
                // A zero or negative ratio from the settings requires no spares, so any SpareCount
                // of zero or more passes.
                DisksPerSpare = 0;
            }

            //Check if we have enough spares
            if (SpareCount < DisksPerSpare)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks validates proper shelf mapping
        /// </summary>
        /// <param name="FilerDS">System dataset.</param>
        /// <param name="ErrDS">Error dataset.</param>
        internal static void Check_ShelfMapping(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            //make sure we only run this check if we are advanced mode
            if (!g.Feature_Advanced) { return; }

            string Error;
            string Using;
            // The branches are tested in order, so each stack gets at most one finding. Both In
            // ports unmapped (-1) is an Error on any system; on a clustered system a missing A or
            // B In port is a Warning, and two In ports mapped to the same filer is an Error.
            // Because the -1 cases are caught first, the last branch only compares two real filer
            // ids.
            foreach (FilerDataSet.ShelfStackRow ShelfStackRow in FilerDS.ShelfStack)
            {
                FilerDataSet.StorageSystemRow StorageSystemRow = FilerDS.StorageSystem.FindByClusterID(ShelfStackRow.ClusterID);
                if ((ShelfStackRow.InAFilerID == -1 & ShelfStackRow.InBFilerID == -1))
                {
                    //Stack is not mapped to either controller
                    Error = "Disk Shelves in Stack " + ShelfStackRow.StackNumber + " are not mapped to a controller.";
                    Using = "Disk Shelf";

                    ErrDS.List.AddListRow(ShelfStackRow.StackID.ToString(), Error, StorageSystemRow.ClusterName, Using, "Stack " + ShelfStackRow.StackNumber.ToString(), "Error");
                }
                else if (StorageSystemRow.Clustered && ShelfStackRow.InAFilerID == -1)
                {
                    //Stack is not mapped to a Controller A In Port
                    Error = "A module in Stack " + ShelfStackRow.StackNumber + " is not mapped to a controller.";
                    Using = "Disk Shelf";

                    ErrDS.List.AddListRow(ShelfStackRow.StackID.ToString(), Error, StorageSystemRow.ClusterName, Using, "Stack " + ShelfStackRow.StackNumber.ToString(), "Warning");
                }
                else if (StorageSystemRow.Clustered && ShelfStackRow.InBFilerID == -1)
                {
                    // Fabric MetroCluster systems skip the missing-B-port and same-controller
                    // findings; the null test comes first because reading a null typed column
                    // throws.
                    if (!StorageSystemRow.IsFabricMetroClusterNull() && StorageSystemRow.FabricMetroCluster)
                        continue;

                    //Stack is not mapped to a Controller B In Port
                    Error = "B module in Stack " + ShelfStackRow.StackNumber + " is not mapped to a controller.";
                    Using = "Disk Shelf";

                    ErrDS.List.AddListRow(ShelfStackRow.StackID.ToString(), Error, StorageSystemRow.ClusterName, Using, "Stack " + ShelfStackRow.StackNumber.ToString(), "Warning");
                }
                else if (ShelfStackRow.InAFilerID == ShelfStackRow.InBFilerID && FilerDS.StorageSystem.FindByClusterID(ShelfStackRow.ClusterID).Clustered)
                {
                    if (!StorageSystemRow.IsFabricMetroClusterNull() && StorageSystemRow.FabricMetroCluster)
                        continue;

                    //Stack in connected to same controller
                    Error = "Disk Shelves in Stack " + ShelfStackRow.StackNumber + " both In Port are mapped to same controller.";
                    Using = "Disk Shelf";

                    ErrDS.List.AddListRow(ShelfStackRow.StackID.ToString(), Error, StorageSystemRow.ClusterName, Using, "Stack " + ShelfStackRow.StackNumber.ToString(), "Error");
                }
            }
        }

        /// <summary>
        /// For every FC switch that has a FMCLusterSwitch row, sums the Disks of all shelves in the
        /// stacks attached to its ports. It raises an Error when that sum exceeds the maximum
        /// Utility returns for the switch's port count and ONTAP version. Switches with no such row
        /// are skipped.
        /// </summary>
        internal static void Check_FMCDiskMapping(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            //make sure we only run this check if we are advanced mode
            if (!g.Feature_Advanced) { return; }

            string Error;
            string Using;
            long iMaxDiskNumberForSwitchTechType;
            long DiskCount;
            long LastConnectedItemID = 0;
            FilerDataSet.FMCLusterSwitchRow[] FMCLusterSwitchRows;
            string ONTAPVersion;

            foreach (FilerDataSet.FCSwitchRow FCSwitchRow in FilerDS.FCSwitch)
            {
                DiskCount = 0;
                // DataTable.Select takes a filter expression string and its result is cast back to
                // the typed row array; only the first matching row supplies the version, the
                // cluster and the location.
                FMCLusterSwitchRows = (FilerDataSet.FMCLusterSwitchRow[])FilerDS.FMCLusterSwitch.Select("Switchid=" + FCSwitchRow.SwitchID.ToString());
				if(FMCLusterSwitchRows.Length>0)
				{
					ONTAPVersion=string.Empty;
	                // The ONTAP version comes from the storage system when it is set, otherwise
	                // from its primary filer's row.
	                if (FMCLusterSwitchRows[0].StorageSystemRow.IsONTAPVersionNull())
	                {
	                    ONTAPVersion = FilerDS.Filer.FindByFilerID(FMCLusterSwitchRows[0].StorageSystemRow.PrimaryFilerID).ONTAPVersion;
	                }
	                else
	                {
	                    ONTAPVersion = FMCLusterSwitchRows[0].StorageSystemRow.ONTAPVersion;
	                }
	            
					iMaxDiskNumberForSwitchTechType = Utility.getMaxNumberOfDiskOfFMC(FCSwitchRow.GetFCSwitchPortRows().Length,  ONTAPVersion);
		            foreach (FilerDataSet.FCSwitchPortRow FCSwitchPortRow in FCSwitchRow.GetFCSwitchPortRows())
		            {
		                // Only ports with ConnectedItemType 206 are counted, and their
		                // ConnectedItemID is looked up as a StackID; an id that matches no stack
		                // adds nothing. For example, stacks of 24 and 24 disks on two such ports
		                // give a DiskCount of 48.
		                if (!FCSwitchPortRow.IsConnectedItemTypeNull() && FCSwitchPortRow.ConnectedItemType == 206)
		                {
		                    FilerDataSet.ShelfStackRow ShelfStackRow = FilerDS.ShelfStack.FindByStackID((int)FCSwitchPortRow.ConnectedItemID);
		                    if (ShelfStackRow != null)
		                    {
		                        foreach (FilerDataSet.DiskShelfRow DiskShelf in ShelfStackRow.GetDiskShelfRows())
		                            DiskCount = DiskCount + DiskShelf.Disks;
		                    }
		                }
		                // LastConnectedItemID keeps the item of the final port enumerated,
		                // whatever its type, and becomes the id on the error row.
		                LastConnectedItemID = FCSwitchPortRow.ConnectedItemID;
		            }
		            if (DiskCount > iMaxDiskNumberForSwitchTechType)
		            {
		                Error = "Number of disks exceeds the maximum number allowed on switch";
		                Using = "Disk Shelf";
		                ErrDS.List.AddListRow(LastConnectedItemID.ToString(), Error, FilerDS.StorageSystem.FindByClusterID(FMCLusterSwitchRows[0].ClusterID).ClusterName, Using, "Switch Location " + FMCLusterSwitchRows[0].LocationAB, "Error");
		            }
				}
            }

        }


        /// <summary>
        /// Adds one Warning per storage system that has any disk shelf with StackID -1, however
        /// many such shelves there are, and only when g.Feature_Advanced is set; the row id is
        /// always "-1".
        /// </summary>
        internal static void check_UnAssignedDisks(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            if (g.Feature_Advanced)
            {
                long ClusterId;
                foreach (FilerDataSet.StorageSystemRow Ss in FilerDS.StorageSystem.Rows)
                {
                    ClusterId = Ss.ClusterID;
                    if (FilerDS.DiskShelf.Select("clusterID=" + ClusterId.ToString() + " and StackID=-1").Length > 0)
                    {
                        string Error = "There are DiskShelves not assigned to Shelf Stack";
                        ErrDS.List.AddListRow("-1", Error, Ss.ClusterName, "Disk Shelf Unassigned", "UnAssigned DiskShelves ", "Warning");
                    }
                }
            }
        }
        /// <summary>
        /// Warns that a stack lacks MPHA when both In ports are mapped but neither Out port is.
        /// This applies only to DS4243 or DS2246 stacks on systems whose model is not FAS2040.
        /// Because | binds tighter than &amp;&amp;, the condition reads as (DS4243 or DS2246) and
        /// not FAS2040, with case-sensitive string comparisons.
        /// </summary>
        internal static void Check_SinglePath(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            //make sure we only run this check if we are advanced mode
            if (!g.Feature_Advanced) { return; }

            string Error;
            string Using;
            foreach (FilerDataSet.ShelfStackRow ShelfStackRow in FilerDS.ShelfStack)
            {
                FilerDataSet.StorageSystemRow StorageSystemRow = FilerDS.StorageSystem.FindByClusterID(ShelfStackRow.ClusterID);

                if (Operators.CompareString(ShelfStackRow.StackType, "DS4243", false) == 0 | Operators.CompareString(ShelfStackRow.StackType, "DS2246", false) == 0 && Operators.CompareString(ShelfStackRow.StorageSystemRow.Model, "FAS2040", false) != 0)
                {
                    //if A path and B path are mapped
                    int IsInNotNull;
                    if (ShelfStackRow.InAFilerID > -1 & ShelfStackRow.InBFilerID > -1) {
	                        IsInNotNull=1;
                    } else {
                            IsInNotNull=0;
                    }
                    //if A trunk and B trunk are not mapped
                    int IsOutNull;
                    if (ShelfStackRow.OutAFilerPortID != -1 || ShelfStackRow.OutBFilerPortID != -1) {
	                        IsOutNull=0;
                    } else {
                            IsOutNull=1;
                    }
                    // Both flags are 0 or 1, so the bitwise & is nonzero only when both hold. InA
                    // 3, InB 4, OutA -1 and OutB -1 give 1 & 1 and a Warning; any mapped Out port
                    // gives 0.
                    if ((IsInNotNull & IsOutNull) != 0)
                    {
                        Error = "Stack " + ShelfStackRow.StackNumber + " has not MPHA configuration.";
                        Using = "Disk Shelf";

                        ErrDS.List.AddListRow(ShelfStackRow.StackID.ToString(), Error, StorageSystemRow.ClusterName, Using, "Stack " + ShelfStackRow.StackNumber.ToString(), "Warning");
                    }
                }
            }
        }
        /// <summary>
        /// Compares every DS4243 or DS2246 shelf in a storage system with every other such shelf in
        /// that system, and warns when two distinct shelves share a ShelfID, even in different
        /// stacks. Shelves with no stack are skipped, and the pairwise scan grows with the square
        /// of the shelf count. The Shelves list records each shelf already reported. A pair A and B
        /// therefore yields one warning for B, found from A, and one for A, found from B, and
        /// larger groups report each shelf once.
        /// </summary>
        internal static void ShelfDuplicateCheck(FilerDataSet FilerDS, ref ErrorList myErrDS)
        {
            //make sure we only run this check if we are advanced mode
            if (!g.Feature_Advanced) { return; }

            DBHelper myDBHelper = new DBHelper(FilerDS);
            ArrayList Shelves = new ArrayList();
            // DuplicateShelf is never changed, so every warning carries "0" as its id.
            long DuplicateShelf = 0;
            foreach (FilerDataSet.StorageSystemRow Ss in FilerDS.StorageSystem.Rows)
            {
                foreach (FilerDataSet.DiskShelfRow Shelf in Ss.GetDiskShelfRows())
                {
                    if (Shelf.ShelfStackRow == null)
                        continue;
                    if (!(Operators.CompareString(Shelf.ShelfStackRow.StackType, "DS4243", false) == 0) & !(Operators.CompareString(Shelf.ShelfStackRow.StackType, "DS2246", false) == 0))
                        continue;
                   int CurrentShelfNumber = Shelf.ShelfID;
                    foreach (FilerDataSet.DiskShelfRow TempShelf in Ss.GetDiskShelfRows())
                    {
                        if (TempShelf.ShelfStackRow == null)
                            continue;
                        if (!(Operators.CompareString(TempShelf.ShelfStackRow.StackType, "DS4243", false) == 0) & !(Operators.CompareString(TempShelf.ShelfStackRow.StackType, "DS2246", false) == 0))
                            continue;
                        if (Shelf.DiskShelfID != TempShelf.DiskShelfID && CurrentShelfNumber == TempShelf.ShelfID && (!Shelves.Contains(TempShelf.DiskShelfID)))
                        {
                            string Error = "Duplicate Shelf Id in " + Ss.ClusterName + " Stack " + TempShelf.ShelfStackRow.StackNumber + ".";
                            myErrDS.List.AddListRow(DuplicateShelf.ToString(), Error, Ss.ClusterName, "Duplicate Shelf Id", " Stack " + TempShelf.ShelfStackRow.StackNumber.ToString(), "Warning");
                            if (!Shelves.Contains(TempShelf.DiskShelfID))
                                Shelves.Add(TempShelf.DiskShelfID);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// For each storage system, sums shelf disks by DiskType and runs four checks. Each type is
        /// checked against the platform's per-drive limit, and the grand total plus any onboard
        /// FAS2000 disks against the platform's MaxDriveCount. 100SSD types need ONTAP 8.0.1 or
        /// later, and SSD-only systems are flagged. When no platform binding is found for the model
        /// and ONTAP version, both limit checks are skipped but the version and SSD checks still
        /// run. This check runs regardless of g.Feature_Advanced.
        /// </summary>
        internal static void CheckMaxDriveLimit(FilerDataSet FilerDS, ref ErrorList myErrDS)
        {

            string DriveName;
            BoundPlatformOSRow platform;
            foreach (FilerDataSet.StorageSystemRow ss in FilerDS.StorageSystem.Rows)
            {
                // The ONTAP version comes from the storage system when it is set, otherwise
                // from its primary filer's row.
                string ssONTAPVersion = ss.IsONTAPVersionNull() ? FilerDS.Filer.FindByFilerID(ss.PrimaryFilerID).ONTAPVersion : ss.ONTAPVersion;
                platform = SDS_Utils.SynergyDataManager.getInstance.getPlatformOSBindingRow(ss.Model, ssONTAPVersion);

                // The query is deferred and runs again for the foreach and for Count(), reading
                // the shelf rows each time. Shelves with 24 and 12 disks of type X and 24 of type
                // Y give {X, 36} and {Y, 24}.
                var query = from d in ss.GetDiskShelfRows()
                            group d by d.DiskType into diskGroup
                            select new { DiskType = diskGroup.Key, numOfDisks = diskGroup.Sum(d => d.Disks) } into diskCounts
                            select new { DiskType = diskCounts.DiskType, numOfDisks = diskCounts.numOfDisks };
				DriveName=string.Empty;		
				int TotalDriveCount=0;
                // Onboard FAS2000 disks count only toward the total, never toward a per-type
                // limit; a FAS2000DiskCount of 12 plus the shelves above makes the total 72.
                if (!ss.IsFAS2000DiskCountNull() && Conversions.ToDouble(ss.FAS2000DiskCount) > 0)
                {
                    TotalDriveCount = (int)Math.Round(TotalDriveCount + Conversions.ToDouble(ss.FAS2000DiskCount));
                }

                foreach (var q in query)
                {
                    DriveRow drive1 = SDS_Utils.SynergyDataManager.getInstance.getDiskDrive(q.DiskType, ss.Model, ssONTAPVersion);
					// DriveName ends up holding the last disk type enumerated, which the SSD check
					// below relies on when there is exactly one type.
					DriveName=q.DiskType;
					if(platform!=null)
					{
                    if (q.numOfDisks > SDS_Utils.SynergyDataManager.getInstance.getMaxDriveCountForDriveModel(platform, drive1))
                    {
                        string Error = q.DiskType + " exceed max such drive limit in " + ss.ClusterName;
                        myErrDS.List.AddListRow(ss.ClusterID.ToString(), Error, ss.ClusterName, "Exceed Max drive limit", q.DiskType, "Error");
                    }
					}
                     	
					TotalDriveCount+=q.numOfDisks;
					// The substring test matches any disk type name that contains 100SSD.
					if(DriveName.Contains("100SSD") && !Utility.isValidONTAPVersion(ssONTAPVersion,"8.0.1",true))
					{
						string Error = q.DiskType + " require mimimul ONTAP version 8.0.1 " + ss.ClusterName;
						myErrDS.List.AddListRow(ss.ClusterID.ToString(), Error, ss.ClusterName, "Drive", q.DiskType, "Error");
					}
                }
				
				if(platform!=null && TotalDriveCount>platform.MaxDriveCount)
				{
					string Error = "Exceed max such drive limit in " + ss.ClusterName +", "+ss.Model+" + "+ssONTAPVersion +" supports "+platform.MaxDriveCount + " Drives";
					myErrDS.List.AddListRow(ss.ClusterID.ToString(), Error, ss.ClusterName, "Exceed Max drive limit", ss.ClusterName, "Error");
				}
                // The SSD-only error needs exactly one disk type group whose name contains SSD and
                // no onboard FAS2000 disks; with no shelves the query is empty and nothing is
                // reported.
                if (query.Count() == 1)
                {
                    if (ss.IsFAS2000DiskCountNull() || Conversions.ToDouble(ss.FAS2000DiskCount) == 0)
                    {
                        if (DriveName.Contains("SSD"))
                        {
                            string Error = "A System with SSD drives must have another NON-SSD Stack attached ";
                            myErrDS.List.AddListRow(ss.ClusterID.ToString(), Error, ss.ClusterName, "SSD drives", ss.ClusterName, "Error");
                        }
                    }
                }
            }
        }


    }
}
