/*
 * Upgrades a loaded FilerDataSet in place so that project data written by older versions matches
 * what the rest of the program reads. DoDataSetFixes takes the first Project row, if there is one,
 * and passes it to the steps that depend on the stored SDSVersionNumber. Most steps write straight
 * into typed rows and then call AcceptChanges, so the repairs do not show up as pending edits. The
 * order of the steps matters: the version-gated checks run before the version is overwritten with
 * the plugin's major.minor, and the V-Series LUN step counts disks from RaidGroupDisks rows that
 * the raid group step may just have created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SDS_Utils
{
	/// <summary>
	/// Holds only static methods, and each one takes the FilerDataSet it changes.
	/// </summary>
	[Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
	public sealed class DataSet_Fixes
	{
		#region "see SynergyPlugin.DataSet_Fixes"
		/// <summary>
		/// When there is no Project row, prow stays null: checkFilerPortUsage and
		/// updateProjectSDSVersionNumber then do nothing, and fixVFilerIDInFlexvol always runs.
		/// </summary>
		public static void DoDataSetFixes(FilerDataSet filerDS, GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin)
		{
			FilerDataSet.ProjectRow prow = null;
			// Only the first Project row is read.
			if (filerDS.Project.Rows.Count > 0)
				prow = (FilerDataSet.ProjectRow) filerDS.Project.Rows[0];
			
			LUNTable_iGroupID_MappedTo(filerDS);
			UpdateShelfInfoFromOldProject(filerDS);
			// Must run before updateProjectSDSVersionNumber, because it acts only while
			// SDSVersionNumber is still null.
			checkFilerPortUsage(filerDS,prow);
			UpdateRaidGroupsFromOldProject(filerDS);
			// Also reads the version as stored in the file, so it has to stay ahead of the version
			// update.
			fixVFilerIDInFlexvol(filerDS,prow);
			fixStorageSystemOntapVersion(filerDS);
			// Stamps the running plugin's version; a reload of the saved project sees this value
			// in the version-gated steps.
			updateProjectSDSVersionNumber(filerDS, prow, plugin);
			SetAggregateType(filerDS);
			SetModel(filerDS);
			// Runs last because it sums disks from RaidGroupDisks rows, which the raid group step
			// may have created.
			SetVSeriesLUNClusterIDIfMissing(filerDS);
		}
		#endregion
		
		#region "private functions"
		/// <summary>
		/// Works on each LUN in two steps: first it fills a missing iGroupID by matching MappedTo
		/// to an iGroup name on the same filer, then it makes sure a link row exists in
		/// IGroupMappedLUN.
		/// </summary>
		private static void LUNTable_iGroupID_MappedTo(FilerDataSet filerDS)
		{
			//this will update the iGroupID field for all luns that are mapped
			//to an iGroup. It will also create IGroupMappedLUN rows for any
			//LUN that is mapped to an iGroup - this is a new table
			foreach (FilerDataSet.LUNRow lr in filerDS.LUN)
			{
				// Only LUNs whose PresetValue is exactly "iGroup" (case-sensitive) and whose
				// iGroupID is still null are looked up.
				if (string.Compare(lr.PresetValue,"iGroup") == 0 & lr.IsiGroupIDNull())
				{
					// Single quotes are doubled so that a name such as a'b becomes a''b and stays
					// one string literal in the Select filter.
					string mappedTo = lr.MappedTo == null ? null : lr.MappedTo.Replace("'", "''");
					FilerDataSet.iGroupRow[] igrows = (FilerDataSet.iGroupRow[]) filerDS.iGroup.Select("FilerID = " + lr.FilerID + " AND Name = '" + mappedTo + "'");
					// When there are zero matches, or more than one, iGroupID stays null, so an
					// ambiguous name never picks a group.
					if (igrows.Length == 1)
					{
						FilerDataSet.iGroupRow igrow = igrows[0];
						lr.iGroupID = igrow.iGroupID;
					}
				}
				//if the if statement above did work, then iGroupID still null
				//so check and set again here
				if (string.Compare(lr.PresetValue, "iGroup") == 0 && !lr.IsiGroupIDNull() && lr.iGroupID > - 1 && lr.GetiGroupMappedLUNRows().Length == 0)
				{
					// The check also covers LUNs that already had an iGroupID; the
					// GetiGroupMappedLUNRows test means a reload adds no second link for the same
					// LUN.
					FilerDataSet.IGroupMappedLUNRow igmlr = filerDS.IGroupMappedLUN.NewIGroupMappedLUNRow();
					igmlr.LUNID = lr.LUNID;
					igmlr.iGroupID = lr.iGroupID;
					// RefID is a short: a null ID becomes 0, and any other ID is cast to short.
					if (lr.IsIDNull())
						igmlr.RefID = 0;
					else
						igmlr.RefID = (short) lr.ID;
                    igmlr.MappedTo = lr.MappedTo;
					filerDS.IGroupMappedLUN.AddIGroupMappedLUNRow(igmlr);
					// Accepting at once records the new link as unchanged rather than added.
					filerDS.IGroupMappedLUN.AcceptChanges();
				}
			}
			filerDS.LUN.AcceptChanges();
		}
		
		
		/// <summary>
		/// The first DiskShelf row decides the path for every shelf. A null ClusterID marks the old
		/// layout, and stacks or cluster IDs are then filled in. Otherwise, a model name in the
		/// older form makes UpdateShelfStack rename stack types and shelf models. Each path ends
		/// with the DS4243 split.
		/// </summary>
		private static void UpdateShelfInfoFromOldProject(FilerDataSet filerDS)
		{
			// An empty DiskShelf table skips everything, including the DS4243 split at the end.
			if (filerDS.DiskShelf.Rows.Count > 0)
			{
				FilerDataSet.DiskShelfRow dr = (FilerDataSet.DiskShelfRow) filerDS.DiskShelf.Rows[0];
				bool populateShelfStack = false;
				bool isUpgradeOrCopyFromPAW = false;
				if (dr.IsClusterIDNull())
				{//we know we are upgrading from PAW (file has been updated to have the clusterID and stackID values set)
					isUpgradeOrCopyFromPAW = true;
					// A ShelfID above zero chooses the stack-building path; otherwise each shelf
					// only gets ClusterID, module type and StackID.
					if (dr.ShelfID > 0)
						populateShelfStack = true;
				}//we need to determine if this file had been upgraded, but never saved
				else if (!dr.ShelfModel.Contains("-") && string.Compare(dr.ShelfModel, "DS4243", false) != 0)
				{
					// A model name with no hyphen, other than exactly "DS4243", is treated as the
					// older naming, so stack types and shelf models are rewritten.
					UpdateShelfStack(filerDS);
				}
				
				if (isUpgradeOrCopyFromPAW)
				{
					if (populateShelfStack)
					{//this means that all of the cables are going first to partner A (Single cable fabric)
						FilerDataSet.FilerPortRow filerport;
						
						// Builds one stack for each port of the primary filer that has a shelf
						// module in slot A; a partner port found through slot B becomes the
						// stack's B side.
						foreach (FilerDataSet.StorageSystemRow clusterrow in filerDS.StorageSystem.Rows)
						{
							foreach (FilerDataSet.FilerPortRow filerport_loopVariable in filerDS.FilerPort.Select("filerid = " + clusterrow.PrimaryFilerID.ToString()))
							{
								filerport = filerport_loopVariable;
								
								FilerDataSet.ShelfModuleRow[] an_smrow = (FilerDataSet.ShelfModuleRow[]) filerDS.ShelfModule.Select("Portid=" + filerport.PortID + " AND ModuleSlot = 'A'");
								if (an_smrow.Length > 0)
								{
									FilerDataSet.ShelfStackRow stackrow = filerDS.ShelfStack.NewShelfStackRow();
									DBHelper dbhelper = new DBHelper(filerDS);
									// The stack number is taken for the cluster before this new
									// row is added to ShelfStack.
									stackrow.StackNumber = (short) dbhelper.getNextStackNumberInCluster(clusterrow.ClusterID);
									dr = filerDS.DiskShelf.FindByDiskShelfID(an_smrow[0].DiskShelfID);
									// The stack type comes from the shelf of the first slot A
									// module: DiskType containing FC gives DS14 FC, ATA gives DS14
									// ATA, and anything else leaves StackType at the new row's
									// default.
									if (dr.DiskType.Contains("FC"))
										stackrow.StackType = "DS14 FC";
									else if (dr.DiskType.Contains("ATA"))
										stackrow.StackType = "DS14 ATA";
									stackrow.InAFilerID = clusterrow.PrimaryFilerID;
									stackrow.InAFilerPortID = filerport.PortID;
									stackrow.ClusterID = clusterrow.ClusterID;
									filerport.Used = true;
									// The B side is filled, and its port marked used, only when
									// the system is clustered and the slot B module of the same
									// shelf belongs to the partner filer.
									if (clusterrow.Clustered)
									{
										FilerDataSet.ShelfModuleRow[] ar_smrow = (FilerDataSet.ShelfModuleRow[]) filerDS.ShelfModule.Select("diskshelfid=" + an_smrow[0].DiskShelfID + " And ModuleSlot='B'");
										if (ar_smrow.Length > 0 && ar_smrow[0].FilerID == clusterrow.PartnerFilerID)
										{
											FilerDataSet.FilerPortRow fp = filerDS.FilerPort.FindByPortID(ar_smrow[0].PortID);
											stackrow.InBFilerID = ar_smrow[0].FilerID;
											stackrow.InBFilerPortID = ar_smrow[0].PortID;
											fp.Used = true;
										}
									}
									filerDS.ShelfStack.AddShelfStackRow(stackrow);
									// Accepts the Used flags just set on the A port and, if it was
									// set, the B port.
									filerDS.FilerPort.AcceptChanges();
									FilerDataSet.ShelfModuleRow[] moduleRows = an_smrow;
									int i;
									// Every shelf with a slot A module on this port joins the new
									// stack; StackID is read after the row has been added to
									// ShelfStack.
									for (i = 0; i < moduleRows.Length; i++)
									{
										FilerDataSet.ShelfModuleRow smrow = moduleRows[i];
										dr = filerDS.DiskShelf.FindByDiskShelfID(smrow.DiskShelfID);
										dr.ShelfModuleType = smrow.ModuleType;
										dr.StackID = stackrow.StackID;
										dr.ClusterID = clusterrow.ClusterID;
										dr.ShelfModuleType = smrow.ModuleType;
									}
								}
							}
						}
					}
					else
					{//this means that we need to update the clusterID and StackID in the diskshelf table
						// Shelves with no module keep a null ClusterID. The others take the
						// cluster of the filer that owns their first module, and StackID -1.
						foreach (FilerDataSet.DiskShelfRow dr_loopVariable in filerDS.DiskShelf.Rows)
						{
							dr = dr_loopVariable;
							FilerDataSet.ShelfModuleRow[] rows = (FilerDataSet.ShelfModuleRow[]) filerDS.ShelfModule.Select("DiskShelfID=" + dr.DiskShelfID);
							if (rows.Length > 0)
							{
								FilerDataSet.ShelfModuleRow smrow = rows[0];
								int cid = filerDS.Filer.FindByFilerID(smrow.FilerID).ClusterID;
								dr.ClusterID = cid;
								dr.ShelfModuleType = smrow.ModuleType;
								dr.StackID = -1;
							}
						}
					}
					filerDS.ShelfStack.AcceptChanges();
					filerDS.DiskShelf.AcceptChanges();
				}
				// Runs after UpdateShelfModel has reduced "DS4243 SAS" and "DS4243 SATA" to
				// "DS4243", and adds the suffix back from DiskType: a DiskType containing SAS
				// gives SAS, anything else gives SATA.
				foreach (FilerDataSet.DiskShelfRow dr_loopVariable in filerDS.DiskShelf.Rows)
				{
					dr = dr_loopVariable;
					if (string.Compare(dr.ShelfModel, "DS4243") == 0)
					{
						if (dr.DiskType.Contains("SAS"))
							dr.ShelfModel = "DS4243 SAS";
						else
							dr.ShelfModel = "DS4243 SATA";
					}
				}
			}
		}
		
		
		/// <summary>
		/// Acts only when the project row has no SDSVersionNumber. Ports already marked Used are
		/// left alone. An unused port becomes Used when a ShelfStack references it as an in or out
		/// A/B port, or when an FC switch port lists it as its connected item under one of three
		/// filer-port item types.
		/// </summary>
		private static void checkFilerPortUsage(FilerDataSet filerDS, FilerDataSet.ProjectRow prow)
		{
			FilerDataSet.FilerPortRow filerport;
			
			//only do this if upgrading from PAW
			if (prow != null && prow.IsSDSVersionNumberNull())
			{
				foreach (FilerDataSet.FilerPortRow filerport_loopVariable in filerDS.FilerPort.Rows)
				{
					filerport = filerport_loopVariable;
					if (!filerport.Used)
					{//we are doing this check because we don't want to mark "used" a 
						//port where a cable had been untaken when we are upgrading from PAW.
						//it took a while to figure this out which is the reason there are so
						//many comments here.
						if (filerDS.ShelfStack.Select("InAFilerPortID=" + filerport.PortID + " Or InBFilerPortID=" + 
						                              filerport.PortID + " Or OutAFilerPortID= " + filerport.PortID + 
						                              " Or OutBFilerPortID=" + filerport.PortID).Length > 0)
						{
							// Each port is accepted as soon as it changes, so the flag does not
							// stay pending.
							filerport.Used = true;
							filerport.AcceptChanges();
						}
						else if (filerDS.FCSwitchPort.Select("ConnectedItemID=" + filerport.PortID + " And (ConnectedItemType=" +
						                                     ((int) network.ItemType.FilerPort).ToString() + " or ConnectedItemType=" + 
						                                     ((int) WAFL.ItemType.FilerPortB).ToString() + " or ConnectedItemType=" + 
						                                     ((int) WAFL.ItemType.FilerPort0a).ToString() + ")").Length > 0)
						{
							filerport.Used = true;
							filerport.AcceptChanges();
						}
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// Writes SDSVersionNumber only when it is null or differs from the plugin's major.minor.
		/// </summary>
		private static void updateProjectSDSVersionNumber(FilerDataSet filerDS, FilerDataSet.ProjectRow prow, GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin)
		{
			if (prow != null)
			{
				string sdsversion = getSDSVersion(plugin);
				// The comparison is exact text, so "5.1" and "5.10" count as different.
				if (prow.IsSDSVersionNumberNull() || string.Compare(prow.SDSVersionNumber, sdsversion) != 0)
				{
					prow.SDSVersionNumber = sdsversion;
					prow.AcceptChanges();
				}
			}
		}
		
		/// <summary>
		/// Builds major.minor from the plugin's Version; for example, 5.1.3 gives "5.1". Build and
		/// revision are dropped, and a null Version gives null.
		/// </summary>
		private static string getSDSVersion(GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin)
		{
			string sdsversion;
			
			if (plugin.Version != null)
			{
				int major = plugin.Version.Major;
				int minor = plugin.Version.Minor;
				sdsversion = major.ToString() + "." + minor.ToString();
				return sdsversion;
			}
			return null;
		}
		
		/// <summary>
		/// Rebuilds raid groups only when the RaidGroup table is empty or its first group has no
		/// RaidGroupDisks rows. In that case every aggregate is split into groups of RGSize disks,
		/// and each group gets one disk row.
		/// </summary>
		private static void UpdateRaidGroupsFromOldProject(FilerDataSet filerDS)
		{
			bool createRGRows = false;
			//use a bool because we want to eat all of the exceptions and continue on the processing
			//vs putting the entire forloop within a try... catch
			FilerDataSet.RaidGroupRow rgroup;
			
			//there are no raid groups - this means that the this is an upgrade from an old file
			if (filerDS.RaidGroup.Rows.Count == 0)
				createRGRows = true;
			else
			{//this could mean that raidgroups is upgraded in the file but RaidGroupDisks is not
				rgroup = (FilerDataSet.RaidGroupRow) filerDS.RaidGroup.Rows[0];
				if (rgroup.GetRaidGroupDisksRows().Length == 0)
					createRGRows = true;
			}
			if (createRGRows)
			{
				foreach (FilerDataSet.AggregateRow aggregate in filerDS.Aggregate.Rows)
				{
					// The group count is Disks / RGSize rounded up: 30 disks with RGSize 14 give 2
					// with remainder 2, so 3 groups.
					int raidgroupdisksize = aggregate.Disks / aggregate.RGSize;
					if (aggregate.Disks % aggregate.RGSize > 0)
						raidgroupdisksize++;
					// The ONTAP size in GB is looked up once per aggregate, from its DiskType and
					// cluster, and shared by all of its groups.
					long ontapsizegb = WAFL.helperGetDiskOntapSize_GB(aggregate.DiskType, filerDS,aggregate.FilerRow.ClusterID);
					
					for (int i = 0; i <= raidgroupdisksize - 1; i++)
					{
						rgroup = filerDS.RaidGroup.NewRaidGroupRow();
						rgroup.AggregateID = aggregate.AggregateID;
						rgroup.ONTAPSizeGB = ontapsizegb;
						rgroup.RGSize = aggregate.RGSize;
						filerDS.RaidGroup.AddRaidGroupRow(rgroup);
						FilerDataSet.RaidGroupDisksRow diskrow = filerDS.RaidGroupDisks.NewRaidGroupDisksRow();
						// RAIDGroupID is read after the group row has been added to its table.
						diskrow.RAIDGroupID = rgroup.RAIDGroupID;
						diskrow.DiskSize = aggregate.DiskType;
						
						// Each group takes RGSize disks until only the remainder is left. With 30
						// and 14: at i=0, 30 > 14 gives 14; at i=1, 16 > 14 gives 14; at i=2, 2 is
						// left and gives 2.
						if (aggregate.Disks - i * aggregate.RGSize > aggregate.RGSize)
							diskrow.Disks = (short) aggregate.RGSize;
						else
							diskrow.Disks = (short) (aggregate.Disks - i * aggregate.RGSize);
						filerDS.RaidGroupDisks.AddRaidGroupDisksRow(diskrow);
						rgroup.AcceptChanges();
						diskrow.AcceptChanges();
					}
					aggregate.BeginEdit();
					//this will prevent us from redoing this work for each new sds save
					//since there will be raid groups since this aggregate is now upgraded
					aggregate.AdvRGLayout = false;
					aggregate.EndEdit();
					aggregate.AcceptChanges();
				}
			}
		}
		
		private static void fixVFilerIDInFlexvol(FilerDataSet filerDS, FilerDataSet.ProjectRow prow)
		{
			// Returns early when the stored version is 4.7 or later; runs when there is no Project
			// row or no version.
			if (prow != null && !prow.IsSDSVersionNumberNull() && validateProjectVersionNumber(prow.SDSVersionNumber, "4.7"))
				return ;
			//this will occur when all vservers are taken down and then the sds is reloaded
			//in anticipation of vservers being brought back up. When that happens, say that we
			//then need to run some audit rules, we will find that the vfilerid does not actually exist
			//this will then update it with the correct vfilerid based on the vserver info.
			
			DBHelper dbhelp = new DBHelper(filerDS);
			foreach (FilerDataSet.FlexVolRow fvrow in filerDS.FlexVol)
			{
				//one of the reported scenarios is that the file we randomly generate for an ontap 8.0 version can result
				//in the multistore row being null - the expectation though is that the vfilerID for each is 0. so we can at
				//the very least do that and remove those errors
				if (fvrow.MultiStoreRow == null || fvrow.MultiStoreRow.FilerID != fvrow.FilerID)
				{
					fvrow.BeginEdit();
					fvrow.vFilerID = (int) dbhelp.GetVfiler0ID(fvrow.FilerID);
					fvrow.EndEdit();
					fvrow.AcceptChanges();
				}
			}
		}
		
		private static void fixStorageSystemOntapVersion(FilerDataSet filerDS)
		{
			foreach (FilerDataSet.StorageSystemRow ssrow in filerDS.StorageSystem.Rows)
			{
				// A storage system with no ONTAPVersion copies it from its first filer; a system
				// without filers keeps null.
				if (ssrow.IsONTAPVersionNull() && ssrow.GetFilerRows().Length > 0)
				{
					ssrow.BeginEdit();
					ssrow.ONTAPVersion = ssrow.GetFilerRows()[0].ONTAPVersion;
					ssrow.EndEdit();
					ssrow.AcceptChanges();
				}
			}
		}


		/// <summary>
		/// Stack types DS2246, DS4486 and DS4246 are skipped, and so are their shelves. FC and ATA
		/// become DS14 FC and DS14 ATA and are accepted; DS14 FC and DS14 ATA are left as they are;
		/// every other type becomes DS4243. The shelves of each remaining stack then get new model
		/// names.
		/// </summary>
		private static void UpdateShelfStack(FilerDataSet filerds)
		{
            foreach (FilerDataSet.ShelfStackRow row in filerds.ShelfStack)
            {
                if (row.StackType.Equals("DS2246") || row.StackType.Equals("DS4486") || row.StackType.Equals("DS4246"))
                    continue;

                switch (row.StackType)
                {
                    case "FC":
                        row.StackType = "DS14 FC";
                        row.AcceptChanges();
                        break;
                    case "DS14 FC":
                        break;
                    case "ATA":
                        //an enum changed the name in the DB single project file - this will
                        //resolve the issue and not rely on projectversionnumber since we may
                        //delete that value down the road.
                        row.StackType = "DS14 ATA";
                        row.AcceptChanges();
                        break;
                    case "DS14 ATA":
                        break;
                    default:
                        row.StackType = "DS4243";
                        row.AcceptChanges();
                        break;
                }

                foreach (FilerDataSet.DiskShelfRow shelfrow in row.GetDiskShelfRows())
                {
                    //we'll check now to see if nothing is written - the project upgraded but the new sds was never saved
                    UpdateShelfModel(shelfrow);
                }
            }
		}
		/// <summary>
		/// Compares dot-separated parts as integers from the left, and the first difference
		/// decides. For example, "4.10" against "4.7" is true because 10 &gt; 7; "4" against "4.7"
		/// is false because all the compared parts are equal and the required version has more
		/// parts; "4.7.1" against "4.7" is true once the required parts run out.
		/// </summary>
		private static bool validateProjectVersionNumber(string projectVersion, string requiredVersionNumber)
		{
			//will return true if the projectVersion is greater than or equal to requiredVersionNumber
			string[] pvnumber;
			string[] rvnumber;
			pvnumber = projectVersion.Split('.');
			rvnumber = requiredVersionNumber.Split('.');
			int pv;
			int rv;
			int i;
			
			for (i = 0; i <= pvnumber.Length - 1; i++)
			{
				if (rvnumber.Length < i + 1)
					return true;
				pv = Conversions.ToInteger(pvnumber[i]);
				rv = Conversions.ToInteger(rvnumber[i]);
				if (pv != rv)
				{
					if (pv > rv)
						return true;
					else
						return false;
				}
			}
			if (rvnumber.Length > pvnumber.Length)
				return false;
			return true;
		}
		/// <summary>
		/// Maps older model names to the hyphenated form; for example, "MK4" and "DS14 mk4 FC" both
		/// become "DS14-MK4-FC", and both DS4243 variants become plain "DS4243". Names that match
		/// nothing keep their value, and AcceptChanges runs either way.
		/// </summary>
		private static void UpdateShelfModel(FilerDataSet.DiskShelfRow shelf )
		{
            string shelfmodel = shelf.ShelfModel;
            if (shelfmodel == "MK2")
                shelf.ShelfModel = "DS14-MK2-FC";
			else if (shelfmodel == "MK4")
                shelf.ShelfModel = "DS14-MK4-FC";
			else if (shelfmodel == "AT")
				shelf.ShelfModel= "DS14-MK2-AT";
			else if (shelfmodel == "DS4243 SAS")
				shelf.ShelfModel= "DS4243";
			else if (shelfmodel == "DS4243 SATA")
				shelf.ShelfModel= "DS4243";
			else if (shelfmodel == "DS14 mk2 FC")
				shelf.ShelfModel= "DS14-MK2-FC";
			else if (shelfmodel == "DS14 mk4 FC")
				shelf.ShelfModel= "DS14-MK4-FC";
			else if (shelfmodel == "DS14 mk2 AT")
				shelf.ShelfModel= "DS14-MK2-AT";
				//just need to save the shelf model
			shelf.AcceptChanges();
		}
		
		/// <summary>
		/// Fills AggrType only where it is null: a filer ONTAPVersion that starts with "8" gives
		/// Aggregate, and anything else gives VolumeGroup. No AcceptChanges is called here, so the
		/// changed rows stay modified.
		/// </summary>
		private static void SetAggregateType(FilerDataSet filerDS)
		{
			foreach (FilerDataSet.AggregateRow row in filerDS.Aggregate)
			{
				if (row.IsAggrTypeNull())
				{
					row.BeginEdit();
					if (row.FilerRow.ONTAPVersion.StartsWith("8"))
						row.AggrType = (int) network.AggregateType.Aggregate;
                    else
                        row.AggrType = (int) network.AggregateType.VolumeGroup;
					row.EndEdit();
				}
			}
		}
		private static void SetModel(FilerDataSet filerDS)
		{
			foreach (FilerDataSet.StorageSystemRow row in filerDS.StorageSystem)
			{
				//this issue exists only for single projects!
				if (row.Clustered & Conversions.ToBoolean(!(string.Compare(SynergyDataManager.getInstance.getGaldaLorPlatform(row.Model).IsHighAvailability.ToLower(),"yes", false) == 0)))
				{
					//the clustered 8.0 platform is just de2320, de2520 while the unclustered DE2320, DE2520
					//because the case for these are `actually different - use the clustered to unclustered check
					GaldaLor.Synergy.Data.DM.PlatformModelRow m = SynergyDataManager.getInstance.getDM().PlatformModel.FindModelConsideringWhetherSystemIsClustered(row.Model,true);
                    // When the platform table has no clustered model for this name, the system and
                    // its filers keep their current model.
                    if (m != null)
                    {
                        row.Model = m.Name;
                        foreach (FilerDataSet.FilerRow frow in row.GetFilerRows())
                            frow.Model = row.Model;
                    }
				}			
            }
		}
		/// <summary>
		/// Only storage systems with no VSeriesLUN rows of their own are handled, and only while
		/// the table has rows. For each raid group on their filers, disks whose DiskSize equals a
		/// LUN name are added up. A LUN with no cluster takes the aggregate's cluster and the
		/// count; a LUN in the same cluster adds to its count; for any other cluster, a per-cluster
		/// copy is created or, if already created, increased.
		/// </summary>
		private static void SetVSeriesLUNClusterIDIfMissing(FilerDataSet filerDS)
		{
			//this udpate was nice to have at 8.3 in order to set clusterID for vserieslun for multiple paths
			//it has been confused with this being unclustered vs clustered for a single system. It should not
			//hurt to set the clusterID for the unclustered since the vserieslun rows with null cluster info
			//will be shared and still have the correct drives count.
			
			//for unclustered, the vseriesluns will be added multiple times since this needs to have the clusterID set
			//however, this should only occur when the single project is loaded the first time following the sds version
			//update and then again when a new project is saved
			
			//however, we failed to set a drives count for a V-Series LUN and we are trying to update this now.
			//this updates old SDS files that will end up with a total drive count below the vserieslun size.
			
			//need to make a local copy of VSeriesLUN so that we modify the DataSet on the copy and don't
			//enter an infinite loop
			List<FilerDataSet.VSeriesLUNRow> datatable_VSeriesLUN =new List<FilerDataSet.VSeriesLUNRow>();
			foreach (FilerDataSet.StorageSystemRow row in filerDS.StorageSystem)
			{
				if (row.GetVSeriesLUNRows().Count() == 0 & filerDS.VSeriesLUN.Count > 0)
				{
					foreach (FilerDataSet.FilerRow fr in row.GetFilerRows())
					{
						Lambda loop1 = new Lambda();
						foreach (FilerDataSet.AggregateRow aggr in fr.GetAggregateRows())
						{
							loop1.aggr = aggr;
							foreach (FilerDataSet.RaidGroupRow rg in loop1.aggr.GetRaidGroupRows())
							{
								Lambda_1 loop2 = new Lambda_1();
								loop2.loop1 = loop1;
								foreach (FilerDataSet.VSeriesLUNRow vslrow in filerDS.VSeriesLUN)
								{
									loop2.vslrow = vslrow;
									// Adds up the group's disk rows named like the LUN; for
									// example, rows of 4 and 6 disks give 10, and no match gives
									// 0, which skips the LUN.
									int drivecount = (from r in rg.GetRaidGroupDisksRows()
												where r.DiskSize.Equals(loop2.vslrow.VSeriesLunName)
												select r).Sum(new Func<FilerDataSet.RaidGroupDisksRow, int>(disk => disk.Disks));
									if (drivecount > 0)
									{
										if (loop2.vslrow.IsClusterIDNull())
										{
											loop2.vslrow.ClusterID = loop2.loop1.aggr.FilerRow.ClusterID;
											//we only need to set the drives count if it was never set in the first place
											//this section works for single or clustered unless the user has manually updated the clusterID
											loop2.vslrow.DrivesCount += drivecount;
										}
										else if (loop2.vslrow.ClusterID.Equals(loop2.loop1.aggr.FilerRow.ClusterID))
											loop2.vslrow.DrivesCount += drivecount;
										else
										{
											// vtest finds a copy already created for the
											// aggregate's cluster and this LUN name, so repeated
											// hits in one cluster add up on a single new row.
											IEnumerable<FilerDataSet.VSeriesLUNRow> test = datatable_VSeriesLUN.Where(loop2.vtest);
											if (test.Count() > 0)
											{
												var first = test.First();
												first.DrivesCount += drivecount;
											}
											else
											{
												// New rows are only collected here, and they join
												// the table after all loops have finished.
												FilerDataSet.VSeriesLUNRow vseriesrow = filerDS.VSeriesLUN.NewVSeriesLUNRow();
												vseriesrow.ClusterID = loop2.loop1.aggr.FilerRow.ClusterID;
												vseriesrow.VSeriesLunName = loop2.vslrow.VSeriesLunName;
												vseriesrow.Vendor = loop2.vslrow.Vendor;
												vseriesrow.VSeriesLunSize_MB = loop2.vslrow.VSeriesLunSize_MB;
												vseriesrow.CheckSumType = loop2.vslrow.CheckSumType;
												vseriesrow.VSeriesLunONTAPSize_MB = loop2.vslrow.VSeriesLunONTAPSize_MB;
												vseriesrow.DrivesCount = drivecount;
												datatable_VSeriesLUN.Add(vseriesrow);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			//this will be empty if we had no hardware raid disks
			if (datatable_VSeriesLUN.Count > 0)
			{
				foreach (FilerDataSet.VSeriesLUNRow newnode in datatable_VSeriesLUN)
					filerDS.VSeriesLUN.AddVSeriesLUNRow(newnode);
			}
		}
		
		/// <summary>
		/// Holds the current aggregate so that vtest can read its cluster.
		/// </summary>
		internal class Lambda
            {

                public FilerDataSet.AggregateRow aggr;
            }
            /// <summary>
            /// Holds the aggregate holder and the current LUN row; vtest is the filter passed to
            /// Where.
            /// </summary>
            internal class Lambda_1
            {

                public Lambda loop1;

                public FilerDataSet.VSeriesLUNRow vslrow;

                public bool vtest(FilerDataSet.VSeriesLUNRow row)
                {
                    // Both comparisons are evaluated; the result is true only when the cluster and
                    // the LUN name both match.
                    return row.ClusterID.Equals(this.loop1.aggr.FilerRow.ClusterID) 
                        & row.VSeriesLunName.Equals(this.vslrow.VSeriesLunName);
                }
            }
		#endregion
	}
}
