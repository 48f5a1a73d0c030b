/*
 * Converts storage designs in both directions between the design dataset (FilerDataSet) and the
 * PortableModel interchange tables. CreatePortableModelNode walks each storage system downward. It
 * exports shelves and their drives, embedded and VSeriesLUN drives, then controllers, aggregates,
 * volumes, LUNs and qtrees, and finally RAID groups, which claim drives from the system's unowned
 * drive pool. ClonePortableModel goes the other way: it resolves platform and OS version, rejects
 * what cannot be imported, rebuilds each controller with ports, disk allocations, options,
 * licenses, cards, igroups and its storage tree, and only then creates shelves, stacks and cabinet
 * positions. Options, status and settings travel as comma-delimited key=value strings, which the
 * Get* helpers build and the Set* helpers parse back through CommaDelimitedDictionary. Import
 * reports problems in message boxes and returns false at the first blocking one, and rows added
 * before that point stay in the dataset.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using GaldaLor.Synergy.Model.Portability;
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace SDS_Utils
{
	/// <summary>
	/// Holds no state except one constant; every method works on the datasets passed in and on the
	/// SynergyDataManager singleton, so one instance can be reused for any number of imports and
	/// exports.
	/// </summary>
	public class PortableModelUtils
	{

		/// <summary>
		/// Fallback version string for import, used when the portable system has no DM_OSId above
		/// zero and no ImportedOperatingSystemVersion; it still has to pass the "10." rejection and
		/// the 7.0 minimum check like any other version.
		/// </summary>
		private const string DefaultONTAPVersion = "7.3.2";
		public PortableModelUtils()
		{
		}

		/// <summary>
		/// Builds a new PortableModel from every StorageSystem row in FilerDS. Each child row is
		/// added after its parent, so it can copy the id the parent holds once added
		/// (StorageSystemId, ControllerId, AggregateId, VolumeId, QtreeId). Drives are created
		/// first at system level as spares with no owning controller, and RAID-group export at the
		/// end of each aggregate then assigns them, so shelves and LUN drives must be exported
		/// before controllers and aggregates. The model is returned even when some RAID groups
		/// could not get enough drives.
		/// </summary>
		public GaldaLor.Synergy.Model.Portability.PortableModel CreatePortableModelNode(FilerDataSet FilerDS)
		{
			GaldaLor.Synergy.Data.DM dm = SynergyDataManager.getInstance.getDM();
			DBHelper dBHelper = new DBHelper(FilerDS);
			// All rows created below go into this model, and it is returned once every storage
			// system has been walked.
			PortableModel portableModel = PortableModelFactory.MakePortableModel();
			IEnumerator enumerator = default(IEnumerator);
			try
			{
				enumerator = FilerDS.StorageSystem.Rows.GetEnumerator();
				while (enumerator.MoveNext())
				{
					FilerDataSet.StorageSystemRow current = (FilerDataSet.StorageSystemRow)enumerator.Current;
					PortableModel.StorageSystemRow storageSystemRow1 = portableModel.StorageSystem.NewStorageSystemRow();
					// The design's model name must be known to the data manager, because
					// PlatformModelId, Name and HasIOExpansionModule are read from this row
					// without a further check.
					GaldaLor.Synergy.Data.DM.PlatformModelRow galdaLorPlatform = SynergyDataManager.getInstance.getGaldaLorPlatform(current.Model);
					// When no OS release matches, DM_OSId is written as -1 and the design's own
					// version string is kept; ClonePortableModel only trusts DM_OSId when it is
					// above zero and otherwise falls back to ImportedOperatingSystemVersion, so
					// the two sides agree on this convention.
					GaldaLor.Synergy.Data.DM.OperatingSystemReleaseRow operatingSystemReleaseRow = SynergyDataManager.getInstance.TryFindTheMostMatchedONTAPVersionInDM(galdaLorPlatform, current.ONTAPVersion);
					if (operatingSystemReleaseRow == null)
					{
						storageSystemRow1.DM_OSId = -1;
						storageSystemRow1.ImportedOperatingSystemVersion = current.ONTAPVersion;
					}
					else
					{
						storageSystemRow1.DM_OSId = operatingSystemReleaseRow.OSId;
						storageSystemRow1.ImportedOperatingSystemVersion = operatingSystemReleaseRow.Version;
					}
					// ImportedModel takes the DM platform name rather than the design's own model
					// string; import resolves it back through GetDMPlatformRowFromSDSModelName
					// when no PlatformModel link exists.
					storageSystemRow1.DM_PlatformModelId = galdaLorPlatform.PlatformModelId;
					storageSystemRow1.ImportedModel = galdaLorPlatform.Name;
					// True only when the platform field is exactly "yes"; CompareString with text
					// compare off is a binary, case-sensitive comparison, so "Yes" yields false.
					storageSystemRow1.HasIOExpansionModule = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(galdaLorPlatform.HasIOExpansionModule, "yes", false) == 0, RuntimeHelpers.GetObjectValue(true), RuntimeHelpers.GetObjectValue(false)));
					// Added before any child so its StorageSystemId can be copied into shelves,
					// drives and controllers below.
					portableModel.StorageSystem.AddStorageSystemRow(storageSystemRow1);
					// Every design shelf becomes a portable shelf with one spare drive per disk;
					// shelves whose model is null or unknown to the DM are skipped inside
					// CreatePMShelfDriveRow.
					FilerDataSet.DiskShelfRow[] diskShelfRows = current.GetDiskShelfRows();
					for (int i = 0; i < diskShelfRows.Length; i++)
					{
						FilerDataSet.DiskShelfRow diskShelfRow = diskShelfRows[i];
						this.CreatePMShelfDriveRow(diskShelfRow, ref portableModel, storageSystemRow1);
					}
					if (!current.IsFAS2000DiskCountNull() && Conversions.ToDouble(current.FAS2000DiskCount) > 0)
					{
						this.CreateEmbeddedPMShelfDriveRow(galdaLorPlatform, current, ref portableModel, storageSystemRow1);
					}
					// Computed once per system and copied to every controller of it below: one
					// "local_syncmirror=yes" for each filer that has a sync-mirrored aggregate, or
					// an empty string when none has.
					object objectValue = RuntimeHelpers.GetObjectValue(this.GetControllerCommaDelimitedLicenses(current));
					// Each VSeriesLUN row yields DrivesCount identical spare drives, e.g. a row
					// with DrivesCount 3 adds three drive rows with the same vendor and size; a
					// count of 0 or less adds none.
					FilerDataSet.VSeriesLUNRow[] vSeriesLUNRows = current.GetVSeriesLUNRows();
					for (int j = 0; j < vSeriesLUNRows.Length; j++)
					{
						FilerDataSet.VSeriesLUNRow vSeriesLUNRow = vSeriesLUNRows[j];
						int num2 = 1;
						int num1 = vSeriesLUNRow.DrivesCount;
						for (int k = num2; k <= num1; k++)
						{
							this.CreatePMLUNDriveRow(vSeriesLUNRow, current, ref portableModel, storageSystemRow1);
						}
					}
					FilerDataSet.FilerRow[] filerRows = current.GetFilerRows();
					for (int l = 0; l < filerRows.Length; l++)
					{
						FilerDataSet.FilerRow filerRow = filerRows[l];
						// One portable controller per filer of the system; its ControllerId is
						// read after it is added and becomes the parent id of aggregates and
						// volumes.
						PortableModel.ControllerRow controllerRow = portableModel.Controller.NewControllerRow();
						controllerRow.Name = filerRow.Hostname;
						controllerRow.StorageSystemId = storageSystemRow1.StorageSystemId;
						if (!filerRow.IsSerialNumberNull())
						{
							controllerRow.ImportedSerialNumber = filerRow.SerialNumber;
						}
						portableModel.Controller.AddControllerRow(controllerRow);
						// Overwritten for every filer, so the system's IsImported ends up as the
						// ExistingObject of the last filer in GetFilerRows order.
						storageSystemRow1.IsImported = filerRow.ExistingObject;
						controllerRow.CommaDelimitedLicenses = Conversions.ToString(objectValue);
						FilerDataSet.AggregateRow[] aggregateRows = filerRow.GetAggregateRows();
						for (int m = 0; m < aggregateRows.Length; m++)
						{
							FilerDataSet.AggregateRow aggregateRow = aggregateRows[m];
							PortableModel.AggregateRow aggregateRow1 = portableModel.Aggregate.NewAggregateRow();
							aggregateRow1.ControllerId = controllerRow.ControllerId;
							aggregateRow1.Name = aggregateRow.Name;
							aggregateRow1.SnapReserve = (int)aggregateRow.SnapReserve;
							aggregateRow1.IsImported = aggregateRow.ExistingObject;
							aggregateRow1.CommaDelimitedOptions = this.GetAggrCommaDelimitedOptions(aggregateRow);
							aggregateRow1.CommaDelimitedStatus = this.GetAggrCommaDelimitedStatus(aggregateRow);
							// AggrType 1 is written as "32-bit" and any other value as "64-bit";
							// import maps "32-bit" back to 1 and every other string to 2.
							aggregateRow1.AggregateType = Conversions.ToString(Interaction.IIf(aggregateRow.AggrType == 1, "32-bit", "64-bit"));
							portableModel.Aggregate.AddAggregateRow(aggregateRow1);
							FilerDataSet.FlexVolRow[] flexVolRows = aggregateRow.GetFlexVolRows();
							for (int n = 0; n < flexVolRows.Length; n++)
							{
								FilerDataSet.FlexVolRow flexVolRow = flexVolRows[n];
								PortableModel.VolumeRow volumeRow = portableModel.Volume.NewVolumeRow();
								volumeRow.ControllerId = controllerRow.ControllerId;
								volumeRow.AggregateId = aggregateRow1.AggregateId;
								volumeRow.Name = flexVolRow.Name;
								volumeRow.SecurityStyle = flexVolRow.SecurityStyle;
								// Math.Round uses banker's rounding, e.g. 2.5 becomes 2 and 3.5
								// becomes 4, and the int cast is checked, so a value outside the
								// int range throws OverflowException.
								volumeRow.SnapReserve_Pct = checked((int)Math.Round(flexVolRow.SnapReserve));
								// The size goes through GetSizeInBytes, which converts Size from
								// Unit into MB; import reads the field back through
								// getContainerSize.
								volumeRow.ProvisionedSize_Bytes = this.GetSizeInBytes(flexVolRow.Size, flexVolRow.Unit);
								volumeRow.CommaDelimitedOptions = this.GetVolCommaDelimitedOptions(flexVolRow);
								volumeRow.CommaDelimitedStatus = this.GetVolCommaDelimitedStatus(flexVolRow);
								volumeRow.CommaDelimitedSnapshotAutoDeleteSettings = this.GetVolCommaDelimitedSnapshotAutoDeleteSettings(flexVolRow);
								volumeRow.CommaDelimitedVolAutoSizeSettings = this.GetVolCommaDelimitedVolAutoSizeSettings(flexVolRow);
								portableModel.Volume.AddVolumeRow(volumeRow);
								FilerDataSet.LUNRow[] lUNRows = flexVolRow.GetLUNRows();
								for (int o = 0; o < lUNRows.Length; o++)
								{
									FilerDataSet.LUNRow lUNRow = lUNRows[o];
									// Only LUNs with no qtree are exported at volume level; the
									// qtree loop below exports each qtree's own LUNs and also sets
									// their QtreeId.
									if (lUNRow.IsexpQTreeNull())
									{
										PortableModel.LunRow lunRow = portableModel.Lun.NewLunRow();
										lunRow.VolumeId = volumeRow.VolumeId;
										lunRow.FullPath = lUNRow.expFullPath;
										lunRow.SpaceReservationIsEnabled = lUNRow.Reserved;
										lunRow.Size_Bytes = this.GetSizeInBytes(lUNRow.Size, lUNRow.Unit);
										portableModel.Lun.AddLunRow(lunRow);
									}
								}

								// Qtrees come after the volume row has been added, so each one can
								// copy VolumeId, and each qtree's LUNs carry both ids.
								FilerDataSet.QtreeRow[] qtreeRows = flexVolRow.GetQtreeRows();
								for (int p = 0; p < qtreeRows.Length; p++)
								{
									FilerDataSet.QtreeRow qtreeRow = qtreeRows[p];
									PortableModel.QtreeRow qtreeRow1 = portableModel.Qtree.NewQtreeRow();
									qtreeRow1.VolumeId = volumeRow.VolumeId;
									qtreeRow1.Name = qtreeRow.Name;
									qtreeRow1.SecurityStyle = qtreeRow.SecurityStyle;
									portableModel.Qtree.AddQtreeRow(qtreeRow1);
									FilerDataSet.LUNRow[] lUNRows1 = qtreeRow.GetLUNRows();
									for (int q = 0; q < lUNRows1.Length; q++)
									{
										FilerDataSet.LUNRow lUNRow1 = lUNRows1[q];
										PortableModel.LunRow lunRow1 = portableModel.Lun.NewLunRow();
										lunRow1.QtreeId = qtreeRow1.QtreeId;
										lunRow1.VolumeId = volumeRow.VolumeId;
										lunRow1.FullPath = lUNRow1.expFullPath;
										lunRow1.SpaceReservationIsEnabled = lUNRow1.Reserved;
										lunRow1.Size_Bytes = this.GetSizeInBytes(lUNRow1.Size, lUNRow1.Unit);
										portableModel.Lun.AddLunRow(lunRow1);
									}
								}
							}


							// Sequential RAID group number within this aggregate; it only advances
							// when both plex rows for the group were created without an exception.
							int num3 = 0;
							int num4 = 0;
							if (Operators.CompareString(aggregateRow.RAIDType, "RAID-DP", false) == 0)
							{
								num4 = 2;
							}
							else if (Operators.CompareString(aggregateRow.RAIDType, "RAID4", false) == 0)
							{
								num4 = 1;
							}
							// Aggregate names already warned about, so a drive shortage is
							// reported once per aggregate instead of once for every RAID group
							// that fails.
							ArrayList arrayLists = new ArrayList();
							FilerDataSet.RaidGroupRow[] raidGroupRows = aggregateRow.GetRaidGroupRows();
							for (int r = 0; r < raidGroupRows.Length; r++)
							{
								FilerDataSet.RaidGroupRow raidGroupRow = raidGroupRows[r];
								try
								{
									// Plex 0 is always created; a sync-mirrored aggregate gets a
									// second copy of each group as plex 1, which assigns a second
									// set of matching unowned drives with Pool 1.
									this.CreatePMRaidGroupRow(raidGroupRow, ref portableModel, aggregateRow1, num3, 0);
									if (aggregateRow.SyncMirrored)
									{
										this.CreatePMRaidGroupRow(raidGroupRow, ref portableModel, aggregateRow1, num3, 1);
									}
									num3 = checked(num3 + 1);
								}
								catch (Exception exception1)
								{
									// An exception here comes from the drive lookups in
									// CreatePMRaidGroupRow, where First finds no suitable unowned
									// drive; export continues with the next group after the
									// warning.
									ProjectData.SetProjectError(exception1);
									if (!arrayLists.Contains(raidGroupRow.AggregateRow.Name))
									{
										Interaction.MsgBox(string.Concat(new string[] { "No enough drives are assigned to RaidGroups. Fix errors in the project before you save, otherwise, the number of drive in ", raidGroupRow.AggregateRow.expController, ":", raidGroupRow.AggregateRow.Name, " may be less when this project is opened in other plugins." }), MsgBoxStyle.OkOnly, null);
										arrayLists.Add(raidGroupRow.AggregateRow.Name);
									}
									ProjectData.ClearProjectError();
								}
							}
						}
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
			// Returned whether or not RAID-group warnings were shown.
			return portableModel;
		}

		/// <summary>
		/// Builds "key=value," pairs for the aggregate, e.g. RGSize 16 and RAIDType "RAID4" give
		/// "raidsize=16,raidtype=RAID4,". Null columns are left out; syncmirrored is written only
		/// when true, as the text of the boolean; SetAggrCommaDelimitedOptions reads the same keys
		/// back.
		/// </summary>
		private string GetAggrCommaDelimitedOptions(FilerDataSet.AggregateRow drAggregate)
		{
			string str = "";
			if (!drAggregate.IsRGSizeNull())
			{
				str = string.Concat(str, "raidsize=", Conversions.ToString(drAggregate.RGSize), ",");
			}
			if (!drAggregate.IsRAIDTypeNull())
			{
				str = string.Concat(str, "raidtype=", drAggregate.RAIDType, ",");
			}
			if (!drAggregate.IsSyncMirroredNull() && drAggregate.SyncMirrored)
			{
				str = string.Concat(str, "syncmirrored=", Conversions.ToString(drAggregate.SyncMirrored), ",");
			}
			if (!drAggregate.IsSnapLockNull())
			{
				str = string.Concat(str, "snaplock=", drAggregate.SnapLock, ",");
			}
			return str;
		}

		/// <summary>
		/// Always starts with the RAID type and a comma and appends "aggr" for a root aggregate,
		/// e.g. "RAID4,aggr"; on import SetAggrCommaDelimitedStatus looks only for an "aggr" or
		/// "mirrored" key.
		/// </summary>
		private string GetAggrCommaDelimitedStatus(FilerDataSet.AggregateRow drAggregate)
		{
			string raidType = "";
			raidType = raidType + drAggregate.RAIDType + ",";
			if (drAggregate.RootAggr)
			{
				raidType += "aggr";
			}
			return raidType;
		}

		/// <summary>
		/// Every option key is always written in a fixed order. no_atime_update treats a null
		/// column as off, while the other flags append on or off only when their column is not
		/// null.
		/// </summary>
		private string GetVolCommaDelimitedOptions(FilerDataSet.FlexVolRow drFlexVol)
		{
			string str = "";
			string str1 = str;
			str = string.Concat(str1, "no_atime_update=");
			if (!drFlexVol.IsNoATimeUpdateNull() && drFlexVol.NoATimeUpdate)
			{
				str = string.Concat(str, "on,");
			}
			else
			{
				str = string.Concat(str, "off,");
			}
			str = string.Concat(str, "nosnap=");
			if (!drFlexVol.IsNoSnapNull())
			{
				if (drFlexVol.NoSnap)
				{
					str = string.Concat(str, "on,");
				}
				else
				{
					str = string.Concat(str, "off,");
				}
			}
			str = string.Concat(str, "nosnapdir=");
			if (!drFlexVol.IsNoSnapDirNull())
			{
				if (drFlexVol.NoSnapDir)
				{
					str = string.Concat(str, "on,");
				}
				else
				{
					str = string.Concat(str, "off,");
				}
			}
			str = string.Concat(str, "create_ucode=");
			if (!drFlexVol.IsCreateUcodeNull())
			{
				if (drFlexVol.CreateUcode)
				{
					str = string.Concat(str, "on,");
				}
				else
				{
					str = string.Concat(str, "off,");
				}
			}
			str = string.Concat(str, "convert_ucode=");
			if (!drFlexVol.IsConvertUcodeNull())
			{
				if (drFlexVol.ConvertUcode)
				{
					str = string.Concat(str, "on,");
				}
				else
				{
					str = string.Concat(str, "off,");
				}
			}
			str = string.Concat(str, "nvFail=");
			if (!drFlexVol.IsNVFailNull())
			{
				if (drFlexVol.NVFail)
				{
					str = string.Concat(str, "on,");
				}
				else
				{
					str = string.Concat(str, "off,");
				}
			}
			return str;
		}

		/// <summary>
		/// Only non-null columns are written; booleans become "True" or "False" through
		/// Conversions.ToString, which SetVolCommaDelimitedStatus turns back into booleans with
		/// Conversions.ToBoolean.
		/// </summary>
		private string GetVolCommaDelimitedStatus(FilerDataSet.FlexVolRow drFlexVol)
		{
			string raidType = "";
			if (!drFlexVol.IsSecurityStyleNull())
			{
				raidType = raidType + "securitystyle=" + drFlexVol.SecurityStyle + ",";
			}
			if (!drFlexVol.IsAutoSizeNull())
			{
				raidType = raidType + "autosize=" + Conversions.ToString(drFlexVol.AutoSize) + ",";
			}
			if (!drFlexVol.IsSISNull())
			{
				raidType = raidType + "sis=" + Conversions.ToString(drFlexVol.SIS) + ",";
			}
			if (!drFlexVol.IsSIS_ScheduleNull())
			{
				raidType = raidType + "sis_schedule=" + drFlexVol.SIS_Schedule + ",";
			}
			return raidType;
		}

		/// <summary>
		/// Writes commitment, trigger and deleteorder when set. Import also reads defer_delete,
		/// prefix, target_free_space and state, which this method does not produce.
		/// </summary>
		private string GetVolCommaDelimitedSnapshotAutoDeleteSettings(FilerDataSet.FlexVolRow drFlexVol)
		{
			string commitment = "";
			if (!drFlexVol.IsCommitmentNull())
			{
				commitment = commitment + "commitment=" + drFlexVol.Commitment + ",";
			}
			if (!drFlexVol.IsTriggerNull())
			{
				commitment = commitment + "trigger=" + drFlexVol.Trigger + ",";
			}
			if (!drFlexVol.IsDeleteOrderNull())
			{
				commitment = commitment + "deleteorder=" + drFlexVol.DeleteOrder + ",";
			}
			return commitment;
		}

		/// <summary>
		/// Writes up to four autosize values as they are stored, with no unit conversion;
		/// SetVolCommaDelimitedVolAutoSizeSettings copies them back as plain strings.
		/// </summary>
		private string GetVolCommaDelimitedVolAutoSizeSettings(FilerDataSet.FlexVolRow drFlexVol)
		{
			string volumeAutoGrowMax = "";
			if (!drFlexVol.IsVolumeAutoGrowMaxNull())
			{
				volumeAutoGrowMax = volumeAutoGrowMax + "volumeautogrowmax=" + drFlexVol.VolumeAutoGrowMax + ",";
			}
			if (!drFlexVol.IsVolumeAutoGrowMaxUnitNull())
			{
				volumeAutoGrowMax = volumeAutoGrowMax + "volumeautogrowmaxunit =" + drFlexVol.VolumeAutoGrowMaxUnit + ",";
			}
			if (!drFlexVol.IsVolumeAutoGrowIncrementNull())
			{
				volumeAutoGrowMax = volumeAutoGrowMax + "volumeautogrowincrement=" + drFlexVol.VolumeAutoGrowIncrement + ",";
			}
			if (!drFlexVol.IsVolumeAutoGrowIncrementUnitNull())
			{
				volumeAutoGrowMax = volumeAutoGrowMax + "volumeautogrowincrementunit=" + drFlexVol.VolumeAutoGrowIncrementUnit + ",";
			}
			return volumeAutoGrowMax;
		}

		/// <summary>
		/// Converts Size from the given Unit into MB through WAFL.ConvertSize and rounds to a long;
		/// the cast is checked, so a result beyond the long range throws OverflowException.
		/// </summary>
		private long GetSizeInBytes(long Size, string Unit)
		{
			long round = checked((long)Math.Round(WAFL.ConvertSize(Size, Unit, "MB")));
			return round;
		}

		/// <summary>
		/// Appends every system of pmSource to filerds. Per system it resolves platform and OS
		/// version and rejects unsupported ones. It then builds each controller with ports, disk
		/// allocations, options, licenses, cards, igroups, aggregates, volumes, qtrees, LUNs with
		/// igroup mappings and RAID groups. Shelves, stacks and per-system disk allocations follow
		/// once all controllers exist. Returns false at the first blocking problem, keeping rows
		/// already added; a null pmSource returns true without doing anything. The
		/// isImportedFromASUP argument is replaced per system by that system's IsImported flag.
		/// </summary>
		public bool ClonePortableModel(PortableModel pmSource, ref FilerDataSet filerds, bool isImportedFromASUP = false)
		{
			string modelName = null;
			if ((pmSource != null))
			{
				string str = "";
				// Position of the controller inside the current system: 0 marks the primary
				// controller, and any later value marks a partner. It is reset for every system.
				int num1 = 1;
				PortableModel.DiskDriveRow diskDriveRow;
				FilerDataSet.DiskAllocationRow diskAllocationRow;
				long num2;
				string str1;
				string str2;
				string str3;
				long num3;
				long num4;
				DBHelper dBHelper = new DBHelper(filerds);
				IEnumerator<PortableModel.StorageSystemRow> enumerator = default(IEnumerator<PortableModel.StorageSystemRow>);
				try
				{
					enumerator = ((TypedTableBase<PortableModel.StorageSystemRow>)pmSource.StorageSystem).GetEnumerator();
					while (enumerator.MoveNext())
					{
						PortableModel.StorageSystemRow current = enumerator.Current;
						string str4 = "";
						string str5 = "";
						checked
						{
							// A system without controllers stops the whole import with false,
							// including any systems not yet reached.
							if (current.GetControllerRows().Length == 0)
							{
								return false;
							}
							// Decides whether every filer, aggregate, volume, qtree, LUN, igroup,
							// RAID group and stacked shelf created for this system is flagged as
							// existing.
							if (current.IsImported)
							{
								isImportedFromASUP = true;
							}
							else
							{
								isImportedFromASUP = false;
							}
							GaldaLor.Synergy.Data.DM.PlatformModelRow platformModelRow = null;
							// Platform order: the linked DM PlatformModel row, else the imported
							// model name resolved with the controller count (more than one counts
							// as true) and the IO expansion flag, else the import stops.
							if (current.PlatformModel != null)
							{
								platformModelRow = current.PlatformModel;
								modelName = platformModelRow.Name;
							}
							else if (!current.IsImportedModelNull())
							{
								platformModelRow = ASPEN_Util.GetDMPlatformRowFromSDSModelName(current.ImportedModel, Conversions.ToBoolean(Interaction.IIf(current.GetControllerRows().Length > 1, true, false)), current.HasIOExpansionModule);
								if (platformModelRow != null)
								{
									modelName = platformModelRow.Name;
								}
							}
							else
							{
								this.AbortImporting("Filer model name");
								return false;
							}
							// A positive DM_OSId is resolved through BoundPlatformOS and must
							// exist there, since the first match is read directly. Otherwise the
							// imported version string is used, and DefaultONTAPVersion only when
							// both are missing.
							if (current.DM_OSId > 0)
							{
								DataRow[] dataRows = SynergyDataManager.getInstance.getDM().BoundPlatformOS.Select(string.Concat("OSID = ", Conversions.ToString(current.DM_OSId)));
								str = dataRows[0]["Version"].ToString();
							}
							else if (!current.IsImportedOperatingSystemVersionNull())
							{
								str = current.ImportedOperatingSystemVersion;
							}
							else
							{
								str = DefaultONTAPVersion;
							}
							// A version string starting with "10." is refused before the
							// minimum-version check.
							if (str.StartsWith("10."))
							{
								Interaction.MsgBox("Systems can not be imported. SDS does not support GX systems at this time!", MsgBoxStyle.OkOnly, "Importing Aborted");
								return false;
							}
							// Versions that isValidONTAPVersion rejects against "7.0" stop the
							// import.
							if (!ASPEN_Util.isValidONTAPVersion(str, "7.0", true))
							{
								Interaction.MsgBox("Systems can not be imported. SDS only support ONTAP 7.0 and later versions at this time. System is too old to be supported in SDS!", MsgBoxStyle.OkOnly, "Importing Aborted");
								return false;
							}
							// When the DM returns a release row for this model, its Version
							// replaces the resolved string; with no match the string is kept as it
							// is.
							GaldaLor.Synergy.Data.DM.OperatingSystemReleaseRow operatingSystemReleaseRow = SynergyDataManager.getInstance.TryFindTheMostMatchedONTAPVersionInDM(modelName, str);
							if (operatingSystemReleaseRow != null)
							{
								str = operatingSystemReleaseRow.Version;
							}
							// num1 is reset so the first controller of each system becomes its
							// primary.
							FilerDataSet.StorageSystemRow storageSystemRow = filerds.StorageSystem.NewStorageSystemRow();
							num1 = 0;
							storageSystemRow.ClusterName = "";
							storageSystemRow.ONTAPVersion = str;
							storageSystemRow.Model = modelName;
							// The final model name must map to a DM platform, because ports,
							// shelves and cabinet placement all read platform data later.
							if (SynergyDataManager.getInstance.getGaldaLorPlatform(storageSystemRow.Model) == null)
							{
								Interaction.MsgBox("System can not be imported since Storage Design Studio does not support " + modelName + " at this time!", MsgBoxStyle.OkOnly, "Importing Aborted");
								return false;
							}
							// More than one portable controller makes the system clustered; the
							// flag is copied to every filer and later decides whether partner
							// allocations and partner collision checks happen.
							if (current.GetControllerRows().Length > 1)
							{
								storageSystemRow.Clustered = true;
							}
							else
							{
								storageSystemRow.Clustered = false;
							}
							// Each portable controller becomes a filer on this system; num1 tells
							// the first controller from later ones.
							foreach (PortableModel.ControllerRow controllerRow in current.GetControllerRows())
							{
								FilerDataSet.FilerRow filerRow = filerds.Filer.NewFilerRow();
								
								filerRow.ClusterID = storageSystemRow.ClusterID;
								// Null or empty names get "filer_" plus characters 1 to 3 of a new
								// GUID string, e.g. a GUID text starting "3f2a9c" yields
								// "filer_f2a".
								if (controllerRow.Name == null | Operators.CompareString(controllerRow.Name, "", false) == 0)
								{
									filerRow.Hostname = string.Concat("filer_", Guid.NewGuid().ToString().Substring(1, 3));
								}
								else
								{
									// A hostname that GetFilerRowbyHostname already finds stops
									// the import, so no two filers share a name.
									if (dBHelper.GetFilerRowbyHostname(controllerRow.Name) != null)
									{
										Interaction.MsgBox("A same controller name already exists in project. Importing stopped!", MsgBoxStyle.OkOnly, "Controller Name Exists");
										return false;
									}
									filerRow.Hostname = controllerRow.Name;
								}
								filerRow.Model = storageSystemRow.Model;
								filerRow.ONTAPVersion = storageSystemRow.ONTAPVersion;
								if (!controllerRow.IsImportedSerialNumberNull())
								{
									filerRow.SerialNumber = controllerRow.ImportedSerialNumber;
								}
								// The flag is only ever set to true here; filers of systems not
								// flagged as imported keep the column's default.
								if (isImportedFromASUP)
								{
									filerRow.ExistingObject = true;
								}
								// Controllers start in slot 18, with cabinet 1 for the primary and
								// cabinet 2 for each partner; AutoAssignShelveLocation later steps
								// shelves past these positions.
								filerRow.CabinetSlot = 18;
								filerRow.Clustered = storageSystemRow.Clustered;
								filerRow.SoftwareDiskOwnership = false;
								// The first controller becomes primary: ClusterName,
								// PrimaryFilerID and PartnerFilerID -1 are set, and only then is
								// the system row added, so shelves and later controllers read
								// these values.
								if (num1 == 0)
								{
									filerRow.Cabinet = Conversions.ToString(1);
									storageSystemRow.ClusterName = filerRow.Hostname;
									storageSystemRow.PrimaryFilerID = filerRow.FilerID;
									storageSystemRow.PartnerFilerID = -1;
									filerds.StorageSystem.AddStorageSystemRow(storageSystemRow);
									// The primary's ImportedSystemID becomes the key under which
									// each shelf's ImportedChannel dictionary names the primary's
									// port.
									if (!controllerRow.IsImportedSystemIDNull())
									{
										str4 = controllerRow.ImportedSystemID;
									}
								}
								else
								{
									// Each later controller appends its hostname to ClusterName
									// and becomes the partner, e.g. "a" then "b" gives "a/b";
									// inside BeginEdit and EndEdit the two columns are changed
									// together.
									filerRow.Cabinet = Conversions.ToString(2);
									storageSystemRow.BeginEdit();
									storageSystemRow.ClusterName = string.Concat(storageSystemRow.ClusterName, "/", filerRow.Hostname);
									storageSystemRow.PartnerFilerID = filerRow.FilerID;
									storageSystemRow.EndEdit();
									// The partner's ImportedSystemID is the key for the partner's
									// port in each shelf channel dictionary.
									if (!controllerRow.IsImportedSystemIDNull())
									{
										str5 = controllerRow.ImportedSystemID;
									}
								}
								// The filer is linked to the system row before it is added, so its
								// ClusterID relation is in place when it enters the table.
								filerRow.StorageSystemRow = storageSystemRow;
								filerds.Filer.AddFilerRow(filerRow);

								// Order matters: makeEthernetPort reads GetDefaultIPSpaceID, so
								// the IP space must exist first, and volumes take GetVfiler0ID, so
								// vfiler0 must exist before aggregates are imported.
								dBHelper.MakeDefaultIPSpace(filerRow);
								makeEthernetPort(filerds, filerRow);
								makeFCPort(filerds, filerRow, controllerRow);
								dBHelper.MakeVfiler0(filerRow);
								// Commits the system row edits made so far, so its ClusterName and
								// filer ids are no longer marked modified.
								filerds.StorageSystem.AcceptChanges();
								// Drives come from the controller when it owns any; otherwise the
								// whole system's drives are scanned with flag false, which creates
								// allocation and LUN rows but adds nothing to DisksAssigned or
								// DrivesCount.
								PortableModel.DiskDriveRow[] array = controllerRow.GetDiskDriveRows();
								bool flag = true;
								if (Enumerable.Count<PortableModel.DiskDriveRow>(array) == 0)
								{
									array = current.GetDiskDriveRows();
									flag = false;
								}
								PortableModel.DiskDriveRow[] array2 = array;
								int num12 = 0;
								while (num12 < array2.Length)
								{
									diskDriveRow = array2[num12];
									// Recognized types, whose name contains ATA, FC, SAS or SSD,
									// get an allocation row on this filer, and each drive the
									// controller owns adds one to DisksAssigned.
									object objectValue = RuntimeHelpers.GetObjectValue(this.getDiskModelName(diskDriveRow));
									if (Conversions.ToBoolean(this.isValidSDSDiskType(Conversions.ToString(objectValue))))
									{
										diskAllocationRow = dBHelper.AddDiskAllocationRow(Conversions.ToString(objectValue), filerRow.FilerID);
										if (flag)
										{
											FilerDataSet.DiskAllocationRow diskAllocationRow2 = diskAllocationRow;
											diskAllocationRow2.DisksAssigned = diskAllocationRow2.DisksAssigned + 1;
										}
									}
									else if (!diskDriveRow.IsImportedVendorNull() && Operators.CompareString(diskDriveRow.ImportedVendor, "GaldaLor", false) != 0)
									{
										// Unrecognized drives of another vendor are treated as
										// VSeriesLUN disks named Vendor_<GiB>GiB_Block. KiB / 1024
										// gives MB, getVSeriesLUNSizeMB adjusts it, and dividing
										// by 1024 and rounding gives GiB; e.g. an adjusted 102400
										// MB from vendor "VEND" gives "VEND_100GiB_Block". Drives
										// of the vendor compared on the line above, or with no
										// vendor, are skipped.
										string importedVendor = diskDriveRow.ImportedVendor;
										num2 = Convert.ToInt64(decimal.Divide(diskDriveRow.ImportedRightSizedCapacity_KiB, 1024m));
										str3 = "Block";
										num4 = WAFL.getVSeriesLUNSizeMB(num2, str3);
										num3 = (long)Math.Round((double)num4 / 1024);
										string[] importedVendor2 = new string[] { importedVendor, "_", Conversions.ToString(num3), "GiB_", str3 };
										str2 = string.Concat(importedVendor2);
										// The first drive with a given name creates the VSeriesLUN
										// row with a count of 1; later owned drives of the same
										// name add one to DrivesCount.
										if (filerds.VSeriesLUN.Select(string.Concat("VSeriesLUNName='", str2, "'")).Length <= 0)
										{
											filerds.VSeriesLUN.AddVSeriesLUNRow(str2, importedVendor, num4, str3, num2, 1, storageSystemRow);
										}
										else if (flag)
										{
											DataRow[] dataRows1 = filerds.VSeriesLUN.Select(string.Concat("VSeriesLUNName='", str2, "'"));
											DataRow dataRow1 = dataRows1[0];
											str1 = "DrivesCount";
											dataRow1[str1] = Operators.AddObject(dataRows1[0][str1], 1);
										}
									}
									num12++;
								}
								// Options and licenses are applied per controller, but both Save
								// methods clear their entire table first.
								if (!controllerRow.IsCommaDelimitedOptionsNull())
								{
									this.SaveControllerOptions((int)filerRow.FilerID, filerds, controllerRow.CommaDelimitedOptions);
								}
								if (!controllerRow.IsCommaDelimitedLicensesNull())
								{
									this.SaveControllerLicenses((int)filerRow.FilerID, filerds, controllerRow.CommaDelimitedLicenses);
								}
								// Cards are imported after the onboard ports exist, so
								// SetPCICardInfo adds or updates slot ports alongside them.
								PortableModel.CardRow[] cardRows = controllerRow.GetCardRows();
								for (int num13 = 0; num13 < cardRows.Length; num13++)
								{
									PortableModel.CardRow cardRow = cardRows[num13];
									this.SetPCICardInfo(cardRow, ref filerds, filerRow);
								}
								// igroups are created before aggregates because LUN mapping below
								// looks them up by filer and name.
								PortableModel.IGroupRow[] iGroupRows = controllerRow.GetIGroupRows();
								for (int num14 = 0; num14 < iGroupRows.Length; num14++)
								{
									PortableModel.IGroupRow iGroupRow = iGroupRows[num14];
									// igroups whose names start with "viaRPC." are not imported,
									// so mappings to them find no match below and are dropped.
									if (!iGroupRow.Name.StartsWith("viaRPC."))
									{
										FilerDataSet.iGroupRow iGroupRow1 = filerds.iGroup.NewiGroupRow();
										iGroupRow1.FilerID = filerRow.FilerID;
										iGroupRow1.Name = iGroupRow.Name;
										iGroupRow1.OSType = iGroupRow.OSType;
										iGroupRow1.Type = iGroupRow.Protocol;
										// Only the exact protocol string "iSCSI" is lower-cased;
										// every other protocol text is copied as it is.
										if (Operators.CompareString(iGroupRow1.Type, "iSCSI", false) == 0)
										{
											iGroupRow1.Type = "iscsi";
										}
										if (isImportedFromASUP)
										{
											iGroupRow1.Existing = true;
										}
										filerds.iGroup.AddiGroupRow(iGroupRow1);
									}
								}

								PortableModel.AggregateRow[] aggregateRows = controllerRow.GetAggregateRows();
								for (int num15 = 0; num15 < aggregateRows.Length; num15 = checked(num15 + 1))
								{
									PortableModel.AggregateRow aggregateRow = aggregateRows[num15];
									FilerDataSet.AggregateRow aggregateRow1 = filerds.Aggregate.NewAggregateRow();
									// disktype keeps the type of the first drive counted in this
									// aggregate and num37 counts every drive placed in plex-0
									// groups; they fill DiskType and Disks when one type is used
									// throughout.
									string disktype = string.Empty;
									int num37 = 0;
									aggregateRow1.FilerID = filerRow.FilerID;
									// An aggregate with no name stops the import.
									if (aggregateRow.IsNameNull())
									{
										this.AbortImporting("Aggregate name");
										return false;
									}
									aggregateRow1.Name = aggregateRow.Name;
									if (!aggregateRow.IsCommaDelimitedOptionsNull())
									{
										this.SetAggrCommaDelimitedOptions(ref aggregateRow1, aggregateRow.CommaDelimitedOptions);
									}
									if (!aggregateRow.IsCommaDelimitedStatusNull())
									{
										this.SetAggrCommaDelimitedStatus(ref aggregateRow1, aggregateRow.CommaDelimitedStatus);
									}
									// Normalizes the imported RAID type to upper case, turning
									// "raid_dp" into "RAID-DP" and removing underscores from other
									// values.
									if (!aggregateRow1.IsRAIDTypeNull())
									{
										aggregateRow1.RAIDType = Conversions.ToString(this.convertRaidType(aggregateRow1.RAIDType));
									}
									if (!aggregateRow.IsSnapReserveNull())
									{
										aggregateRow1.SnapReserve = (short)aggregateRow.SnapReserve;
									}
									if (isImportedFromASUP)
									{
										aggregateRow1.ExistingObject = true;
									}
									// Maps "32-bit" to 1 and any other text to 2, mirroring the
									// export.
									aggregateRow1.AggrType = Conversions.ToShort(Interaction.IIf(Operators.CompareString(aggregateRow.AggregateType, "32-bit", false) == 0, 1, 2));
									filerds.Aggregate.AddAggregateRow(aggregateRow1);
									PortableModel.VolumeRow[] volumeRows = aggregateRow.GetVolumeRows();
									for (int num21 = 0; num21 < volumeRows.Length; num21 = checked(num21 + 1))
									{
										PortableModel.VolumeRow volumeRow = volumeRows[num21];
										FilerDataSet.FlexVolRow flexVolRow = filerds.FlexVol.NewFlexVolRow();
										flexVolRow.AggregateID = aggregateRow1.AggregateID;
										flexVolRow.FilerID = aggregateRow1.FilerID;
										// AutoSize starts false; a status string containing an
										// autosize key may set it afterwards.
										flexVolRow.AutoSize = false;
										// Every imported volume belongs to the filer's vfiler0,
										// which MakeVfiler0 created earlier.
										flexVolRow.vFilerID = checked((int)dBHelper.GetVfiler0ID(aggregateRow1.FilerID));
										// An empty volume name stops the import.
										if (Operators.CompareString(volumeRow.Name, "", false) == 0)
										{
											this.AbortImporting("Volume name");
											return false;
										}
										flexVolRow.Name = volumeRow.Name;
										if (!volumeRow.IsSecurityStyleNull())
										{
											flexVolRow.SecurityStyle = volumeRow.SecurityStyle;
										}
										if (!volumeRow.IsSnapReserve_PctNull())
										{
											// The portable percentage becomes a fraction, e.g. 20
											// becomes 0.2.
											flexVolRow.SnapReserve = volumeRow.SnapReserve_Pct / 100d;
										}
										// Size starts at 0 and is replaced by the scaled
										// provisioned size; local copies are used because C#
										// cannot pass properties by ref.
										flexVolRow.Size = (long)0;
										if (!volumeRow.IsProvisionedSize_BytesNull())
										{
											long volumeSize = flexVolRow.Size;
											string volumeUnit = flexVolRow.Unit;
											this.getContainerSize(volumeRow.ProvisionedSize_Bytes, ref volumeSize, ref volumeUnit);
											flexVolRow.Unit = volumeUnit;
											flexVolRow.Size = volumeSize;
										}
										// A volume with no usable size (null or -1) and no usable
										// snap reserve (null or -1) is marked offline: snap
										// reserve 0.2, unit MB and "_OFFLINE" added to the name,
										// e.g. "vol1" becomes "vol1_OFFLINE", with size 0.
										if (volumeRow.IsProvisionedSize_BytesNull() || volumeRow.ProvisionedSize_Bytes == (long)-1)
										{
											if (volumeRow.IsSnapReserve_PctNull() || volumeRow.SnapReserve_Pct == -1)
											{
												flexVolRow.SnapReserve = 0.2;
												flexVolRow.Unit = "MB";
												flexVolRow.Name = string.Concat(flexVolRow.Name, "_OFFLINE");
											}
										}
										// The snap schedule is parsed before the option strings;
										// none of the later setters touch the snapshot counts.
										if (!volumeRow.IsSnapSchedNull())
										{
											this.SetSnapSched(ref flexVolRow, volumeRow.SnapSched);
										}
										if (!volumeRow.IsCommaDelimitedOptionsNull())
										{
											this.SetVolCommaDelimitedOptions(ref flexVolRow, volumeRow.CommaDelimitedOptions);
										}
										if (!volumeRow.IsCommaDelimitedStatusNull())
										{
											this.SetVolCommaDelimitedStatus(ref flexVolRow, volumeRow.CommaDelimitedStatus);
										}
										if (!volumeRow.IsCommaDelimitedSnapshotAutoDeleteSettingsNull())
										{
											this.SetVolCommaDelimitedSnapshotAutoDeleteSettings(ref flexVolRow, volumeRow.CommaDelimitedSnapshotAutoDeleteSettings);
										}
										if (!volumeRow.IsCommaDelimitedVolAutoSizeSettingsNull())
										{
											this.SetVolCommaDelimitedVolAutoSizeSettings(ref flexVolRow, volumeRow.CommaDelimitedVolAutoSizeSettings);
										}
										if (isImportedFromASUP)
										{
											flexVolRow.ExistingObject = true;
										}
										// Added before qtrees and LUNs so they can copy FlexVolID.
										filerds.FlexVol.AddFlexVolRow(flexVolRow);
										PortableModel.QtreeRow[] qtreeRows = volumeRow.GetQtreeRows();
										for (int num22 = 0; num22 < qtreeRows.Length; num22 = checked(num22 + 1))
										{
											PortableModel.QtreeRow qtreeRow = qtreeRows[num22];
											FilerDataSet.QtreeRow qtreeRow1 = filerds.Qtree.NewQtreeRow();
											qtreeRow1.FilerID = flexVolRow.FilerID;
											// Qtree rows take the volume's filer and id; a qtree
											// with no name stops the import.
											qtreeRow1.VolumeID = flexVolRow.FlexVolID;
											if (qtreeRow.IsNameNull())
											{
												this.AbortImporting("Qtree name");
												return false;
											}
											qtreeRow1.Name = qtreeRow.Name;
											if (!qtreeRow.IsSecurityStyleNull())
											{
												qtreeRow1.SecurityStyle = qtreeRow.SecurityStyle;
											}
											if (isImportedFromASUP)
											{
												qtreeRow1.ExistingObject = true;
											}
											filerds.Qtree.AddQtreeRow(qtreeRow1);
											PortableModel.LunRow[] lunRows = qtreeRow.GetLunRows();
											for (int num23 = 0; num23 < lunRows.Length; num23 = checked(num23 + 1))
											{
												PortableModel.LunRow lunRow = lunRows[num23];
												FilerDataSet.LUNRow lUNRow = filerds.LUN.NewLUNRow();
												lUNRow.FilerID = flexVolRow.FilerID;
												lUNRow.VolumeID = flexVolRow.FlexVolID;
												lUNRow.QtreeID = qtreeRow1.QtreeID;
												// The LUN name is taken from the last segment of its
												// full path when the path has the /vol/ form.
												lUNRow.Name = this.convertLUNName(lunRow.FullPath);
												// Every imported LUN uses the "iGroup" preset.
												lUNRow.PresetValue = "iGroup";
												if (!lunRow.IsMultiProtocolTypeNull())
												{
													lUNRow.Type = lunRow.MultiProtocolType;
												}
												if (!lunRow.IsSpaceReservationIsEnabledNull())
												{
													lUNRow.Reserved = lunRow.SpaceReservationIsEnabled;
												}
												// The byte size is scaled to KB, MB or GB, and the
												// count is narrowed to int in a checked context.
												if (!lunRow.IsSize_BytesNull())
												{
													num2 = lUNRow.Size;
													string lunUnit = lUNRow.Unit;
													this.getContainerSize(lunRow.Size_Bytes, ref num2, ref lunUnit);
													lUNRow.Unit = lunUnit;
													lUNRow.Size = checked((int)num2);
												}
												if (isImportedFromASUP)
												{
													lUNRow.ExistingObject = true;
												}
												// The LUN is added first so LUNID exists for the
												// mapping rows; when several mappings match, the
												// LUN's own iGroupID and MappedTo hold the last one.
												filerds.LUN.AddLUNRow(lUNRow);
												lUNRow.BeginEdit();
												PortableModel.LunMappingRow[] lunMappingRows = lunRow.GetLunMappingRows();
												for (int num24 = 0; num24 < lunMappingRows.Length; num24 = checked(num24 + 1))
												{
													PortableModel.LunMappingRow lunMappingRow = lunMappingRows[num24];
													string name = lunMappingRow.IGroupRow.Name;
													// A mapping is only recreated when an igroup of the
													// same name exists on this filer; the same filter
													// runs again to read its iGroupId from the first
													// match.
													if (filerds.iGroup.Select(string.Concat(new string[] { "FilerId = ", Conversions.ToString(filerRow.FilerID), " And Name = '", name, "'" })).Length > 0)
													{
														FilerDataSet.IGroupMappedLUNRow iGroupMappedLUNRow = filerds.IGroupMappedLUN.NewIGroupMappedLUNRow();
														iGroupMappedLUNRow.LUNID = lUNRow.LUNID;
														FilerDataSet.IGroupMappedLUNRow num25 = iGroupMappedLUNRow;
														FilerDataSet filerDataSet = filerds;
														int filerID = filerRow.FilerID;
														int integer = Conversions.ToInteger(filerDataSet.iGroup.Select(string.Concat(new string[] { "FilerId = ", Conversions.ToString(filerID), " And Name = '", name, "'" }))[0]["iGroupId"]);
														num25.iGroupID = integer;
														iGroupMappedLUNRow.MappedTo = name;
														filerds.IGroupMappedLUN.AddIGroupMappedLUNRow(iGroupMappedLUNRow);
														lUNRow.iGroupID = iGroupMappedLUNRow.iGroupID;
														lUNRow.MappedTo = name;
													}
												}
												lUNRow.EndEdit();
												lUNRow.AcceptChanges();
											}
										}
										// Volume-level LUNs that belong to a qtree were imported
										// in the qtree loop above and are skipped, so each LUN is
										// created once.
										PortableModel.LunRow[] lunRows1 = volumeRow.GetLunRows();
										for (int num26 = 0; num26 < lunRows1.Length; num26 = checked(num26 + 1))
										{
											PortableModel.LunRow lunRow1 = lunRows1[num26];
											if (lunRow1.QtreeRow != null)
											{
												continue;
											}
											FilerDataSet.LUNRow lUNRow1 = filerds.LUN.NewLUNRow();
											lUNRow1.FilerID = flexVolRow.FilerID;
											lUNRow1.VolumeID = flexVolRow.FlexVolID;
											lUNRow1.Name = this.convertLUNName(lunRow1.FullPath);
											lUNRow1.PresetValue = "iGroup";
											if (!lunRow1.IsMultiProtocolTypeNull())
											{
												lUNRow1.Type = lunRow1.MultiProtocolType;
											}
											if (!lunRow1.IsSpaceReservationIsEnabledNull())
											{
												lUNRow1.Reserved = lunRow1.SpaceReservationIsEnabled;
											}
											if (!lunRow1.IsSize_BytesNull())
											{
												num2 = lUNRow1.Size;
												string lunUnit1 = lUNRow1.Unit;
												this.getContainerSize(lunRow1.Size_Bytes, ref num2, ref lunUnit1);
												lUNRow1.Unit = lunUnit1;
												lUNRow1.Size = checked((int)num2);
											}
											if (isImportedFromASUP)
											{
												lUNRow1.ExistingObject = true;
											}
											filerds.LUN.AddLUNRow(lUNRow1);
											lUNRow1.BeginEdit();
											PortableModel.LunMappingRow[] lunMappingRows1 = lunRow1.GetLunMappingRows();
											for (int num27 = 0; num27 < lunMappingRows1.Length; num27 = checked(num27 + 1))
											{
												PortableModel.LunMappingRow lunMappingRow1 = lunMappingRows1[num27];
												string str8 = lunMappingRow1.IGroupRow.Name;
												if (filerds.iGroup.Select(string.Concat(new string[] { "FilerId = ", Conversions.ToString(filerRow.FilerID), " And Name = '", str8, "'" })).Length > 0)
												{
													FilerDataSet.IGroupMappedLUNRow iGroupMappedLUNRow1 = filerds.IGroupMappedLUN.NewIGroupMappedLUNRow();
													iGroupMappedLUNRow1.LUNID = lUNRow1.LUNID;
													FilerDataSet.IGroupMappedLUNRow num28 = iGroupMappedLUNRow1;
													FilerDataSet filerDataSet1 = filerds;
													int num29 = filerRow.FilerID;
													int num30 = Conversions.ToInteger(filerDataSet1.iGroup.Select(string.Concat(new string[] { "FilerId = ", Conversions.ToString(num29), " And Name = '", str8, "'" }))[0]["iGroupId"]);
													num28.iGroupID = num30;
													iGroupMappedLUNRow1.MappedTo = str8;
													filerds.IGroupMappedLUN.AddIGroupMappedLUNRow(iGroupMappedLUNRow1);
													lUNRow1.iGroupID = iGroupMappedLUNRow1.iGroupID;
													lUNRow1.MappedTo = str8;
												}
											}
											lUNRow1.EndEdit();
											lUNRow1.AcceptChanges();
										}
									}
									// RAID group numbers already imported for this aggregate; a
									// repeated number in plex 0 is skipped.
									ArrayList arrayLists = new ArrayList();
									PortableModel.RaidGroupRow[] raidGroupRows = aggregateRow.GetRaidGroupRows();
									for (int num31 = 0; num31 < raidGroupRows.Length; num31 = checked(num31 + 1))
									{
										PortableModel.RaidGroupRow raidGroupRow = raidGroupRows[num31];
										// A plex-1 group only marks the aggregate sync-mirrored;
										// its drives are not imported, and Disks is doubled below
										// instead.
										if (raidGroupRow.PlexNumber == 1)
										{
											if (aggregateRow1.IsSyncMirroredNull() || !aggregateRow1.SyncMirrored)
											{
												aggregateRow1.SyncMirrored = true;
											}
										}
										else
										{
											if (arrayLists.Contains(raidGroupRow.RaidGroupNumber))
											{
												continue;
											}
											arrayLists.Add(raidGroupRow.RaidGroupNumber);
											FilerDataSet.RaidGroupRow raidGroupRow1 = filerds.RaidGroup.NewRaidGroupRow();
											raidGroupRow1.AggregateID = aggregateRow1.AggregateID;
											if (isImportedFromASUP)
											{
												raidGroupRow1.ExistingObject = true;
											}
											// RGSize is the drive count of the portable group,
											// e.g. 16 drives give RGSize 16.
											raidGroupRow1.RGSize = (int)raidGroupRow.GetDiskDriveRows().Length;
											filerds.RaidGroup.AddRaidGroupRow(raidGroupRow1);
											PortableModel.DiskDriveRow[] diskDriveRows1 = raidGroupRow.GetDiskDriveRows();
											for (int num32 = 0; num32 < diskDriveRows1.Length; num32 = checked(num32 + 1))
											{
												PortableModel.DiskDriveRow diskDriveRow1 = diskDriveRows1[num32];
												// Drives with no resolvable model name are left out
												// of the group.
												str = Conversions.ToString(this.getDiskModelName(diskDriveRow1));
												if (str.Length == 0)
												{
													continue;
												}
												// Unrecognized types of another vendor are renamed
												// to the same Vendor_<GiB>GiB_Block form used for
												// disk allocations, so RAID disks and VSeriesLUN
												// rows share one name; unrecognized drives of the
												// compared vendor, or with no vendor, are skipped.
												if (Conversions.ToBoolean(Operators.NotObject(this.isValidSDSDiskType(str))))
												{
													if (diskDriveRow1.IsImportedVendorNull() || Operators.CompareString(diskDriveRow1.ImportedVendor, "GaldaLor", false) == 0)
													{
														continue;
													}
													string importedVendor1 = diskDriveRow1.ImportedVendor;
													num2 = Convert.ToInt64(decimal.Divide(diskDriveRow1.ImportedRightSizedCapacity_KiB, 1024m));
													str1 = "Block";
													num4 = WAFL.getVSeriesLUNSizeMB(num2, str1);
													num3 = (long)Math.Round((double)num4 / 1024);
													string[] importedVendor2 = new string[] { importedVendor1, "_", Conversions.ToString(num3), "GiB_", str1 };
													str = string.Concat(importedVendor2);
												}
												// A drive whose type differs (ignoring case) from
												// the aggregate's first type turns AdvRGLayout on,
												// and then DiskType and Disks are not set below.
												if (!aggregateRow1.AdvRGLayout && disktype.Length > 0 && Operators.CompareString(disktype.ToUpper(), str.ToUpper(), false) != 0)
												{
													aggregateRow1.AdvRGLayout = true;
												}
												FilerDataSet.RaidGroupDisksDataTable raidGroupDisks = filerds.RaidGroupDisks;
												object[] length2 = new object[] { "RAIDGroupID=", Conversions.ToString(raidGroupRow1.RAIDGroupID), " and disksize='", str, "'" };
												// Drives are counted per RAID group and type: a new
												// type starts a row with Disks 1 and a known type
												// adds one, e.g. 14 drives of one type in a group
												// give one row with Disks 14.
												FilerDataSet.RaidGroupDisksRow[] raidGroupDisksRows = (FilerDataSet.RaidGroupDisksRow[])raidGroupDisks.Select(string.Concat(length2));
												if ((int)raidGroupDisksRows.Length != 1)
												{
													FilerDataSet.RaidGroupDisksRow raidGroupDisksRow = filerds.RaidGroupDisks.NewRaidGroupDisksRow();
													raidGroupDisksRow.RAIDGroupID = raidGroupRow1.RAIDGroupID;
													raidGroupDisksRow.Disks = 1;
													raidGroupDisksRow.DiskSize = str;

													filerds.RaidGroupDisks.AddRaidGroupDisksRow(raidGroupDisksRow);
												}
												else
												{
													FilerDataSet.RaidGroupDisksRow[] raidGroupDisksRowArray = raidGroupDisksRows;
													FilerDataSet.RaidGroupDisksRow[] raidGroupDisksRowArray1 = raidGroupDisksRowArray;
													int num33 = 0;
													raidGroupDisksRowArray1[num33].Disks = (short)(raidGroupDisksRowArray[num33].Disks + 1);
												}
												// Counts every drive that reaches this point; only
												// the first one sets disktype.
												num37 = num37 + 1;
												if (num37 != 1)
												{
													continue;
												}
												disktype = str;
											}
										}
									}
									// With a single type, DiskType is that type and Disks the
									// plex-0 drive count, doubled when sync-mirrored, e.g. 28
									// drives give 56.
									if (!aggregateRow1.AdvRGLayout)
									{
										aggregateRow1.DiskType = disktype;
										if (aggregateRow1.SyncMirrored)
										{
											aggregateRow1.Disks = num37 * 2;
										}
										else
										{
											aggregateRow1.Disks = num37;
										}
									}
								}
								// Moves past the primary, so every later controller takes the
								// partner branch.
								num1 = num1 + 1;
							}
							// arrayLists1 holds channel port values that already have a stack,
							// arrayLists2 holds "port=StackID" entries to find that stack again,
							// and hashtables maps portable StackRow objects to created stack ids.
							PortableModel.ShelfRow[] shelfRows = current.GetShelfRows();
							ArrayList arrayLists1 = new ArrayList();
							ArrayList arrayLists2 = new ArrayList();
							Hashtable hashtables = new Hashtable();
							PortableModel.ShelfRow[] shelfRowArray = shelfRows;
							int num34 = 0;
							checked
							{
								IEnumerator enumerator1;
								while (num34 < shelfRowArray.Length)
								{
									PortableModel.ShelfRow shelfRow = shelfRowArray[num34];
									string empty = string.Empty;
									int number = 1;
									// Shelves without drives are skipped; the first drive decides
									// the type of the whole shelf.
									if ((int)shelfRow.GetDiskDriveRows().Length != 0)
									{
										diskDriveRow = shelfRow.GetDiskDriveRows()[0];
										empty = Conversions.ToString(this.getDiskModelName(diskDriveRow));
										// An unsupported type shows a message and the shelf is
										// skipped.
										if (Conversions.ToBoolean(Operators.NotObject(this.isValidSDSDiskType(empty))))
										{
											Interaction.MsgBox(string.Concat(empty, " is not supported in Storage Design Studio. Shelf is skipped"), MsgBoxStyle.OkOnly, null);
										}
										else
										{
											// The shelf number comes from the first drive's
											// ImportedShelfNumber, replaced by the shelf's own
											// Number when that is positive, with 1 as the default.
											if (!shelfRow.GetDiskDriveRows()[0].IsImportedShelfNumberNull())
											{
												number = shelfRow.GetDiskDriveRows()[0].ImportedShelfNumber;
											}
											if (shelfRow.Number > 0)
											{
												number = shelfRow.Number;
											}
											if (empty.Length != 0)
											{
												// ImportedChannel is parsed into a dictionary that
												// is looked up below by the controllers'
												// ImportedSystemID values; each value is a port
												// name, optionally "in|out".
												CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(shelfRow.ImportedChannel);
												bool isEmbedded = shelfRow.IsEmbedded;
												// A listed model identifier or an EMBEDDED entry
												// whose lower-cased value is "true" turns isEmbedded
												// on, in addition to the shelf's own IsEmbedded
												// flag.
												if (!shelfRow.IsImportedModelIdentifierNull() && Operators.CompareString(shelfRow.ImportedModelIdentifier, "DS20-ESAS", false) == 0 | Operators.CompareString(shelfRow.ImportedModelIdentifier, "DS12-ESAS", false) == 0)
												{
													isEmbedded = true;
												}
												if (((Dictionary<string, string>)commaDelimitedDictionaries).ContainsKey("EMBEDDED") && Operators.CompareString(commaDelimitedDictionaries["EMBEDDED"].ToLower(), "true", false) == 0)
												{
													isEmbedded = true;
												}
												// An embedded shelf creates no DiskShelf row; its
												// type and drive count go onto the system row
												// instead, e.g. 12 drives set FAS2000DiskCount to
												// "12".
												if (isEmbedded)
												{
													storageSystemRow.BeginEdit();
													storageSystemRow.FAS2000OnboardDiskType = empty;
													storageSystemRow.FAS2000DiskCount = Conversions.ToString(shelfRow.GetDiskDriveRows().Length);
													storageSystemRow.EndEdit();
												}
												else
												{
													// The ShelfModel link must exist, since ShelfName is
													// read from it directly.
													FilerDataSet.DiskShelfRow diskShelfRow = filerds.DiskShelf.NewDiskShelfRow();
													diskShelfRow.DiskType = empty;
													diskShelfRow.ShelfModel = shelfRow.ShelfModel.ShelfName;
													// This one generic model name is split into three
													// variants by disk type: names containing SAS, then
													// SSD, otherwise the SATA variant.
													if (Operators.CompareString(diskShelfRow.ShelfModel, "DS4243", false) == 0)
													{
														if (diskShelfRow.DiskType.Contains("SAS"))
														{
															diskShelfRow.ShelfModel = "DS4243 SAS";
														}
														else if (diskShelfRow.DiskType.Contains("SSD"))
														{
															diskShelfRow.ShelfModel = "DS4243 SSD";
														}
														else
														{
															diskShelfRow.ShelfModel = "DS4243 SATA";
														}
													}
													// str10 is the stack type; the first matching
													// substring in this chain wins, and an unmatched
													// model leaves the module type unset and the stack
													// type empty.
													string str10 = "";
													if (diskShelfRow.ShelfModel.Contains("DS4243"))
													{
														diskShelfRow.ShelfModuleType = "IOM3";
														str10 = "DS4243";
													}
													else if (diskShelfRow.ShelfModel.Contains("FC"))
													{
														diskShelfRow.ShelfModuleType = "ESH4";
														str10 = "DS14 FC";
													}
													else if (diskShelfRow.ShelfModel.Contains("AT"))
													{
														diskShelfRow.ShelfModuleType = "AT-FCX";
														str10 = "DS14 ATA";
													}
													else if (diskShelfRow.ShelfModel.Contains("DiskShelf14-HA"))
													{
														diskShelfRow.ShelfModuleType = "ESH4";
														str10 = "DS14 FC";
													}
													else if (diskShelfRow.ShelfModel.Contains("DS2246"))
													{
														diskShelfRow.ShelfModuleType = "IOM6";
														str10 = "DS2246";
													}
													else if (diskShelfRow.ShelfModel.Contains("DS4486"))
													{
														diskShelfRow.ShelfModuleType = "IOM6";
														str10 = "DS4486";
													}
													else if (diskShelfRow.ShelfModel.Contains("DS4246"))
													{
														diskShelfRow.ShelfModuleType = "IOM6";
														str10 = "DS4246";
													}
													// StackID -1 means no stack yet, and cabinet 1 slot
													// 0 is a placeholder until AutoAssignShelveLocation
													// runs.
													diskShelfRow.ClusterID = storageSystemRow.ClusterID;
													diskShelfRow.CabinetSlot = 0;
													diskShelfRow.Cabinet = 1;
													diskShelfRow.Disks = (ushort)shelfRow.GetDiskDriveRows().Length;
													diskShelfRow.StackID = -1;
													// A negative shelf number leaves ShelfID unset; the
													// cast is checked, so a number above 65535 throws
													// OverflowException.
													if (number >= 0)
													{
														diskShelfRow.ShelfID = (ushort)number;
													}
													// When the primary's system id appears in the
													// channel, its port value stands for a stack: the
													// first shelf on a new port creates a stack with the
													// next number in the cluster and records
													// "port=StackID", and later shelves on the same port
													// reuse that id.
													long num35 = (long)-1;
													if (commaDelimitedDictionaries.ContainsKey(str4) && Operators.CompareString(commaDelimitedDictionaries[str4], null, false) != 0)
													{
														if (!arrayLists1.Contains(commaDelimitedDictionaries[str4]))
														{
															FilerDataSet.ShelfStackRow shelfStackRow = filerds.ShelfStack.NewShelfStackRow();
															shelfStackRow.ClusterID = storageSystemRow.ClusterID;
															shelfStackRow.StackNumber = (short)dBHelper.getNextStackNumberInCluster(storageSystemRow.ClusterID);
															shelfStackRow.LocationAB = "A";
															shelfStackRow.StackType = str10;
															shelfStackRow.existing = true;
															num35 = (long)shelfStackRow.StackID;
															arrayLists2.Add(string.Concat(commaDelimitedDictionaries[str4], "=", shelfStackRow.StackID.ToString()));
															arrayLists1.Add(commaDelimitedDictionaries[str4]);
															filerds.ShelfStack.AddShelfStackRow(shelfStackRow);
														}
														else
														{
															// The "port=StackID" entries are searched by
															// substring and then parsed as a dictionary, so an
															// entry that only contains the port text inside
															// another name is passed over by the key check.
															enumerator1 = arrayLists2.GetEnumerator();
															while (enumerator1.MoveNext())
															{
																string objectValue1 = Conversions.ToString(enumerator1.Current);
																if (!objectValue1.Contains(commaDelimitedDictionaries[str4]))
																{
																	continue;
																}
																CommaDelimitedDictionary commaDelimitedDictionaries1 = new CommaDelimitedDictionary(objectValue1);
																if (!commaDelimitedDictionaries1.ContainsKey(commaDelimitedDictionaries[str4]) || Operators.CompareString(commaDelimitedDictionaries1[commaDelimitedDictionaries[str4]], null, false) == 0)
																{
																	continue;
																}
																num35 = Conversions.ToLong(commaDelimitedDictionaries1[commaDelimitedDictionaries[str4]]);
															}
														}
													}
													diskShelfRow.StackID = (int)num35;
													// Only shelves with an empty channel dictionary and
													// a linked portable StackRow use
													// SaveStackInfoFromPortableModel, which creates one
													// stack per distinct StackRow.
													if (commaDelimitedDictionaries.Count == 0 && shelfRow.StackRow != null)
													{
														diskShelfRow.StackID = this.SaveStackInfoFromPortableModel(storageSystemRow, str10, ref hashtables, shelfRow.StackRow, filerds, dBHelper);
													}
													// With a channel entry for the primary, the stack is
													// cabled to the primary's port and, when the
													// partner's system id is also present, to the
													// partner's port; only this path marks the shelf
													// Existing.
													if (commaDelimitedDictionaries.ContainsKey(str4))
													{
														FilerDataSet.ShelfStackRow shelfStackRow1 = filerds.ShelfStack.FindByStackID((int)num35);
														string item = commaDelimitedDictionaries[str4];
														string str11 = "";
														if (commaDelimitedDictionaries.ContainsKey(str5))
														{
															str11 = commaDelimitedDictionaries[str5];
														}
														this.MapStackWithPort(ref shelfStackRow1, item, str11, storageSystemRow.PrimaryFilerID, storageSystemRow.PartnerFilerID, filerds);
														if (isImportedFromASUP)
														{
															diskShelfRow.Existing = true;
														}
													}
													// The position is chosen before the row is added, so
													// the new shelf is not among the system shelves it
													// is compared with.
													this.AutoAssignShelveLocation(ref diskShelfRow, storageSystemRow, filerds);
													filerds.DiskShelf.AddDiskShelfRow(diskShelfRow);
												}
											}
										}
									}
									num34++;
								}
								// Every system drive gets an allocation on the primary and, when
								// clustered, on the partner; UpdateDiskAllocations then runs for
								// each filer.
								PortableModel.DiskDriveRow[] diskDriveRows3 = current.GetDiskDriveRows();
								for (int num36 = 0; num36 < diskDriveRows3.Length; num36++)
								{
									PortableModel.DiskDriveRow diskDriveRow2 = diskDriveRows3[num36];
									object objectValue2 = RuntimeHelpers.GetObjectValue(this.getDiskModelName(diskDriveRow2));
									dBHelper.AddDiskAllocationRow(Conversions.ToString(objectValue2), storageSystemRow.PrimaryFilerID);
									if (storageSystemRow.Clustered)
									{
										dBHelper.AddDiskAllocationRow(Conversions.ToString(objectValue2), storageSystemRow.PartnerFilerID);
									}
								}
								dBHelper.UpdateDiskAllocations(storageSystemRow.PrimaryFilerID);
								if (storageSystemRow.Clustered)
								{
									dBHelper.UpdateDiskAllocations(storageSystemRow.PartnerFilerID);
								}
							}
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
				// Reached after every system was imported without a blocking problem.
				return true;
			}
			// A null source is treated as success with nothing imported.
			return true;
		}

		/// <summary>
		/// Maps each portable StackRow object to a single ShelfStack row. The first call for a
		/// StackRow creates the stack with the next stack number in the cluster, side A and the
		/// given type, records its id in htStackIds and returns it; later calls return the recorded
		/// id. Keys match by reference, because DataRow does not override Equals.
		/// </summary>
		private int SaveStackInfoFromPortableModel(FilerDataSet.StorageSystemRow drStorageSystem, string StackType, ref Hashtable htStackIds, PortableModel.StackRow PMStackRow, FilerDataSet filerds, DBHelper helper)
		{
			if (!htStackIds.ContainsKey(PMStackRow))
			{
				FilerDataSet.ShelfStackRow shelfStackRow = filerds.ShelfStack.NewShelfStackRow();
				shelfStackRow.ClusterID = drStorageSystem.ClusterID;
				shelfStackRow.StackNumber = checked((short)helper.getNextStackNumberInCluster(drStorageSystem.ClusterID));
				shelfStackRow.LocationAB = "A";
				shelfStackRow.StackType = StackType;
				shelfStackRow.existing = true;
				htStackIds.Add(PMStackRow, shelfStackRow.StackID);
				filerds.ShelfStack.AddShelfStackRow(shelfStackRow);
				return shelfStackRow.StackID;
			}
			return Conversions.ToInteger(htStackIds[PMStackRow]);
		}

		/// <summary>
		/// Applies only keys that are present with a non-null value, leaving other columns as they
		/// were. syncmirrored is true only for exactly "on" and false for any other value, and
		/// raidsize must parse as an integer or Conversions.ToInteger throws.
		/// </summary>
		private void SetAggrCommaDelimitedOptions(ref FilerDataSet.AggregateRow drAggregate, string aggrCommaDelimitedOptions)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(aggrCommaDelimitedOptions);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("raidsize") && Operators.CompareString(commaDelimitedDictionaries1["raidsize"], null, false) != 0)
			{
				drAggregate.RGSize = Conversions.ToInteger(commaDelimitedDictionaries1["raidsize"].ToString());
			}
			if (commaDelimitedDictionaries1.ContainsKey("raidtype") && Operators.CompareString(commaDelimitedDictionaries1["raidtype"], null, false) != 0)
			{
				drAggregate.RAIDType = commaDelimitedDictionaries1["raidtype"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("syncmirrored") && Operators.CompareString(commaDelimitedDictionaries1["syncmirrored"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["syncmirrored"].ToString(), "on", false) == 0)
				{
					drAggregate.SyncMirrored = true;
				}
				else
				{
					drAggregate.SyncMirrored = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("snaplock") && Operators.CompareString(commaDelimitedDictionaries1["snaplock"], null, false) != 0)
			{
				drAggregate.SnapLock = commaDelimitedDictionaries1["snaplock"].ToString();
			}
		}

		/// <summary>
		/// Only the presence of a key matters: "aggr" marks a root aggregate and "mirrored" sets
		/// SyncMirrored, and neither ever clears a flag.
		/// </summary>
		private void SetAggrCommaDelimitedStatus(ref FilerDataSet.AggregateRow drAggregate, string aggrCommaDelimitedStatus)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(aggrCommaDelimitedStatus);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("aggr"))
			{
				drAggregate.RootAggr = true;
			}
			if (commaDelimitedDictionaries1.ContainsKey("mirrored"))
			{
				drAggregate.SyncMirrored = true;
			}
		}

		/// <summary>
		/// Each flag becomes true only for exactly "on" and false for any other non-null value;
		/// guarantee becomes "volume" or else "none"; svo_enable "on" turns VolumeAutoGrow on but
		/// never off; fractional_reserve is parsed as a double and throws if not numeric.
		/// </summary>
		private void SetVolCommaDelimitedOptions(ref FilerDataSet.FlexVolRow drVolume, string volCommaDelimitedOptions)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(volCommaDelimitedOptions);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("nosnap") && Operators.CompareString(commaDelimitedDictionaries1["nosnap"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["nosnap"].ToString(), "on", false) == 0)
				{
					drVolume.NoSnap = true;
				}
				else
				{
					drVolume.NoSnap = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("no_atime_update") && Operators.CompareString(commaDelimitedDictionaries1["no_atime_update"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["no_atime_update"].ToString(), "on", false) == 0)
				{
					drVolume.NoATimeUpdate = true;
				}
				else
				{
					drVolume.NoATimeUpdate = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("nosnapdir") && Operators.CompareString(commaDelimitedDictionaries1["nosnapdir"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["nosnapdir"].ToString(), "on", false) == 0)
				{
					drVolume.NoSnapDir = true;
				}
				else
				{
					drVolume.NoSnapDir = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("create_ucode") && Operators.CompareString(commaDelimitedDictionaries1["create_ucode"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["create_ucode"].ToString(), "on", false) == 0)
				{
					drVolume.CreateUcode = true;
				}
				else
				{
					drVolume.CreateUcode = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("convert_ucode") && Operators.CompareString(commaDelimitedDictionaries1["convert_ucode"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["convert_ucode"].ToString(), "on", false) == 0)
				{
					drVolume.ConvertUcode = true;
				}
				else
				{
					drVolume.ConvertUcode = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("nvfail") && Operators.CompareString(commaDelimitedDictionaries1["nvfail"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["nvfail"].ToString(), "on", false) == 0)
				{
					drVolume.NVFail = true;
				}
				else
				{
					drVolume.NVFail = false;
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("guarantee") && Operators.CompareString(commaDelimitedDictionaries1["guarantee"], null, false) != 0)
			{
				if (Operators.CompareString(commaDelimitedDictionaries1["guarantee"].ToString(), "volume", false) == 0)
				{
					drVolume.Guarantee = "volume";
				}
				else
				{
					drVolume.Guarantee = "none";
				}
			}
			if (commaDelimitedDictionaries1.ContainsKey("svo_enable") && Operators.CompareString(commaDelimitedDictionaries1["svo_enable"], "on", false) == 0)
			{
				drVolume.VolumeAutoGrow = true;
			}
			if (commaDelimitedDictionaries1.ContainsKey("fractional_reserve") && Operators.CompareString(commaDelimitedDictionaries1["fractional_reserve"], null, false) != 0)
			{
				drVolume.FractionalReserve = Conversions.ToDouble(commaDelimitedDictionaries1["fractional_reserve"].ToString());
			}
		}

		/// <summary>
		/// autosize and sis must be text that Conversions.ToBoolean accepts, such as the "True" or
		/// "False" the export writes, or a number; other text throws InvalidCastException.
		/// </summary>
		private void SetVolCommaDelimitedStatus(ref FilerDataSet.FlexVolRow drVolume, string volCommaDelimitedStatus)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(volCommaDelimitedStatus);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("securitystyle") && Operators.CompareString(commaDelimitedDictionaries1["securitystyle"], null, false) != 0)
			{
				drVolume.SecurityStyle = commaDelimitedDictionaries1["securitystyle"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("autosize") && Operators.CompareString(commaDelimitedDictionaries1["autosize"], null, false) != 0)
			{
				drVolume.AutoSize = Conversions.ToBoolean(commaDelimitedDictionaries1["autosize"].ToString());
			}
			if (commaDelimitedDictionaries1.ContainsKey("sis") && Operators.CompareString(commaDelimitedDictionaries1["sis"], null, false) != 0)
			{
				drVolume.SIS = Conversions.ToBoolean(commaDelimitedDictionaries1["sis"].ToString());
			}
			if (commaDelimitedDictionaries1.ContainsKey("sis_schedule") && Operators.CompareString(commaDelimitedDictionaries1["sis_schedule"], null, false) != 0)
			{
				drVolume.SIS_Schedule = commaDelimitedDictionaries1["sis_schedule"].ToString();
			}
		}

		/// <summary>
		/// target_free_space drops every percent sign before parsing, e.g. "20%" gives 20; state
		/// "on" turns SnapshotAutoDelete on but never off.
		/// </summary>
		private void SetVolCommaDelimitedSnapshotAutoDeleteSettings(ref FilerDataSet.FlexVolRow drVolume, string volCommaDelimitedSnapshotAutoDeleteSettings)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(volCommaDelimitedSnapshotAutoDeleteSettings);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("commitment") && Operators.CompareString(commaDelimitedDictionaries1["commitment"], null, false) != 0)
			{
				drVolume.Commitment = commaDelimitedDictionaries1["commitment"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("trigger") && Operators.CompareString(commaDelimitedDictionaries1["trigger"], null, false) != 0)
			{
				drVolume.Trigger = commaDelimitedDictionaries1["trigger"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("deleteorder") && Operators.CompareString(commaDelimitedDictionaries1["deleteorder"], null, false) != 0)
			{
				drVolume.DeleteOrder = commaDelimitedDictionaries1["deleteorder"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("defer_delete") && Operators.CompareString(commaDelimitedDictionaries1["defer_delete"], null, false) != 0)
			{
				drVolume.DeferDelete = commaDelimitedDictionaries1["defer_delete"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("prefix") && Operators.CompareString(commaDelimitedDictionaries1["prefix"], null, false) != 0)
			{
				drVolume.Prefix = commaDelimitedDictionaries1["prefix"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("target_free_space") && Operators.CompareString(commaDelimitedDictionaries1["target_free_space"], null, false) != 0)
			{
				drVolume.TargetFreeSpace = Conversions.ToShort(commaDelimitedDictionaries1["target_free_space"].Replace("%", ""));
			}
			if (commaDelimitedDictionaries1.ContainsKey("state") && Operators.CompareString(commaDelimitedDictionaries1["state"], "on", false) == 0)
			{
				drVolume.SnapshotAutoDelete = true;
			}
		}



		/// <summary>
		/// Copies the four autosize values as strings, with no check on units or numbers.
		/// </summary>
		private void SetVolCommaDelimitedVolAutoSizeSettings(ref FilerDataSet.FlexVolRow drVolume, string volCommaDelimitedVolAutoSizeSettings)
		{
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(volCommaDelimitedVolAutoSizeSettings);
			CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
			if (commaDelimitedDictionaries1.ContainsKey("volumeautogrowmax") && Operators.CompareString(commaDelimitedDictionaries1["volumeautogrowmax"], null, false) != 0)
			{
				drVolume.VolumeAutoGrowMax = commaDelimitedDictionaries1["volumeautogrowmax"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("volumeautogrowmaxunit") && Operators.CompareString(commaDelimitedDictionaries1["volumeautogrowmaxunit"], null, false) != 0)
			{
				drVolume.VolumeAutoGrowMaxUnit = commaDelimitedDictionaries1["volumeautogrowmaxunit"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("volumeautogrowincrement") && Operators.CompareString(commaDelimitedDictionaries1["volumeautogrowincrement"], null, false) != 0)
			{
				drVolume.VolumeAutoGrowIncrement = commaDelimitedDictionaries1["volumeautogrowincrement"].ToString();
			}
			if (commaDelimitedDictionaries1.ContainsKey("volumeautogrowincrementunit") && Operators.CompareString(commaDelimitedDictionaries1["volumeautogrowincrementunit"], null, false) != 0)
			{
				drVolume.VolumeAutoGrowIncrementUnit = commaDelimitedDictionaries1["volumeautogrowincrementunit"].ToString();
			}
		}
		

		/// <summary>
		/// Only shows the message, with the missing item as both text and title; callers return
		/// false themselves right after.
		/// </summary>
		private void AbortImporting(string name)
		{
			Interaction.MsgBox(string.Concat(name, " is missing. SDS can not import the information completely!"), MsgBoxStyle.OkOnly, name);
		}



		/// <summary>
		/// Resolves a drive's type name: the linked DriveModel's SDS_DriveName, else the type
		/// mapped from its part number, else its part description; without a DriveModel, the
		/// imported model identifier; otherwise an empty string. Callers convert the returned
		/// object to a string.
		/// </summary>
		private object getDiskModelName(PortableModel.DiskDriveRow diskRow)
		{
			object str = string.Empty;
			if (diskRow.DriveModel != null)
			{
				if (!diskRow.DriveModel.IsSDS_DriveNameNull())
				{
					str = diskRow.DriveModel.SDS_DriveName;
				}
				else
				{
					str = Conversions.ToString(this.getDiskTypeFromPartnumber(diskRow.DriveModel.PartNumber));
					if (Operators.CompareString(Conversions.ToString(str), "", false) == 0)
					{
						str = diskRow.DriveModel.PartDescription;
					}
				}
			}
			else if (!diskRow.IsImportedModelIdentifierNull())
			{
				str = diskRow.ImportedModelIdentifier;
			}
			return str;
		}

		/// <summary>
		/// Matches by case-sensitive substring: any name containing ATA, FC, SAS or SSD passes, so
		/// "500ATA" and "SATA" both pass and an empty string fails. The boxed boolean is converted
		/// by callers.
		/// </summary>
		private object isValidSDSDiskType(string disktype)
		{
			if (disktype.Contains("ATA"))
			{
				return true;
			}
			if (disktype.Contains("FC"))
			{
				return true;
			}
			if (disktype.Contains("SAS"))
			{
				return true;
			}
			if (!disktype.Contains("SSD"))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Looks the part number up in a fixed table of exact, case-sensitive matches; a number
		/// outside the table returns an empty string, which makes getDiskModelName fall back to the
		/// part description.
		/// </summary>
		private object getDiskTypeFromPartnumber(string partnumber)
		{
			object obj;
			object obj1 = "";
			string str = partnumber;
			if (Operators.CompareString(str, "X280B", false) == 0)
			{
				obj1 = "250ATA";
			}
			else if (Operators.CompareString(str, "X282B", false) == 0)
			{
				obj1 = "500ATA";
			}
			else if (Operators.CompareString(str, "X283B", false) == 0)
			{
				obj1 = "750ATA";
			}
			else if (Operators.CompareString(str, "X298A", false) == 0)
			{
				obj1 = "1000ATA";
			}
			else if (Operators.CompareString(str, "X431A", false) == 0)
			{
				obj1 = "500ATA";
			}
			else if (Operators.CompareString(str, "X432A", false) == 0)
			{
				obj1 = "750ATA";
			}
			else if (Operators.CompareString(str, "X433A", false) == 0)
			{
				obj1 = "1000ATA";
			}
			else if (Operators.CompareString(str, "X262A", false) == 0)
			{
				obj1 = "250ATA";
			}
			else if (Operators.CompareString(str, "X266A", false) == 0)
			{
				obj1 = "320ATA";
			}
			else if (Operators.CompareString(str, "X272A", false) == 0)
			{
				obj1 = "72FC10K";
			}
			else if (Operators.CompareString(str, "X273A", false) == 0)
			{
				obj1 = "72FC15K";
			}
			else if (Operators.CompareString(str, "X274B", false) == 0)
			{
				obj1 = "144FC10K";
			}
			else if (Operators.CompareString(str, "X278A", false) == 0)
			{
				obj1 = "144FC15K";
			}
			obj = obj1;
			return obj;
		}

		/// <summary>
		/// Removes at most one suffix: a trailing "HA", else a trailing C or c, else everything
		/// from the first hyphen. E.g. "M20HA" gives "M20", "M100c" gives "M100" and "M30-X" gives
		/// "M30".
		/// </summary>
		private string ConvertToSDSModelName(string PmModelName)
		{
			int length = PmModelName.Length;
			if (PmModelName.EndsWith("HA"))
			{
				PmModelName = PmModelName.Remove(length - 2, 2);
			}
			else if (PmModelName.EndsWith("C") | PmModelName.EndsWith("c"))
			{
				PmModelName = PmModelName.Remove(length - 1, 1);
			}
			else if (PmModelName.Contains("-"))
			{
				PmModelName = PmModelName.Substring(0, PmModelName.IndexOf("-"));
			}
			return PmModelName;
		}

		/// <summary>
		/// Adds the platform's onboard Ethernet ports and their network interfaces for one filer,
		/// skipping any name that already exists, so a second call adds nothing. An unknown
		/// platform adds nothing.
		/// </summary>
		private void makeEthernetPort(FilerDataSet filerDS, FilerDataSet.FilerRow fdr)
		{
			int i;
			FilerDataSet.NetworkInterfaceRow networkInterfaceRow;
			FilerDataSet.NetworkInterfaceRow networkInterfaceRow1;
			GaldaLor.Synergy.Data.DM.PlatformModelRow galdaLorPlatform = SynergyDataManager.getInstance.getGaldaLorPlatform(fdr.Model);
			if (galdaLorPlatform != null)
			{
				DBHelper dBHelper = new DBHelper(filerDS);
				// The count is EthernetPortCount divided by the platform's port calculation factor
				// and rounded, e.g. 4 with factor 2 gives 2, and 3 with factor 2 also gives 2
				// because 1.5 rounds to even.
				int ethernetPortCount = checked((int)Math.Round((double)galdaLorPlatform.EthernetPortCount / (double)SynergyDataManager.getInstance.GetPortCalculationFactor(galdaLorPlatform)));
				int num1 = 1;
				i = num1;
				while (i <= ethernetPortCount)
				{
					if (filerDS.FilerPort.Select("PortName = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + Conversions.ToString(fdr.FilerID)).Length == 0)
					{
						filerDS.FilerPort.AddFilerPortRow(fdr, "e0" + ASPEN_Util.NumberTOPortLetter(i), "Ethernet", "", "", false, 0, null);
					}
					if (filerDS.NetworkInterface.Select("Name = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + Conversions.ToString(fdr.FilerID)).Length == 0)
					{
						networkInterfaceRow = filerDS.NetworkInterface.NewNetworkInterfaceRow();
						networkInterfaceRow.Name = "e0" + ASPEN_Util.NumberTOPortLetter(i);
						// Interfaces go into the filer's default IP space, so MakeDefaultIPSpace
						// must already have run.
						networkInterfaceRow.IPSpaceID = checked((int)dBHelper.GetDefaultIPSpaceID(fdr.FilerID));
						networkInterfaceRow.InterfaceType = 300;
						networkInterfaceRow.VLANTag = -1;
						networkInterfaceRow.vifID = -1;
						networkInterfaceRow.FilerID = fdr.FilerID;
						filerDS.NetworkInterface.AddNetworkInterfaceRow(networkInterfaceRow);
					}
					i = checked(i + 1);
				}
				// Platforms whose name matches the pattern also get an interface named e0M,
				// without a matching FilerPort row.
				if (Operators.LikeString(galdaLorPlatform.Name, "FAS31*", Microsoft.VisualBasic.CompareMethod.Binary) && filerDS.NetworkInterface.Select("Name = 'e0M' AND FilerID = " + Conversions.ToString(fdr.FilerID)).Length == 0)
				{
					networkInterfaceRow1 = filerDS.NetworkInterface.NewNetworkInterfaceRow();
					networkInterfaceRow1.Name = "e0M";
					networkInterfaceRow1.IPSpaceID = checked((int)dBHelper.GetDefaultIPSpaceID(fdr.FilerID));
					networkInterfaceRow1.InterfaceType = 300;
					networkInterfaceRow1.VLANTag = -1;
					networkInterfaceRow1.vifID = -1;
					networkInterfaceRow1.FilerID = fdr.FilerID;
					filerDS.NetworkInterface.AddNetworkInterfaceRow(networkInterfaceRow1);
				}
			}
		}

		/// <summary>
		/// Upper-cases the type; "RAID_DP" becomes "RAID-DP", and any other value only loses its
		/// underscores, e.g. "raid_4" becomes "RAID4".
		/// </summary>
		private object convertRaidType(string raidtype)
		{
			string s = raidtype.ToUpper();
			if (Operators.CompareString(s, "RAID_DP", false) == 0)
			{
				s = "RAID-DP";
			}
			else
			{
				s = s.Replace("_", "");
			}
			return s;
		}

		/// <summary>
		/// Paths starting with "/vol/" are split on '/', and with 4 or 5 parts the last part
		/// without braces is the name, e.g. "/vol/v1/lun0" gives "lun0" and "/vol/v1/q1/{lun1}"
		/// gives "lun1". Every other path is returned unchanged.
		/// </summary>
		private string convertLUNName(string lunFullpath)
		{
			checked
			{
				string str = lunFullpath;
				if (lunFullpath.StartsWith("/vol/"))
				{
					string[] strArrays1 = lunFullpath.Split(new char[] { '/' });
					if ((int)strArrays1.Length == 4 | (int)strArrays1.Length == 5)
					{
						str = strArrays1[(int)strArrays1.Length - 1];
						str = str.Replace("{", "");
						str = str.Replace("}", "");
					}
				}
				return str;
			}
		}

		/// <summary>
		/// Creates the onboard FC ports of a filer named "0" plus a port letter, with modes from
		/// CommaDelimitedOnboardPortConfiguration and Initiator as default; existing ports of the
		/// same name only get their mode updated. Platforms matching *32* and one named platform
		/// also get SAS ports, and two named platforms have port 0a renamed to 0c.
		/// </summary>
		private void makeFCPort(FilerDataSet filerDS, FilerDataSet.FilerRow fdr, PortableModel.ControllerRow controllerRow)
		{
			FilerDataSet.FilerPortRow[] portRows;
			FilerDataSet.FilerPortRow[] filerPortRowArray;
			GaldaLor.Synergy.Data.DM.PlatformModelRow galdaLorPlatform = SynergyDataManager.getInstance.getGaldaLorPlatform(fdr.Model);
			CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary();
			if (!controllerRow.IsCommaDelimitedOnboardPortConfigurationNull())
			{
				commaDelimitedDictionaries = new CommaDelimitedDictionary(controllerRow.CommaDelimitedOnboardPortConfiguration);
			}
			if (galdaLorPlatform != null)
			{
				checked
				{
					int fCPortCount = (int)Math.Round((double)galdaLorPlatform.FCPortCount / (double)SynergyDataManager.getInstance.GetPortCalculationFactor(galdaLorPlatform));
					DBHelper dBHelper = new DBHelper(filerDS);
					string objectValue = "";
					int num1 = 1;
					int num2 = fCPortCount;
					for (int i = num1; i <= num2; i++)
					{
						int num3 = i;
						// On *32* platforms FC numbering is shifted by two, e.g. i = 1 uses index
						// 3; ports 0a and 0b are then made SAS ports below.
						if (Operators.LikeString(galdaLorPlatform.Name, "*32*", Microsoft.VisualBasic.CompareMethod.Binary))
						{
							num3 = num3 + 2;
						}
						string str = string.Concat("0", ASPEN_Util.NumberTOPortLetter(num3));
						objectValue = this.GetOnBoardPortMode(commaDelimitedDictionaries, str);
						portRows = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select(string.Concat(new string[] { "PortName = '", str, "' and FilerID = ", Conversions.ToString(fdr.FilerID) }));
						if ((int)portRows.Length == 0)
						{
							filerDS.FilerPort.AddFilerPortRow(fdr, str, "FC", "", objectValue, false, 0, null);
						}
						else
						{
							filerPortRowArray = portRows;
							FilerDataSet.FilerPortRow filerPortRow = filerPortRowArray[0];
							filerPortRow.PortMode = objectValue;
						}
					}
					// This platform gets an extra SAS port 0d with its configured mode.
					if (galdaLorPlatform.Name.Contains("FAS2040"))
					{
						objectValue = this.GetOnBoardPortMode(commaDelimitedDictionaries, "0d");
						filerDS.FilerPort.AddFilerPortRow(fdr, "0d", "SAS", "", objectValue, false, 0, null);
					}
					else if (Operators.LikeString(galdaLorPlatform.Name, "*32*", Microsoft.VisualBasic.CompareMethod.Binary))
					{
						objectValue = this.GetOnBoardPortMode(commaDelimitedDictionaries, "0a");
						portRows = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select(string.Concat("PortName = '0a' AND FilerID = ", Conversions.ToString(fdr.FilerID)));
						if ((int)portRows.Length == 0)
						{
							filerDS.FilerPort.AddFilerPortRow(fdr, "0a", "SAS", "", objectValue, false, 0, null);
						}
						else
						{
							filerPortRowArray = portRows;
							FilerDataSet.FilerPortRow filerPortRow1 = filerPortRowArray[0];
							filerPortRow1.PortType = "SAS";
						}
						objectValue = this.GetOnBoardPortMode(commaDelimitedDictionaries, "0b");
						portRows = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select(string.Concat("PortName = '0b' AND FilerID = ", Conversions.ToString(fdr.FilerID)));
						if ((int)portRows.Length == 0)
						{
							filerDS.FilerPort.AddFilerPortRow(fdr, "0b", "SAS", "", objectValue, false, 0, null);
						}
						else
						{
							filerPortRowArray = portRows;
							FilerDataSet.FilerPortRow filerPortRow2 = filerPortRowArray[0];
							filerPortRow2.PortType = "SAS";
						}
					}
					// On these two platforms an existing 0a is renamed 0c and given the 0c mode;
					// AcceptChanges commits the rename.
					if (Operators.CompareString(galdaLorPlatform.Name, "FAS250", false) == 0 | Operators.CompareString(galdaLorPlatform.Name, "FAS270", false) == 0)
					{
						portRows = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select(string.Concat("PortName = '0a' AND FilerID = ", Conversions.ToString(fdr.FilerID)));
						if ((int)portRows.Length > 0)
						{
							FilerDataSet.FilerPortRow filerPortRow3 = portRows[0];
							filerPortRow3.PortName = "0c";
							filerPortRow3.PortMode = this.GetOnBoardPortMode(commaDelimitedDictionaries, "0c");
							filerPortRow3.AcceptChanges();
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the configured value for a port: "IN" gives Initiator, "OUT" gives Target, and any
		/// other value is returned unchanged; a port missing from the dictionary defaults to
		/// Initiator.
		/// </summary>
		private string GetOnBoardPortMode(CommaDelimitedDictionary onboardPorts, string portName)
		{
			string str = "Initiator";
			if (onboardPorts.ContainsKey(portName))
			{
				if (onboardPorts[portName].Equals("IN"))
				{
					return "Initiator";
				}
				if (!onboardPorts[portName].Equals("OUT"))
				{
					return onboardPorts[portName];
				}
				return "Target";
			}
			return str;
		}

		/// <summary>
		/// Divides a byte count by 1024 up to three times, moving to the next unit only while the
		/// value is above 1024, and rounds at each step. E.g. 5368709120 bytes give 5242880 KB,
		/// then 5120 MB, then 5 GB; 512000 bytes stay at 500 KB.
		/// </summary>
		private void getContainerSize(long provisionedSize_Bytes, ref long size, ref string unit)
		{
			size = checked((long)Math.Round((double)provisionedSize_Bytes / 1024));
			if (size > (long)1024)
			{
				size = checked((long)Math.Round((double)size / 1024));
				if (size > (long)1024)
				{
					size = checked((long)Math.Round((double)size / 1024));
					unit = "GB";
				}
				else
				{
					unit = "MB";
				}
			}
			else
			{
				unit = "KB";
			}
		}

		/// <summary>
		/// Expects three space-separated parts, "weekly nightly hourly@times": the first two are
		/// counts, the first character of the third is the hourly count and the rest, without '@',
		/// is the schedule. E.g. "0 2 6@8,12,16,20" gives 0, 2, 6 and "8,12,16,20". Any other part
		/// count is ignored, and a parse error shows a message and keeps fields already set.
		/// </summary>
		private void SetSnapSched(ref FilerDataSet.FlexVolRow drVolume, string volSnapSched)
		{
			if (Operators.CompareString(volSnapSched, "", false) != 0)
			{
				checked
				{
					try
					{
						string[] strArrays = volSnapSched.Split(new char[] { ' ' });
						if ((int)strArrays.Length == 3)
						{
							drVolume.WeeklySnapshots = (ushort)Conversions.ToShort(strArrays[0]);
							drVolume.NightlySnapshots = (ushort)Conversions.ToShort(strArrays[1]);
							drVolume.HourlySnapshots = (ushort)Conversions.ToShort(strArrays[2].Substring(0, 1));
							string str = strArrays[2].Remove(0, 1);
							drVolume.HourlySchedule = str.Replace("@", "");
						}
					}
					catch (Exception exception1)
					{
						Exception exception = exception1;
						ProjectData.SetProjectError(exception1);
						Interaction.MsgBox(string.Concat("System can not retrieve Snap Schedule information for Volume ", drVolume.Name), MsgBoxStyle.Information, null);
						ProjectData.ClearProjectError();
					}
				}
			}
		}

		/// <summary>
		/// Places a new shelf above the highest shelf of the system: the highest shelf's slot plus
		/// its rack units, then stepping up while the space collides with the primary controller in
		/// cabinet 1 or, for clustered multi-enclosure systems, the partner. With no shelves yet,
		/// cabinet 1 slot 0 is used.
		/// </summary>
		private void AutoAssignShelveLocation(ref FilerDataSet.DiskShelfRow drDiskShelf, FilerDataSet.StorageSystemRow srow, FilerDataSet FilerDS)
		{
			if (srow.GetDiskShelfRows().Length == 0)
			{
				drDiskShelf.Cabinet = 1;
				drDiskShelf.CabinetSlot = 0;
			}
			else
			{
				checked
				{
					// Finds the top shelf: a later cabinet wins, and within the same cabinet a
					// higher slot wins, because | binds tighter than && here.
					FilerDataSet.DiskShelfRow diskShelfRow = srow.GetDiskShelfRows()[0];
					FilerDataSet.DiskShelfRow[] diskShelfRows = srow.GetDiskShelfRows();
					for (int i = 0; i < diskShelfRows.Length; i++)
					{
						FilerDataSet.DiskShelfRow diskShelfRows1 = diskShelfRows[i];
						if (diskShelfRows1.Cabinet >= diskShelfRow.Cabinet && diskShelfRows1.Cabinet > diskShelfRow.Cabinet | diskShelfRows1.CabinetSlot > diskShelfRow.CabinetSlot)
						{
							diskShelfRow = diskShelfRows1;
						}
					}
					// The platform's rack units give the controller's height for the collision
					// checks; the top shelf's own height is used for the new shelf, e.g. a top
					// shelf at slot 4 with 4 units puts the candidate at slot 8.
					int rackUnits = SynergyDataManager.getInstance.getGaldaLorPlatform(srow.Model).RackUnits;
					int cabinet = diskShelfRow.Cabinet;
					int shelfRU = DiskShelfHelper.GetShelfRU(diskShelfRow.ShelfModel);
					int cabinetSlot = diskShelfRow.CabinetSlot + shelfRU;
					int integer = Conversions.ToInteger(FilerDS.Filer.FindByFilerID(srow.PrimaryFilerID).Cabinet);
					int cabinetSlot1 = FilerDS.Filer.FindByFilerID(srow.PrimaryFilerID).CabinetSlot;
					int integer1 = -1;
					int num = -1;
					if (srow.Clustered)
					{
						integer1 = Conversions.ToInteger(FilerDS.Filer.FindByFilerID(srow.PartnerFilerID).Cabinet);
						num = FilerDS.Filer.FindByFilerID(srow.PartnerFilerID).CabinetSlot;
					}
					// Collision checks against the primary only happen while the candidate is in
					// cabinet 1, where the primary was placed; the partner is checked only when
					// the first test does not apply.
					if (cabinet == 1 && ASPEN_Util.CabinetCollision(Conversions.ToString(cabinet), cabinetSlot, shelfRU, Conversions.ToString(integer), cabinetSlot1, rackUnits))
					{
						while (true)
						{
							cabinetSlot++;
							if (!ASPEN_Util.CabinetCollision(Conversions.ToString(cabinet), cabinetSlot, shelfRU, Conversions.ToString(integer), cabinetSlot1, rackUnits))
							{
								break;
							}
						}
					}
					else if (srow.Clustered & !ASPEN_Util.isSingleEnclosure(srow, "", false) && ASPEN_Util.CabinetCollision(Conversions.ToString(cabinet), cabinetSlot, shelfRU, Conversions.ToString(integer1), num, rackUnits))
					{
						while (true)
						{
							cabinetSlot++;
							if (!ASPEN_Util.CabinetCollision(Conversions.ToString(cabinet), cabinetSlot, shelfRU, Conversions.ToString(integer1), num, rackUnits))
							{
								break;
							}
						}
					}
					// Past slot 39 the shelf moves to slot 0 of the next cabinet, with no
					// collision check there.
					if (cabinetSlot > 39)
					{
						int num1 = checked(cabinet + 1);
						cabinetSlot = 0;
						cabinet = num1;
					}
					drDiskShelf.Cabinet = checked((ushort)cabinet);
					drDiskShelf.CabinetSlot = checked((ushort)cabinetSlot);
				}
			}
		}

		/// <summary>
		/// Clears the whole Options table, for every filer, then adds one row per key parsed from
		/// the options string for FilerId; an empty string leaves the table empty.
		/// </summary>
		private void SaveControllerOptions(int FilerId, FilerDataSet FilerDS, string CommaDelimitedOptions)
		{
			FilerDS.Options.Clear();
			checked
			{
				if (!string.IsNullOrEmpty(CommaDelimitedOptions))
				{
					SerializableDictionary serializableDictionary = new SerializableDictionary(CommaDelimitedOptions);
					foreach (string key in serializableDictionary.Keys)
					{
						FilerDataSet.OptionsRow optionsRow = FilerDS.Options.NewOptionsRow();
						optionsRow.FilerID = FilerId;
						optionsRow.Name = key;
						optionsRow.Value = serializableDictionary[key];
						FilerDS.Options.AddOptionsRow(optionsRow);
					}
				}
			}
		}

		/// <summary>
		/// Cables a shelf stack to controller ports. Each port may be "in|out": the primary's in
		/// port becomes side A in and its out port side B out, and the partner's in port becomes
		/// side B in and its out port side A out. A previously set port is released with
		/// setFilerPortStatus before the new one is marked Used; a name not found leaves that side
		/// unchanged.
		/// </summary>
		private void MapStackWithPort(ref FilerDataSet.ShelfStackRow drShelfStack, string PrimaryPort, string PartnerPort, int PrimaryFilerId, int PartnerFilerId, FilerDataSet FilerDS)
		{
			DBHelper dBHelper;
			string str;
			string str1 = "";
			str = "";
			char[] chrArray;
			if (PrimaryPort.Contains("|"))
			{
				string primaryPort = PrimaryPort;
				chrArray = new char[] { '|' };
				str1 = primaryPort.Split(chrArray)[1];
				string str2 = PrimaryPort;
				chrArray = new char[] { '|' };
				PrimaryPort = str2.Split(chrArray)[0];
			}
			if (PartnerPort.Contains("|"))
			{
				string partnerPort = PartnerPort;
				chrArray = new char[] { '|' };
				str = partnerPort.Split(chrArray)[1];
				string str3 = PartnerPort;
				chrArray = new char[] { '|' };
				PartnerPort = str3.Split(chrArray)[0];
			}
			dBHelper = new DBHelper(FilerDS);
			drShelfStack.BeginEdit();
			// Ports are found by filer id and exact name; only the first match is used.
			FilerDataSet.FilerPortRow[] filerPortRowArray = (FilerDataSet.FilerPortRow[])FilerDS.FilerPort.Select(string.Concat(new string[] { "filerid = ", Conversions.ToString(PrimaryFilerId), " And portname='", PrimaryPort, "'" }));
			if ((int)filerPortRowArray.Length > 0)
			{
				if (drShelfStack.InAFilerPortID > -1)
				{
					dBHelper.setFilerPortStatus(drShelfStack.InAFilerPortID, false);
				}
				drShelfStack.InAFilerID = PrimaryFilerId;
				drShelfStack.InAFilerPortID = filerPortRowArray[0].PortID;
				FilerDataSet.FilerPortRow filerPortRow = filerPortRowArray[0];
				filerPortRow.Used = true;
				filerPortRow.AcceptChanges();
			}
			filerPortRowArray = (FilerDataSet.FilerPortRow[])FilerDS.FilerPort.Select(string.Concat(new string[] { "filerid = ", Conversions.ToString(PartnerFilerId), " And portname='", PartnerPort, "'" }));
			if ((int)filerPortRowArray.Length > 0)
			{
				if (drShelfStack.InBFilerPortID > -1)
				{
					dBHelper.setFilerPortStatus(drShelfStack.InBFilerPortID, false);
				}
				drShelfStack.InBFilerID = PartnerFilerId;
				drShelfStack.InBFilerPortID = filerPortRowArray[0].PortID;
				FilerDataSet.FilerPortRow filerPortRow1 = filerPortRowArray[0];
				filerPortRow1.Used = true;
				filerPortRow1.AcceptChanges();
			}
			if (Operators.CompareString(str1, "", false) != 0)
			{
				filerPortRowArray = (FilerDataSet.FilerPortRow[])FilerDS.FilerPort.Select(string.Concat(new string[] { "filerid = ", Conversions.ToString(PrimaryFilerId), " And portname='", str1, "'" }));
				if ((int)filerPortRowArray.Length > 0)
				{
					if (drShelfStack.OutBFilerPortID > -1)
					{
						dBHelper.setFilerPortStatus(drShelfStack.OutBFilerPortID, false);
					}
					drShelfStack.OutBFilerPortID = filerPortRowArray[0].PortID;
					FilerDataSet.FilerPortRow filerPortRow2 = filerPortRowArray[0];
					filerPortRow2.Used = true;
					filerPortRow2.AcceptChanges();
				}
			}
			if (Operators.CompareString(str, "", false) != 0)
			{
				filerPortRowArray = (FilerDataSet.FilerPortRow[])FilerDS.FilerPort.Select(string.Concat(new string[] { "filerid = ", Conversions.ToString(PartnerFilerId), " And portname='", str, "'" }));
				if ((int)filerPortRowArray.Length > 0)
				{
					if (drShelfStack.OutAFilerPortID > -1)
					{
						dBHelper.setFilerPortStatus(drShelfStack.OutAFilerPortID, false);
					}
					drShelfStack.OutAFilerPortID = filerPortRowArray[0].PortID;
					FilerDataSet.FilerPortRow filerPortRow3 = filerPortRowArray[0];
					filerPortRow3.Used = true;
					filerPortRow3.AcceptChanges();
				}
			}
			drShelfStack.EndEdit();
			drShelfStack.AcceptChanges();
		}

		/// <summary>
		/// Reads the port count from the end of a card description: "(Dual Port)" gives 2, "(Quad
		/// Port)" 4, "(Single Port)" 1, and anything else 0, including text after the parenthesis.
		/// </summary>
		public long PortCount(string mytext)
		{
			checked
			{
				long num;
				if (Operators.LikeString(mytext, "*(Dual Port)", Microsoft.VisualBasic.CompareMethod.Binary))
				{
					num = 2;
				}
				else if (Operators.LikeString(mytext, "*(Quad Port)", Microsoft.VisualBasic.CompareMethod.Binary))
				{
					num = 4;
				}
				else
				{
					num = (!Operators.LikeString(mytext, "*(Single Port)", Microsoft.VisualBasic.CompareMethod.Binary) ? 0 : 1);
				}
				return num;
			}
		}

		/// <summary>
		/// Imports one card only when its PartNumberMask is in the DM card table with an
		/// SDS_CardType; other cards are skipped without a message. The type decides port type and
		/// port counts, the card row for this filer and slot is added or updated, and then one port
		/// per counted port is added or updated, with a network interface for each Ethernet port.
		/// </summary>
		private void SetPCICardInfo(PortableModel.CardRow drPMPCICard, ref FilerDataSet filerDs, FilerDataSet.FilerRow fdr)
		{
			checked
			{
				string partNumberMask;
				string str;
				long num;
				FilerDataSet.PCICardsRow pCICardsRow;
				int num2;
				string str1;
				string str2;
				object sDSCardType = 0;
				object obj = 0;
				object portMode = 0;
				// The mask is placed in a Select filter, and the first matching DM card row
				// supplies the type.
				if (SynergyDataManager.getInstance.getDM().SysConfigCard.Select(string.Concat("PartNumberMask = '", drPMPCICard.PartNumberMask, "'")).Length > 0)
				{
					GaldaLor.Synergy.Data.DM.SysConfigCardRow item = (GaldaLor.Synergy.Data.DM.SysConfigCardRow)SynergyDataManager.getInstance.getDM().SysConfigCard.Select(string.Concat("PartNumberMask = '", drPMPCICard.PartNumberMask, "'"))[0];
					if (item != null && !item.IsSDS_CardTypeNull())
					{
						partNumberMask = item.SDS_CardType;
						num = (long)this.PortCount(partNumberMask);
						str = "";
						int slot = drPMPCICard.Slot;
						// Ethernet cards count their ports as Ethernet, FC cards as FC with the
						// mode from GetPortMode, SAS cards as neither; any other type uses the DM
						// type name as the port type with no counts.
						if (ASPEN_Util.CardType(partNumberMask) == SDS_Globals.PCICardType.EthernetCard)
						{
							str1 = "Ethernet";
							str2 = "";
							str = "e";
							sDSCardType = num;
							obj = 0;
						}
						else if (ASPEN_Util.CardType(partNumberMask) == SDS_Globals.PCICardType.FibreChannelCard)
						{
							str1 = "FC";
							str2 = ASPEN_Util.GetPortMode(partNumberMask);
							sDSCardType = 0;
							obj = num;
						}
						else if (ASPEN_Util.CardType(partNumberMask) != SDS_Globals.PCICardType.SASAdapterCard)
						{
							str1 = partNumberMask;
							str2 = "";
							sDSCardType = 0;
							obj = 0;
						}
						else
						{
							str1 = "SAS";
							str2 = "";
							sDSCardType = 0;
							obj = 0;
							portMode = num;
						}
						if (filerDs.PCICards.Select(string.Concat(new string[] { "FilerID = ", Conversions.ToString(fdr.FilerID), " AND Slot = ", Conversions.ToString(slot) })).Length == 0)
						{
							filerDs.PCICards.AddPCICardsRow(fdr, slot, "", partNumberMask, str1, Conversions.ToInteger(sDSCardType), Conversions.ToInteger(obj));
						}
						else
						{
							// On this update path EthernetPorts is set to 0 and FibreChannelPorts
							// to the card's port count for every card type.
							pCICardsRow = (FilerDataSet.PCICardsRow)filerDs.PCICards.Select(string.Concat(new string[] { "FilerID = ", Conversions.ToString(fdr.FilerID), " AND Slot = ", Conversions.ToString(slot) }))[0];
							pCICardsRow.CardType = str1;
							pCICardsRow.CardDescription = partNumberMask;
							pCICardsRow.EthernetPorts = 0;
							pCICardsRow.FibreChannelPorts = (int)num;
							pCICardsRow.AcceptChanges();
						}
						num2 = 1;
						while ((long)num2 <= num)
						{
							// Port names are the slot number plus a port letter, with "e" in front
							// for Ethernet, e.g. slot 2 index 1 gives "e2" followed by the letter
							// for 1.
							str = string.Concat(new object[] { Operators.ConcatenateObject(Operators.ConcatenateObject(Interaction.IIf(Operators.CompareString(str1, "Ethernet", false) == 0, "e", ""), Conversions.ToString(slot)), ASPEN_Util.NumberTOPortLetter(num2)) });
							FilerDataSet.FilerPortRow[] filerPortRowArray = (FilerDataSet.FilerPortRow[])filerDs.FilerPort.Select(string.Concat(new string[] { "FilerID = ", Conversions.ToString(fdr.FilerID), " AND PortName = '", str, "' AND Slot = ", Conversions.ToString(slot) }));
							FilerDataSet.FilerPortRow filerPortRow;
							if ((int)filerPortRowArray.Length == 0)
							{
								filerPortRow = filerDs.FilerPort.NewFilerPortRow();
							}
							else
							{
								filerPortRow = filerPortRowArray[0];
								filerPortRow.BeginEdit();
							}
							filerPortRow.FilerID = fdr.FilerID;
							filerPortRow.PortName = str;
							filerPortRow.PortType = str1;
							filerPortRow.PortMode = str2;
							filerPortRow.Slot = (short)slot;
							if ((int)filerPortRowArray.Length == 0)
							{
								filerDs.FilerPort.AddFilerPortRow(filerPortRow);
							}
							else
							{
								filerPortRow.EndEdit();
								filerPortRow.AcceptChanges();
							}
							// The counter advances before the Ethernet-only step, since continue
							// skips the rest of the body for other types.
							num2 = checked(num2 + 1);
							if (Operators.CompareString(str1, "Ethernet", false) != 0)
							{
								continue;
							}
							FilerDataSet.NetworkInterfaceRow[] networkInterfaceRowArray = (FilerDataSet.NetworkInterfaceRow[])filerDs.NetworkInterface.Select(string.Concat(new string[] { "FilerID = ", Conversions.ToString(fdr.FilerID), " AND Name = '", str, "'" }));
							FilerDataSet.NetworkInterfaceRow networkInterfaceRow;
							if ((int)networkInterfaceRowArray.Length == 0)
							{
								networkInterfaceRow = filerDs.NetworkInterface.NewNetworkInterfaceRow();
							}
							else
							{
								networkInterfaceRow = networkInterfaceRowArray[0];
								networkInterfaceRow.BeginEdit();
							}
							networkInterfaceRow.FilerID = fdr.FilerID;
							networkInterfaceRow.Name = str;
							networkInterfaceRow.vifID = -1;
							networkInterfaceRow.VLANTag = -1;
							networkInterfaceRow.InterfaceType = 300;
							// Each Ethernet port's interface joins the filer's default IP space.
							networkInterfaceRow.IPSpaceID = (int)(new DBHelper(filerDs)).GetDefaultIPSpaceID(fdr.FilerID);
							if ((int)networkInterfaceRowArray.Length == 0)
							{
								filerDs.NetworkInterface.AddNetworkInterfaceRow(networkInterfaceRow);
							}
							else
							{
								networkInterfaceRow.EndEdit();
								networkInterfaceRow.AcceptChanges();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the whole License table, for every filer, then adds a row for each listed license
		/// key present with a non-null value; keys outside this list are ignored.
		/// </summary>
		private void SaveControllerLicenses(int FilerID, FilerDataSet filerDS, string CommaDelimitedLicense)
		{
			filerDS.License.Clear();
			if (!string.IsNullOrEmpty(CommaDelimitedLicense))
			{
				CommaDelimitedDictionary commaDelimitedDictionaries = new CommaDelimitedDictionary(CommaDelimitedLicense);
				CommaDelimitedDictionary commaDelimitedDictionaries1 = commaDelimitedDictionaries;
				if (commaDelimitedDictionaries1.ContainsKey("cifs") && Operators.CompareString(commaDelimitedDictionaries1["cifs"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "cifs", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("nfs") && Operators.CompareString(commaDelimitedDictionaries1["nfs"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "nfs", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("fcp") && Operators.CompareString(commaDelimitedDictionaries1["fcp"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "fcp", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("iscsi") && Operators.CompareString(commaDelimitedDictionaries1["iscsi"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "iscsi", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("snapmirror") && Operators.CompareString(commaDelimitedDictionaries1["snapmirror"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "snapmirror", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("sv_ontap_pri") && Operators.CompareString(commaDelimitedDictionaries1["sv_ontap_pri"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "sv_ontap_pri", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("sv_ontap_sec") && Operators.CompareString(commaDelimitedDictionaries1["sv_ontap_sec"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "sv_ontap_sec", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("snaplock") && Operators.CompareString(commaDelimitedDictionaries1["snaplock"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "snaplock", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("snaplock_enterprise") && Operators.CompareString(commaDelimitedDictionaries1["snaplock_enterprise"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "snaplock_enterprise", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("snaprestore") && Operators.CompareString(commaDelimitedDictionaries1["snaprestore"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "snaprestore", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("syncmirror_local") && Operators.CompareString(commaDelimitedDictionaries1["syncmirror_local"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "syncmirror_local", filerDS);
				}
				if (commaDelimitedDictionaries1.ContainsKey("multistore") && Operators.CompareString(commaDelimitedDictionaries1["multistore"], null, false) != 0)
				{
					this.AddLicenseRow(FilerID, "multistore", filerDS);
				}
			}
			filerDS.License.AcceptChanges();
		}

		/// <summary>
		/// Adds the license only when this filer has none with that name, so a repeated key yields
		/// a single row; the id is narrowed to int in a checked cast.
		/// </summary>
		private void AddLicenseRow(long FilerID, string LicenseName, FilerDataSet FilerDS)
		{
			FilerDataSet.LicenseDataTable license = FilerDS.License;
			object[] filerID = new object[] { "FilerID = ", FilerID, " AND LicenseName='", LicenseName, "'" };
			FilerDataSet.LicenseRow[] licenseRowArray = (FilerDataSet.LicenseRow[])license.Select(string.Concat(filerID));
			if ((int)licenseRowArray.Length == 0)
			{
				FilerDataSet.LicenseRow licenseRow = FilerDS.License.NewLicenseRow();
				licenseRow.FilerID = checked((int)FilerID);
				licenseRow.LicenseName = LicenseName;
				FilerDS.License.AddLicenseRow(licenseRow);
			}
		}


		/// <summary>
		/// Reduces names that start with one of four listed prefixes to that prefix, so variant
		/// names find their DM shelf; any other name is returned unchanged.
		/// </summary>
		private string ConvertShelfModelName(string shelfName)
		{
			if (shelfName.StartsWith("DS4243"))
			{
				return "DS4243";
			}
			if (shelfName.StartsWith("DS2246"))
			{
				return "DS2246";
			}
			if (shelfName.StartsWith("DS4486"))
			{
				return "DS4486";
			}
			if (!shelfName.StartsWith("DS4246"))
			{
				return shelfName;
			}
			return "DS4246";
		}

		/// <summary>
		/// Exports a platform's built-in shelf: the DM shelf comes from EmbeddedShelfId, the
		/// portable shelf is marked embedded at "0:0", and one spare drive per FAS2000DiskCount
		/// uses the DM drive matched by onboard disk type, model and version. Without a matching
		/// drive a message is shown and nothing is added. DriveSlotCount is slots divided by drives
		/// per carrier, e.g. 24 and 2 give 12.
		/// </summary>
		private void CreateEmbeddedPMShelfDriveRow(GaldaLor.Synergy.Data.DM.PlatformModelRow platformModelRow, FilerDataSet.StorageSystemRow drStorageSystem, ref PortableModel model, PortableModel.StorageSystemRow drPMStorageSystem)
		{
			GaldaLor.Synergy.Data.DM.DriveRow driveByNameAndPlatformAndVersion;
			PortableModel.ShelfRow shelfRow;
			GaldaLor.Synergy.Data.DM.ShelfRow shelfRow1 = SynergyDataManager.getInstance.getDM().Shelf.FindByShelfId(platformModelRow.EmbeddedShelfId);
			shelfRow = model.Shelf.NewShelfRow();
			shelfRow.StorageSystemId = drPMStorageSystem.StorageSystemId;
			shelfRow.StorageSystemRow = drPMStorageSystem;
			shelfRow.DM_ShelfId = shelfRow1.ShelfId;
			shelfRow.ImportedModelIdentifier = shelfRow1.ShelfName;
			shelfRow.IsEmbedded = true;
			shelfRow.ImportedLocation = string.Concat(Conversions.ToString(0), ":", Conversions.ToString(0));
			shelfRow.DriveSlotCount = checked((int)Math.Round((double)shelfRow1.DriveSlotCount / (double)shelfRow1.DrivesPerCarrier));
			driveByNameAndPlatformAndVersion = SynergyDataManager.getInstance.getDiskDrive(drStorageSystem.FAS2000OnboardDiskType, shelfRow1, drStorageSystem.Model, drStorageSystem.ONTAPVersion);
			if (driveByNameAndPlatformAndVersion == null)
			{
				Interaction.MsgBox("Unable to create internal shelf", MsgBoxStyle.OkOnly, null);
				return;
			}
			model.Shelf.AddShelfRow(shelfRow);
			int num = 1;
			checked
			{
				int integer = Conversions.ToInteger(drStorageSystem.FAS2000DiskCount);
				for (int i = num; i <= integer; i++)
				{
					// Bays are numbered from 0, so drive i goes into bay i - 1.
					this.CreatePMDriveRow(null, ref model, shelfRow, driveByNameAndPlatformAndVersion, i - 1);
				}
			}
		}

		/// <summary>
		/// Exports one design shelf when its model, after ConvertShelfModelName, is a known DM
		/// shelf; otherwise nothing is added. DriveSlotCount is Disks divided by drives per
		/// carrier, e.g. 24 disks and 1 per carrier give 24, and each disk becomes a spare drive in
		/// bays 0 to Disks - 1.
		/// </summary>
		private void CreatePMShelfDriveRow(FilerDataSet.DiskShelfRow drDiskShelf, ref PortableModel model, PortableModel.StorageSystemRow drPMStorageSystem)
		{
			PortableModel.ShelfRow shelfRow;
			if (!drDiskShelf.IsShelfModelNull())
			{
				shelfRow = model.Shelf.NewShelfRow();
				shelfRow.StorageSystemId = drPMStorageSystem.StorageSystemId;
				shelfRow.StorageSystemRow = drPMStorageSystem;
				GaldaLor.Synergy.Data.DM.ShelfRow shelfRow1 = SynergyDataManager.getInstance.getDMShelf(this.ConvertShelfModelName(drDiskShelf.ShelfModel));
				if (shelfRow1 != null)
				{
					shelfRow.DM_ShelfId = shelfRow1.ShelfId;
					shelfRow.ImportedLocation = string.Concat(Conversions.ToString((uint)drDiskShelf.Cabinet), ":", Conversions.ToString((uint)drDiskShelf.CabinetSlot));
					shelfRow.DriveSlotCount = checked((int)Math.Round((double)drDiskShelf.Disks / (double)shelfRow1.DrivesPerCarrier));
					shelfRow.ImportedModelIdentifier = drDiskShelf.ShelfModel;
					GaldaLor.Synergy.Data.DM.DriveRow diskDrive = SynergyDataManager.getInstance.getDiskDrive(drDiskShelf.DiskType, shelfRow1, drPMStorageSystem.ImportedModel, drPMStorageSystem.ImportedOperatingSystemVersion);
					model.Shelf.AddShelfRow(shelfRow);
					int num = 1;
					checked
					{
						int disks1 = drDiskShelf.Disks;
						for (int i = num; i <= disks1; i++)
						{
							this.CreatePMDriveRow(drDiskShelf, ref model, shelfRow, diskDrive, i - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one system-level spare drive with no DriveModel or shelf for a VSeriesLUN disk,
		/// carrying the vendor and size_MB × 1024 as KiB, e.g. 102400 MB gives 104857600 KiB;
		/// import and RAID-group export recognize such drives by vendor and size.
		/// </summary>
		private void CreatePMLUNDriveRow(FilerDataSet.VSeriesLUNRow vseriesLUNRow, FilerDataSet.StorageSystemRow drStorageSystem, ref PortableModel model, PortableModel.StorageSystemRow drPMStorageSystem)
		{
			PortableModel.DiskDriveRow diskDriveRow;
			diskDriveRow = model.DiskDrive.NewDiskDriveRow();
			diskDriveRow.StorageSystemId = drStorageSystem.ClusterID;
			diskDriveRow.StorageSystemRow = drPMStorageSystem;
			diskDriveRow.ImportedVendor = vseriesLUNRow.Vendor;
			diskDriveRow.ImportedRightSizedCapacity_KiB = new decimal(checked(vseriesLUNRow.VSeriesLunONTAPSize_MB * (long)1024));
			diskDriveRow.Role = "spare";
			model.DiskDrive.AddDiskDriveRow(diskDriveRow);
		}

		/// <summary>
		/// Creates a spare drive in a portable shelf from a DM drive, copying name, speed and
		/// capacities; the shelf number is copied only when a design shelf is passed, and embedded
		/// shelves pass null.
		/// </summary>
		private void CreatePMDriveRow(FilerDataSet.DiskShelfRow drDiskShelf, ref PortableModel model, PortableModel.ShelfRow drPMDiskShelf, GaldaLor.Synergy.Data.DM.DriveRow dmDriveRow, int slot)
		{
			PortableModel.DiskDriveRow diskDriveRow;
			diskDriveRow = model.DiskDrive.NewDiskDriveRow();
			diskDriveRow.DM_DriveId = dmDriveRow.DriveId;
			diskDriveRow.ShelfId = drPMDiskShelf.ShelfId;
			diskDriveRow.ShelfRow = drPMDiskShelf;
			diskDriveRow.StorageSystemId = drPMDiskShelf.StorageSystemId;
			diskDriveRow.StorageSystemRow = drPMDiskShelf.StorageSystemRow;
			if (drDiskShelf != null)
			{
				diskDriveRow.ImportedShelfNumber = (int)drDiskShelf.ShelfID;
			}
			diskDriveRow.ImportedModelIdentifier = dmDriveRow.SDS_DriveName;
			diskDriveRow.ImportedDriveSpeed = dmDriveRow.DriveSpeed;
			diskDriveRow.ImportedPhysicalCapacity_KiB = dmDriveRow.HighPhysCapacity_KiB;
			diskDriveRow.ImportedRightSizedCapacity_KiB = dmDriveRow.RightSizedCapacity_KiB;
			diskDriveRow.Role = "spare";
			diskDriveRow.ShelfBay = slot;
			model.DiskDrive.AddDiskDriveRow(diskDriveRow);
		}

		/// <summary>
		/// Adds a portable RAID group, then assigns its drives from the system's unowned drives,
		/// one per counted disk. Normal drives match SDS_DriveName against the entry's disk size
		/// name; the first num1 become parity, the rest data. LUN entries match the
		/// Vendor_&lt;GiB&gt;GiB_Block name and always become data. First throws when no drive
		/// matches, which the caller reports.
		/// </summary>
		private void CreatePMRaidGroupRow(FilerDataSet.RaidGroupRow drRaidGroup, ref PortableModel model, PortableModel.AggregateRow drPMAggregate, int raidGroupNumber, int plexNumber)
		{
			checked
			{
				PortableModel.RaidGroupRow raidGroupRow;
				raidGroupRow = model.RaidGroup.NewRaidGroupRow();
				raidGroupRow.AggregateId = drPMAggregate.AggregateId;
				raidGroupRow.PlexNumber = plexNumber;
				raidGroupRow.RaidGroupNumber = raidGroupNumber;
				model.RaidGroup.AddRaidGroupRow(raidGroupRow);
				int num;
				int num1 = 0;
				num = 0;
				PortableModel.DiskDriveRow driveRow = null;
				string rAIDType = drRaidGroup.AggregateRow.RAIDType;
				if (Operators.CompareString(rAIDType, "RAID-DP", false) == 0)
				{
					num1 = 2;
				}
				else if (Operators.CompareString(rAIDType, "RAID4", false) == 0)
				{
					num1 = 1;
				}
				else
				{
					num1 = 0;
				}

				// Entries with the most disks go first, so parity falls to the majority type, e.g.
				// 12 disks of type A and 2 of type B with num1 2 make the first two A drives
				// parity.
				foreach (FilerDataSet.RaidGroupDisksRow raidGroupDisksRow in
					from disksRow in drRaidGroup.GetRaidGroupDisksRows()
					orderby disksRow.Disks descending
					select disksRow)
				{
					bool isLunPool = Operators.CompareString(WAFL.GetDiskType(raidGroupDisksRow.DiskSize), "LUN", false) == 0;
					int nNumDisk = raidGroupDisksRow.Disks;

					for (int i = 1; i <= nNumDisk; i++)
					{
						if (isLunPool)
						{
							// First attempt: rebuild each unowned LUN drive's name exactly as
							// import does, through getVSeriesLUNSizeMB and rounding to GiB, and
							// compare it with the entry.
							IEnumerable<PortableModel.DiskDriveRow> matchedLuns = from d in drPMAggregate.ControllerRow.StorageSystemRow.UnOwnedDiskDrives
																				  where d.DriveModel == null & !d.IsImportedVendorNull()
																				  where Operators.CompareString(raidGroupDisksRow.DiskSize, d.ImportedVendor + "_" + Conversions.ToString(Convert.ToInt64(WAFL.getVSeriesLUNSizeMB(Convert.ToInt64(decimal.Divide(d.ImportedRightSizedCapacity_KiB, 1024m)), "Block") / 1024.0)) + "GiB_Block", false) == 0
																				  select d;
							if (matchedLuns.Count() > 0)
							{
								driveRow = matchedLuns.First();
							}
							// Runs only while no drive has been picked in this call; compares the
							// "Vendor_<GiB>GiB_" prefix built from the unadjusted capacity, and
							// First throws if nothing matches.
							if (driveRow == null)
							{
								driveRow = (from d in drPMAggregate.ControllerRow.StorageSystemRow.UnOwnedDiskDrives
											where d.DriveModel == null & !d.IsImportedVendorNull()
											where raidGroupDisksRow.DiskSize.StartsWith(d.ImportedVendor + "_" + Conversions.ToString(Convert.ToInt64(decimal.Divide(decimal.Divide(d.ImportedRightSizedCapacity_KiB, 1024m), 1024m))) + "GiB_")
											select d).First();
							}
							// LUN drives are always data drives and never take a parity role.
							driveRow.Role = "data";
						}
						else
						{
							// First throws InvalidOperationException when no unowned drive has
							// this type name, which the caller turns into a warning.
							driveRow = drPMAggregate.ControllerRow.StorageSystemRow.UnOwnedDiskDrives.First(d => Operators.CompareString(d.DriveModel.SDS_DriveName, raidGroupDisksRow.DiskSize, false) == 0);
							if (num < num1)
							{
								driveRow.Role = "parity";
								num = num + 1;
							}
							else
							{
								driveRow.Role = "data";
							}
						}
						// Links the drive to the group, the aggregate's controller and the
						// plex-numbered pool; the same drive row may be set again if picked twice.
						driveRow.RaidGroupId = raidGroupRow.RaidGroupId;
						driveRow.OwningControllerId = drPMAggregate.ControllerRow.ControllerId;
						driveRow.ControllerRow = drPMAggregate.ControllerRow;
						driveRow.RaidGroupRow = raidGroupRow;
						driveRow.Pool = plexNumber;
					}
				}
			}
		}

		/// <summary>
		/// Appends "local_syncmirror=yes" once for each filer with at least one sync-mirrored
		/// aggregate; the break ends only the inner loop, and with no mirrored aggregate the result
		/// is empty.
		/// </summary>
		private string GetControllerCommaDelimitedLicenses(FilerDataSet.StorageSystemRow drSystem)
		{
			string str = "";
			checked
			{
				FilerDataSet.FilerRow[] filerRows = drSystem.GetFilerRows();
				for (int i = 0; i < filerRows.Length; i++)
				{
					FilerDataSet.FilerRow filerRow = filerRows[i];
					FilerDataSet.AggregateRow[] aggregateRows = filerRow.GetAggregateRows();
					int j = 0;
					while (j < aggregateRows.Length)
					{
						FilerDataSet.AggregateRow aggregateRow = aggregateRows[j];
						if (aggregateRow.IsSyncMirroredNull() || !aggregateRow.SyncMirrored)
						{
							j++;
						}
						else
						{
							str = string.Concat(str, "local_syncmirror=yes");
							break;
						}
					}
				}
			}
			return str;
		}
	}
}
