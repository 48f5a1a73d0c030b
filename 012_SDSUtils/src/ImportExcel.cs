/*
 * Reads a storage design from a workbook with Aspose.Cells and merges it into the shared
 * FilerDataSet, creating new rows or editing existing ones that match by name. ImportDataFromExcel
 * walks the worksheets in workbook order and sends each known sheet to its Import method, which
 * turns the sheet into a DataTable and checks every row. A row is accepted only if its parent
 * exists in the dataset and was also imported earlier in the same run. The per-run ID lists and
 * Is…Imported flags record what earlier sheets added, so the sheet order in the workbook matters.
 * Rejected rows are collected by MessageLog and shown in one warning at the end. Importing a
 * controller also builds its default IP space, ports, network interfaces and vfiler0 record
 * through MakePorts and MakeVfiler0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Aspose.Cells;

namespace SDS_Utils
{
	//Utility class for importing and exporting excel files
	// This class uses Aspose.Cell.dll
	public class ImportExcel
	{
		//The excel workbook
		private Workbook objWorkbook;

		//Collection for messages
		private ArrayList arrMessage;

		//Collection of the filer Id in the filer table
		private ArrayList arrControllers;

		//Collection of the Raid group Ids
		private ArrayList arrAggregates;

		//Collection of the Initiator group Id
		private ArrayList arriGroups;

		//Collection of the Volume Ids
		private ArrayList arrFlexVol;

		//Collection of the Q Tree Ids
		private ArrayList arrQTree;

		//Collection of the Host table ids
		private ArrayList arrHost;

		/// <summary>
		/// Each flag turns true once at least one row of that kind has been added or edited.
		/// ImportDataFromExcel checks these flags to decide whether a dependent sheet is processed
		/// at all.
		/// </summary>
		private bool IsControllerImported = false;
		private bool IsDisksImported = false;
		private bool IsAggregateImported = false;
		private bool IsiGroupImported = false;
		private bool IsFlexVolImported = false;
		private bool IsHostImported = false;

		/// <summary>
		/// The dataset the caller passed in, changed in place. dbHelper wraps the same dataset and
		/// is used for the ID-by-name lookups.
		/// </summary>
		FilerDataSet filerDS;
		DBHelper dbHelper;

		/// <summary>
		/// The ref parameter is only read here: the reference is stored, and all changes go into
		/// the caller's dataset object.
		/// </summary>
		public ImportExcel(ref FilerDataSet filerDS)
		{
			objWorkbook = new Workbook();
			arrMessage = new ArrayList();
			arrControllers = new ArrayList();
			arrAggregates = new ArrayList();
			arriGroups = new ArrayList();
			arrFlexVol = new ArrayList();
			arrQTree = new ArrayList();
			arrHost = new ArrayList();
			this.filerDS = filerDS;
			this.dbHelper = new DBHelper(filerDS);
		}

		/// <summary>
		/// This function accepts the excel file name loads its data into the SDS using taking the Dataset as the param
		/// </summary>
		/// <param name="FileName">Excel File Name with Absolute path</param>
		public void ImportDataFromExcel(string FileName)
		{
			// Reinitialize the class variables.

			if (objWorkbook == null)
			{
				// This runs only when objWorkbook is null. The constructor always sets it, so on a
				// newly built instance the lists made there are used as they are.
				objWorkbook = new Workbook();
				arrMessage = new ArrayList();
				arrControllers = new ArrayList();
				arrAggregates = new ArrayList();
				arriGroups = new ArrayList();
				arrFlexVol = new ArrayList();
				arrQTree = new ArrayList();
				arrHost = new ArrayList();
			}

			// Times the whole import. The total is shown in seconds as ElapsedMilliseconds /
			// 1000.0, so 2350 ms shows as 2.35.
			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();
			try
			{
				//Open the excel file
				objWorkbook.Open(FileName);
				object Count = this.objWorkbook.Worksheets.Count;

				//Iterate through the worksheet
				IsControllerImported = false; IsAggregateImported = false; IsiGroupImported = false; IsFlexVolImported = false; IsHostImported = false;
				// Sheet names must match exactly, including case. A dependent sheet whose
				// prerequisite flag is still false gets no continue and simply reaches the end of
				// the loop, so it is skipped without any warning. For example, a Flexvol sheet
				// that comes before the Aggregate sheet is ignored. Sheets with other names are
				// ignored too.
				foreach (Worksheet ws in this.objWorkbook.Worksheets)
				{
					// In the worksheet the order of the columns should not matter, for all the cases the
					// we need to check the header and take the appropriate import
					if (ws.Name == "Controller")
					{
						// Controllers are always imported first when found, since almost every
						// other sheet except Host and HBA checks IsControllerImported.
						this.ImportControllers(ws);
						if (!IsControllerImported)
						{
							MessageLog("No Controller imported");
						}
						continue;
					}
					else if (ws.Name == "Disks")
					{
						// Disk shelves need only controllers. ImportDisks matches each row's
						// hostname against the controllers registered in arrControllers.
						if (IsControllerImported)
						{
							this.ImportDisks(ws);
							if (!IsDisksImported)
							{
								MessageLog("No Disk imported");
							}
							continue;
						}
					}
					else if (ws.Name == "Aggregate")
					{
						if (IsControllerImported)
						{
							this.ImportAggregate(ws);
							if (!IsAggregateImported)
							{
								MessageLog("No Aggregate imported");
							}
							continue;
						}
					}
					else if (ws.Name == "Flexvol")
					{
						//Check if controller and aggregates added
						if (IsControllerImported && IsAggregateImported)
						{
							// Volumes are placed on aggregates, so both earlier sheets must have
							// produced rows in this run.
							this.ImportFlexVol(ws);
							if (!IsFlexVolImported)
							{
								MessageLog("No FlexVol imported");
							}
							continue;
						}
					}
					else if (ws.Name == "Qtree")
					{
						//Check if controller Volume added
						if (IsControllerImported && IsAggregateImported && IsFlexVolImported)
						{
							// No warning is logged when nothing is imported from this sheet,
							// because the code keeps no Qtree flag.
							this.ImportQTree(ws);
							continue;
						}
					}
					else if (ws.Name == "iGroup")
					{
						//Check if controller added
						if (IsControllerImported)
						{
							this.ImportiGroup(ws);
							if (!IsiGroupImported)
							{
								MessageLog("No iGroup imported");
							}
							continue;
						}
					}
					else if (ws.Name == "LUN")
					{
						//Check if controller and Volume and Aggregates Added
						if (IsControllerImported && IsAggregateImported && IsFlexVolImported)
						{
							// LUNs need volumes. A qtree is optional for a LUN, so the Qtree sheet
							// is not a prerequisite here.
							this.ImportLUN(ws);
							continue;
						}
					}
					else if (ws.Name == "Host")
					{
						//Host groups can be added independent of the controllers etc.
						ImportHost(ws);
						// The Host sheet has no prerequisites. Its flag gates the HBA sheet below.
						if (!IsHostImported)
						{
							MessageLog("No Host imported");
						}
						continue;
					}
					else if (ws.Name == "HBA")
					{
						//Check if Hosts have been added before adding HBA's
						if (IsHostImported)
						{
							// HBAs attach to hosts registered in arrHost, so they are imported
							// only after a Host sheet has produced rows.
							ImportHBA(ws);
							continue;
						}
					}

				}

				//Show a message box if the process is completed
				string strMessage = "";
				// Every entry already ends in CRLF. The first entry is the header line that
				// MessageLog adds, so the concatenation reads as a header followed by one line per
				// rejected row.
				foreach (object objMessage in arrMessage)
				{
					string strMsg;

					strMsg = (string)objMessage;
					strMessage += strMsg;
				}
				stopWatch.Stop();
				// The completion box is always shown, even when rows were rejected. The warnings
				// follow in a second box.
				MessageBox.Show("Import completed in: " + (stopWatch.ElapsedMilliseconds / 1000.0), "Excel Import Completed", MessageBoxButtons.OK);
				if (strMessage != "")
				{
					MessageBox.Show(strMessage, "Warning(s)", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// Marks every added or edited row in the dataset as unchanged. This is reached
				// only when no exception escaped the import.
				filerDS.AcceptChanges();
			}
			catch (System.IO.IOException Ex)
			{
				// An IOException while opening or reading the workbook, for example when another
				// program holds the file open, ends the import here. Nothing is committed and no
				// warnings are shown.
				MessageBox.Show("Unable to read the file :" + FileName + ". If it is opened now, close it first and re-import it.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Information); //Error opening the existing file
			}
			catch (ArgumentException ArgEx)
			{

				// An ArgumentException comes, for example, from a DataRow indexer asked for a
				// column name the sheet header does not have, so a renamed or missing header ends
				// the whole import. Other exception types are not caught here and reach the
				// caller.
				MessageBox.Show("Invalid template for Importing SDS data, Please download the template from  Storage Design Studio -> Excel Import/Output -> Download Excel Import Template and re-import the data.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Information); //Invalid template for Importing SDS data
			}
		}

		/// <summary>
		/// The function reads the Controller from the sheet and adds it to the dataset
		/// </summary>
		/// <param name="sheet">Controller worksheet</param>
		private void ImportControllers(Worksheet sheet)
		{
			//Check if its only has the header and no data
			if (sheet.Cells.MaxDataRow == 1)
				return;

			//Convert the data from excel sheet to datatable for the ease of operation
			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			// ExportDataTable starts at the second row and second column, both zero-based index 1,
			// and uses that row as column names. MaxDataRow is the zero-based index of the last
			// row with data, so a value of 1 means a header row only. RowCount numbers data rows
			// from 1 for the messages and is not the spreadsheet row number.
			int RowCount = 1;
			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllerName = dr["Hostname"].ToString();
				// Cluster Partner is optional. An empty value makes a standalone controller, and
				// any name makes an HA pair with a second Filer row.
				string strClusterPartnerName = dr["Cluster Partner"].ToString();
				string strModel = dr["Model"].ToString();
				string strVersion = dr["ONTAP Version"].ToString();

				// Check if it has all the required values
				if (strControllerName != "" && strModel != "" && strVersion != "")
				{
					FilerDataSet.FilerRow fdrFiler;
					FilerDataSet.FilerRow fdrPartnerFiler = null;
					// An existing filer with the same hostname is edited instead of duplicated.
					// Only the first match is used.
					FilerDataSet.FilerRow[] arrow = (FilerDataSet.FilerRow[])filerDS.Filer.Select("HostName = '" + strControllerName + "'");
					FilerDataSet.StorageSystemRow drSS;
					//Check if this filer has been already added
					bool IsNew = false;
					// The platform row is kept for the partner's chassis placement further down.
					// The model is checked against PlatformModel separately below.
					GaldaLor.Synergy.Data.DM.PlatformModelRow platform = SynergyDataManager.getInstance.getGaldaLorPlatform(strModel);

					// When editing, the storage system row is found through the filer's ClusterID,
					// and both rows are put in edit mode. Their EndEdit calls come only on the
					// valid-model path.
					if (arrow.Length >= 1)
					{
						//Modify the filer
						fdrFiler = arrow[0];
						drSS = filerDS.StorageSystem.FindByClusterID(fdrFiler.ClusterID);
						drSS.BeginEdit();
						fdrFiler.BeginEdit();
						IsNew = false;
					}
					else
					{
						//Add a new Filer
						drSS = filerDS.StorageSystem.NewStorageSystemRow();
						fdrFiler = filerDS.Filer.NewFilerRow();
						IsNew = true;
					}
					GaldaLor.Synergy.Data.DM DM = SynergyDataManager.getInstance.getDM();
					// Rejects models that have no PlatformModel row. The row is then logged and
					// skipped, and new rows made above are never added to their tables.
					int count = DM.PlatformModel.Select("Name = '" + strModel + "'").Length;
					if (count == 0)
					{
						MessageLog("Tab 'Controller' Row(" + RowCount + ")-> Model " + strModel + " does not exists in the system");
					}
					else
					{
						bool IsHa = (strClusterPartnerName != "" ? true : false);

						//Make the controller
						if (IsHa)
						{
							if (IsNew)
								//Make a new filer for cluster partner
								fdrPartnerFiler = filerDS.Filer.NewFilerRow();
							else
								fdrPartnerFiler = filerDS.Filer.FindByFilerID(drSS.PartnerFilerID);

							drSS.Clustered = true;
							// ClusterName joins both hostnames. For example, "n1" with partner
							// "n2" gives "n1/n2".
							drSS.ClusterName = strControllerName + "/" + strClusterPartnerName;
						}
						else
						{
							drSS.Clustered = false;
							drSS.ClusterName = strControllerName;
						}

						//Set the fields
						drSS.Model = strModel;
						drSS.ONTAPVersion = strVersion;
						// For cluster "n1/n2", model "M1" and version "v1", the tooltip is "n1/n2
						// (M1HA) - v1". A standalone system gives "n1 (M1) - v1".
						drSS.ToolTip = drSS.ClusterName + " (" + drSS.Model + (IsHa ? "HA)" : ")") + " - " + strVersion;

						//Assign the unique cluster id for the two controllers
						uint New = System.Convert.ToUInt32(drSS.ClusterID);

                        //Assign the ID for primary controller
                        uint uiFilerIdPrimary = System.Convert.ToUInt32(fdrFiler.FilerID);
                        // The cluster ID above and this filer ID are read from the rows before
                        // they are added to their tables. The code relies on new rows already
                        // carrying these IDs at this point.
                        drSS.PrimaryFilerID = (int) uiFilerIdPrimary;

                        uint uiFilerIdPartner = 0;
						//Check if its an HA pair
						if (IsHa)
						{
							// Supplies a partner row when an existing system that was standalone
							// now has a partner name.
							if (fdrPartnerFiler == null) fdrPartnerFiler = filerDS.Filer.NewFilerRow();
                            uiFilerIdPartner = (uint)fdrPartnerFiler.FilerID;
							drSS.PartnerFilerID = (int) uiFilerIdPartner;
						}
						// The storage system row is added, or its edit ends, before the filer rows
						// that carry its ClusterID are written.
						if (IsNew)
						{
							filerDS.StorageSystem.AddStorageSystemRow(drSS);
						}
						else
						{
							drSS.EndEdit();
						}

						//Add the FilerRecords
						fdrFiler.Hostname = strControllerName;
						fdrFiler.ClusterPartner = strClusterPartnerName;
						fdrFiler.Clustered = IsHa;
						fdrFiler.Model = strModel;
						fdrFiler.ONTAPVersion = strVersion;
						fdrFiler.ClusterID = (int) New;
						// The primary controller is always placed in cabinet "1" at slot 18.
						fdrFiler.Cabinet = Convert.ToString(1);
						fdrFiler.CabinetSlot = 18;
						fdrFiler.SoftwareDiskOwnership = IsHa;
						if (IsNew)
						{
							filerDS.Filer.AddFilerRow(fdrFiler);
						}
						else
						{
							fdrFiler.EndEdit();
						}

						//Add the filer id to the collection
						arrControllers.Add((int) uiFilerIdPrimary);
						IsControllerImported = true;

						//Make the ports and vifs
						this.MakePorts(fdrFiler);

						//Make the vfiler0 record
						this.MakeVfiler0(fdrFiler);

						if (IsHa)
						{
							fdrPartnerFiler.Hostname = strClusterPartnerName;
							fdrPartnerFiler.ClusterPartner = strControllerName;
							fdrPartnerFiler.Clustered = IsHa;
							fdrPartnerFiler.Model = strModel;
							fdrPartnerFiler.ONTAPVersion = strVersion;
							fdrPartnerFiler.ClusterID = (int)New;
							// Controllers taller than three rack units put the partner in cabinet
							// "2" at slot 18. Otherwise the partner shares cabinet "1", at slot 0
							// when the chassis holds more than one controller and at slot 21 when
							// it does not. For example, a five-unit model puts the partner in
							// cabinet "2".
							if (dbHelper.GetControllerRackUnits(strModel) > 3)
							{
								fdrPartnerFiler.Cabinet = Convert.ToString(2);
								fdrPartnerFiler.CabinetSlot = 18;
							}
							else
							{
								fdrPartnerFiler.Cabinet = Convert.ToString(1);
								if (platform.ControllerCountPerChassis > 1)
									fdrPartnerFiler.CabinetSlot = 0;
								else
									fdrPartnerFiler.CabinetSlot = 21;
							}
							fdrPartnerFiler.SoftwareDiskOwnership = IsHa;
							if (IsNew || fdrPartnerFiler.RowState == DataRowState.Detached)
							{
								filerDS.Filer.AddFilerRow(fdrPartnerFiler);
							}
							else
							{
								fdrPartnerFiler.EndEdit();
							}
							// The partner is registered as well, so later sheets may refer to
							// either hostname of the pair.
							arrControllers.Add((int) uiFilerIdPartner);
							this.MakePorts(fdrPartnerFiler);
							//Add the Vfiler0 record only if this is the actual vfiler0 of the
							//partner
							this.MakeVfiler0(fdrPartnerFiler);
						}
					}

				}
				else
				{
					// Lists every missing required field in one message. For example, a row with
					// empty Model and Version gives "Tab 'Controller' Row(3)-> 'Model' 'ONTAP
					// Version' is missing".
					MessageLog("Tab 'Controller' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strModel == "" ? "'Model' " : "") + (strVersion == "" ? "'ONTAP Version' " : "") + "is missing");
				}
				// The counter grows once per data row, whether the row was accepted or not, so
				// message numbers stay in step with the data rows.
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// The function reads the Disks Sheet and creates DiskDrive objects
		/// </summary>
		/// <param name="sheet"></param>
		private void ImportDisks(Worksheet sheet)
		{
			// If the worksheet has only header exit the function
			if (sheet.Cells.MaxDataRow == 1)
				return;

			//Convert the excel sheet contents to datatable
			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);

			//This number is to display in case of any errors
			int RowCount = 1;

			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllerName = dr["Controller"].ToString();
				string strDiskSize = dr["Disk Size"].ToString();
				string DiskShelfType = dr["Shelf Type"].ToString();
				string NoOfShelves = dr["Number of Shelves"].ToString();
				string DiskPerShelf = dr["Disks Per Shelf"].ToString();

				// Check if it has all the required values
				if (strControllerName != "" && strDiskSize != "" && DiskShelfType != "" && NoOfShelves != "" && DiskPerShelf != "")
				{
					// Each row passes two checks. The hostname must exist in the dataset
					// ("system"), and its ID must have been registered by the Controller sheet in
					// this run ("spreadsheet").
					if (filerDS.Filer.Select("HostName = '" + strControllerName + "'").Length > 0)
					{
						//Get the ID
						int ID = this.dbHelper.GetFilerIDbyHostname(strControllerName);
						//Check against Collection
						if (this.arrControllers.Contains(ID))
						{
							//If everything is fine, add the disks
							try
							{
								// Any exception inside this try, such as a non-numeric shelf count
								// or disks-per-shelf value, drops the row with a warning.
								// Shelves already added for that row stay added.
								Int64 noShelves = 0;
								FilerDataSet.DiskShelfRow drDiskShelf;
								DataView dvDiskDrive = new System.Data.DataView();

								FilerDataSet.FilerRow FDR;
								FDR = filerDS.Filer.FindByFilerID(ID);

								// Gets the drives offered for this controller's model, ONTAP
								// version and shelf type. The Disk Size cell is then compared with
								// their names.
								dvDiskDrive = SynergyDataManager.getInstance.getDiskDriveDataViewByShelf(FDR.Model, FDR.ONTAPVersion, DiskShelfType);
								dvDiskDrive.RowFilter = "SDS_DriveName not like '144SAS'";
								bool DiskSuppportedF = false;
	                            // The Disk Size cell must equal an SDS_DriveName value exactly.
	                            // Case and spacing count.
	                            foreach (DataRowView dvDR in dvDiskDrive)
	                            {
	                                if (dvDR["SDS_DriveName"].ToString() == strDiskSize)
	                                {
	                                    DiskSuppportedF = true;
	                                }
	                            }
								// The checks run in order and only the first failure is logged.
								// The shelf support checks through ASPEN_Util cover four shelf
								// types only, so any other shelf type passes once its disk size
								// matches.
								if (!DiskSuppportedF)
								{
									MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " Disk Size does not match with " + DiskShelfType + " Shelf");
								}
								//The platform does not support this DiskShelf model Type, skip this one
								else if (DiskShelfType == "DS4243" && !ASPEN_Util.IsDS4243Controller(filerDS.StorageSystem.FindByClusterID(filerDS.Filer.FindByFilerID(ID).ClusterID)))
								{
									MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not support DS4243 controller, " + strDiskSize + " could not import");
								}
								else if (DiskShelfType == "DS2246" && !ASPEN_Util.IsDS2246Controller(filerDS.StorageSystem.FindByClusterID(filerDS.Filer.FindByFilerID(ID).ClusterID)))
								{
									MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not support DS2246 controller, " + strDiskSize + " could not import");
								}
								else if (DiskShelfType == "DS4486" && !ASPEN_Util.IsDS4486Controller(filerDS.StorageSystem.FindByClusterID(filerDS.Filer.FindByFilerID(ID).ClusterID)))
								{
									MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not support DS4486 controller, " + strDiskSize + " could not import");
								}
	                            else if (DiskShelfType == "DS4246" && !ASPEN_Util.IsDS4246Controller(filerDS.StorageSystem.FindByClusterID(filerDS.Filer.FindByFilerID(ID).ClusterID)))
	                            {
	                                MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not support DS4246 controller, " + strDiskSize + " could not import");
	                            }
								else
								{
									// Adds one DiskShelf row per shelf, all on the filer's
									// ClusterID, so both controllers of a pair share them. For
									// example, "Number of Shelves" 3 with 24 disks per shelf gives
									// three rows, each with Disks = 24. Cabinet, slot and ShelfID
									// start at 0.
									noShelves = Convert.ToInt64(NoOfShelves);
									for (Int64 i = 1; i <= noShelves; i++)
									{
										drDiskShelf = filerDS.DiskShelf.NewDiskShelfRow();

										drDiskShelf.DiskType = strDiskSize;
										drDiskShelf.Disks = Convert.ToUInt16(DiskPerShelf);
										drDiskShelf.ShelfModel = DiskShelfType;
										drDiskShelf.Cabinet = 0;
										drDiskShelf.CabinetSlot = 0;
										drDiskShelf.ShelfID = 0;
										drDiskShelf.ClusterID = filerDS.Filer.FindByFilerID(ID).ClusterID;

										filerDS.DiskShelf.AddDiskShelfRow(drDiskShelf);
									}
									// Commits the DiskShelf table right away after each accepted
									// row, apart from the final AcceptChanges in
									// ImportDataFromExcel.
									filerDS.DiskShelf.AcceptChanges();
									IsDisksImported = true;

								}
							}

							catch (Exception ex)
							{
								MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " shelves could not be imported");
							}
						}
						else
						{
							// The hostname is in the dataset but was not imported from the
							// Controller sheet in this run.
							MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the spreadsheet");
						}
					}
					else
					{
						MessageLog("Tab 'Disks' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the system");
					}
				}
                else
                {
                    MessageLog("Tab 'Disks' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strDiskSize == "" ? "'Disk Size' " : "") + (DiskShelfType == "" ? "'Shelf Type' " : "") + (NoOfShelves == "" ? "'Number of Shelves' " : "") + (DiskPerShelf == "" ? "'Disks Per Shelf' " : "") + "is missing");

                }
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// The function reads the Aggregate Sheet and creates the Aggregate objects
		/// </summary>
		/// <param name="sheet">Aggregate worksheet</param>
		private void ImportAggregate(Worksheet sheet)
		{
			//If there is only header return
			if (sheet.Cells.MaxDataRow == 1)
				return;

			//Convert the excel sheet contents to datatable
			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);

			//This number is to display in case of any errors
			int RowCount = 1;
			// These are declared outside the loop and reassigned for every row. The missing-fields
			// message at the end of each pass reads the current row's values.
			string strControllerName;
			string strAggregateName;
			string strNumberOfDisks;
			string strRaidType;
			string strDiskSize;
			string strRGSize;
			string strSnapReserve;
			string strSnapLock;
			string strSyncMirrored;
			SpaceCalculator strDiskSizeGB;
			int ID;
			int AGGRID;

			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				strControllerName = dr["Controller"].ToString();
				strAggregateName = dr["Aggregate Name"].ToString();
				strNumberOfDisks = dr["Disk Count"].ToString();
				strRaidType = dr["Raid Type"].ToString();
				strDiskSize = dr["Disk Size"].ToString();
				strRGSize = dr["RG Size"].ToString();
				strSnapReserve = dr["Snap Reserve %"].ToString();
				strSnapLock = dr["SnapLock"].ToString();
				strSyncMirrored = dr["SyncMirrored"].ToString();

				// Check if it has all the required values
				if (strControllerName != "" && strAggregateName != "" && strDiskSize != "" && strNumberOfDisks != "" && strRaidType != "" && strRGSize != "")
				{
					if (filerDS.Filer.Select("HostName = '" + strControllerName + "'").Length > 0)
					{
						//Get the ID
						ID = dbHelper.GetFilerIDbyHostname(strControllerName);
						if (this.arrControllers.Contains(ID))
						{
							strAggregateName = dr["Aggregate Name"].ToString();

							int iDisks;
							int iRGSize;
							if (!Int32.TryParse(strNumberOfDisks, out iDisks) || !Int32.TryParse(strRGSize, out iRGSize))
							{
								MessageLog("Tab 'Aggregate' Row(" + RowCount + ")-> 'Disk Count' or 'RG Size' is not a number");
								RowCount = RowCount + 1;
								continue;
							}

							//Check if this aggregate is modification
							FilerDataSet.AggregateRow[] arrow = (FilerDataSet.AggregateRow[])this.filerDS.Aggregate.Select("Name = '" + strAggregateName + "' ANd FilerId = " + ID);
							FilerDataSet.AggregateRow drAggregate;
							bool bNew = false;
							// An aggregate is matched by name and FilerId. When editing, its RAID
							// groups are deleted and the deletions committed straight away, so the
							// groups rebuilt below replace them and are not added next to them.
							if (arrow.Length == 0)
							{
								//This is a new Aggregate
								drAggregate = this.filerDS.Aggregate.NewAggregateRow();
								bNew = true;
							}
							else
							{
								//Modifying an existing filer
								drAggregate = arrow[0];

								//Remove the existing raid groups
								foreach (FilerDataSet.RaidGroupRow drOldRaidGrp in drAggregate.GetRaidGroupRows())
									drOldRaidGrp.Delete();
								filerDS.RaidGroup.AcceptChanges();

								drAggregate.BeginEdit();
							}

							//set the fields
							drAggregate.FilerID = ID;
							drAggregate.Name = strAggregateName;
							// Disk Count and RG Size were checked as numbers above, before any
							// RAID groups were removed.
							drAggregate.Disks = iDisks;
							drAggregate.DiskType = strDiskSize;
							drAggregate.RAIDType = strRaidType;
							drAggregate.RGSize = iRGSize;
							drAggregate.AdvRGLayout = false;
							// The optional Snap Reserve, SnapLock and SyncMirrored columns change
							// the row only when filled. On an edited aggregate, blank cells keep
							// the earlier values.
							if (strSnapReserve != "")
							{
								//take the converted value of the snap reserve
								drAggregate.SnapReserve = Convert.ToInt16(dr["Snap Reserve %"]);
							}
							if (strSnapLock != "")
							{
								drAggregate.SnapLock = strSnapLock;
							}
							if (strSyncMirrored != "")
							{
								// Only the exact text "Y" sets SyncMirrored to true. Any other
								// non-empty value, including "y" or "Yes", sets it to false.
								drAggregate.SyncMirrored = (strSyncMirrored == "Y" ? true : false);
							}
							// The usable size comes from SpaceCalculator.AggrUsableSize, is
							// divided by 1024, rounded to a whole number and stored as text. For
							// example, 2048000 becomes "2000 GiB".
							strDiskSizeGB = new SpaceCalculator(filerDS);

							//calculate the usable size of the aggregate
							drAggregate.UsableSize = String.Format("{0:F0} GiB", Convert.ToInt64(Convert.ToDouble(strDiskSizeGB.AggrUsableSize(drAggregate)) / 1024));
							try
							{
								// The flag is set before the row is added, so the Flexvol sheet is
								// let through even if the add below throws.
								IsAggregateImported = true;
								if (bNew)
								{
									this.filerDS.Aggregate.AddAggregateRow(drAggregate);
								}
								else
								{
									drAggregate.EndEdit();
								}

								//Make the initial Number of RG's
								int NoOfRegroup = drAggregate.Disks / drAggregate.RGSize;
								// The number of RAID groups is Disks divided by RGSize, rounded
								// up. For example, 50 disks with RG Size 16 give 3 full groups
								// plus 1 for the remainder, so 4 in total. An RG Size of 0 throws
								// here, and the catch below leaves the aggregate without groups.
								if ((drAggregate.Disks % drAggregate.RGSize) > 0)
									NoOfRegroup = NoOfRegroup + 1;

								//get the ONTAP size of the Disks
								long ontapSize = WAFL.helperGetDiskOntapSize_GB(drAggregate.DiskType, filerDS, drAggregate.FilerRow.ClusterID);

								// Creates one RaidGroup row with a matching RaidGroupDisks row per
								// group, each committed at once. The group IDs are read back from
								// the rows just added.
								for (int i = 0; i <= (NoOfRegroup - 1); i++)
								{
									FilerDataSet.RaidGroupRow drRaidGrp = filerDS.RaidGroup.NewRaidGroupRow();

									drRaidGrp.AggregateID = drAggregate.AggregateID;
									drRaidGrp.ONTAPSizeGB = ontapSize;
									drRaidGrp.RGSize = drAggregate.RGSize;

									filerDS.RaidGroup.AddRaidGroupRow(drRaidGrp);

									FilerDataSet.RaidGroupDisksRow drRaidGrpDisks = filerDS.RaidGroupDisks.NewRaidGroupDisksRow();
									drRaidGrpDisks.RAIDGroupID = drRaidGrp.RAIDGroupID;
									drRaidGrpDisks.DiskSize = drAggregate.DiskType;
									// Every group gets RGSize disks except the last, which gets
									// what is left. Tracing 50 disks with RG Size 16: i=0 gives
									// 16, i=1 gives 16, i=2 gives 16 (18 > 16), and i=3 gives 50 -
									// 48 = 2.
									if ((drAggregate.Disks - i * drAggregate.RGSize) > drAggregate.RGSize)
										drRaidGrpDisks.Disks = (short)drAggregate.RGSize;
									else
										drRaidGrpDisks.Disks = (short)(drAggregate.Disks - i * drAggregate.RGSize);
									filerDS.RaidGroupDisks.AddRaidGroupDisksRow(drRaidGrpDisks);
									drRaidGrp.AcceptChanges();
									drRaidGrpDisks.AcceptChanges();
								}
							}
							catch (Exception ex)
							{
								MessageLog("Tab 'Aggregate' Row(" + RowCount + ")-> Aggregate " + strAggregateName + " RAID groups could not be created");
								RowCount = RowCount + 1;
								continue;
							}

							// The aggregate ID is registered only when the try above succeeded.
							AGGRID = drAggregate.AggregateID;
							this.arrAggregates.Add(AGGRID);
						}
						else
						{
							MessageLog("Tab 'Aggregate' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the spreadsheet");
						}
					}
					else
					{
						MessageLog("Tab 'Aggregate' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'Aggregate' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strAggregateName == "" ? "'Aggregate name' " : "") + (strDiskSize == "" ? "'Disk Size' " : "") + (strNumberOfDisks == "" ? "'Disk Count' " : "") + (strRaidType == "" ? "'Raid Type' " : "") + (strRGSize == "" ? "'RG Size' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// Fucntion to import the Flex volume from the sheet and convert them to objects of Vol class
		/// </summary>
		/// <param name="sheet">Flexvol worksheet</param>
		private void ImportFlexVol(Worksheet sheet)
		{
			//if only header exit the function
			if (sheet.Cells.MaxDataRow == 1)
				return;

			// The same header layout applies as in ImportControllers: the header is on the second
			// row, the data starts in the second column, and a sheet with a header only is
			// skipped.
			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;
			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllername = dr["Controller"].ToString();

				string strAggregateName = dr["Aggregate"].ToString();
				string strVolumeName = dr["Volume Name"].ToString();
				string strVolumeSize = dr["Volume Size (GB)"].ToString();
				string strVolumeSizeUnit = dr["Unit"].ToString();
				string strSnapReserve = dr["Snap Reserve %"].ToString();
				string strSecurityStyle = dr["SecurityStyle"].ToString();
				// The column name ends with a space and must match the sheet header exactly.
				// Otherwise the DataRow indexer throws and the import stops with the
				// invalid-template message.
				string strFracReserve = dr["Fractional Reserve % "].ToString();
				string strSpaceGuaran = dr["Space Guarantee"].ToString();
				string strSnapSchedule = dr["Snapshot Schedule"].ToString();
				string strDedupe = dr["De-Dupe"].ToString();
				string strDedupeSchedule = dr["SIS Schedule"].ToString();
				string strVolumepreset = dr["Volume Preset"].ToString();

				// Check if it has all the required values
				if (strControllername != "" && strAggregateName != "" && strVolumeName != "" && strVolumeSize != "" && strVolumeSizeUnit != "")
				{
					if (filerDS.Filer.Select("HostName = '" + strControllername + "'").Length > 0)
					{
						// The name check searches aggregates on any filer. The ID lookup below
						// resolves the aggregate on this controller only.
						if (filerDS.Aggregate.Select("Name = '" + strAggregateName + "'").Length > 0)
						{
							//Get the Filer Id
							int FilerID = dbHelper.GetFilerIDbyHostname(strControllername);

							if (arrControllers.Contains(FilerID))
							{
								//fiters are loaded, now check for aggregate
								int AggrID = (int)this.dbHelper.GetAggregateIDByName(strControllername, strAggregateName);
								// Accepts only aggregates created or edited by the Aggregate sheet
								// in this run.
								if (arrAggregates.Contains(AggrID))
								{
									FilerDataSet.FlexVolRow drFlexVol;
									bool bNew = false;

									//Check if its already in the dataset
									if (filerDS.FlexVol.Select("Name = '" + strVolumeName + "' ANd FilerId = " + FilerID).Length == 0)
									{
										//New collection item
										drFlexVol = filerDS.FlexVol.NewFlexVolRow();
										bNew = true;
									}
									else
									{
										//Modification
										drFlexVol = (FilerDataSet.FlexVolRow)filerDS.FlexVol.Select("Name = '" + strVolumeName + "' ANd FilerId = " + FilerID)[0];
										drFlexVol.BeginEdit();
									}

									drFlexVol.Name = strVolumeName;
									drFlexVol.FilerID = FilerID;
									drFlexVol.AggregateID = AggrID;
									// A unit containing "i", such as "GiB", keeps the typed size
									// and stores the label returned by
									// ASPEN_Util.GetBase10UnitLabel. Other units keep their label
									// and convert the size through GetBase2Value. For example, 100
									// "GB" gives round(100e9 / 1073741824) = 93.
									if (strVolumeSizeUnit.Contains("i"))
									{
										drFlexVol.Unit = ASPEN_Util.GetBase10UnitLabel(strVolumeSizeUnit);
										drFlexVol.Size = Convert.ToInt64(strVolumeSize);
									}
									else
									{
										drFlexVol.Unit = strVolumeSizeUnit;
										drFlexVol.Size = GetBase2Value(Convert.ToInt64(strVolumeSize), strVolumeSizeUnit);
									}
									// A size of 0 makes the volume auto-sized. This includes units
									// other than MB, GB and TB, because GetBase2Value returns 0
									// for those.
									if (drFlexVol.Size == 0)
									{
										drFlexVol.AutoSize = true;
									}
									else
									{
										drFlexVol.AutoSize = false;
									}

									// The percentage is stored as a fraction, so 20 becomes 0.2.
									if (strSnapReserve != "")
									{
										drFlexVol.SnapReserve = Convert.ToDouble(strSnapReserve) / 100.0;
									}
									else
									{
										// A blank reserve is set to "0" so the usable-space
										// formula on the next line can convert it. That formula
										// uses the size as typed, before any unit conversion. For
										// example, 100 with a 20% reserve gives 80.
										strSnapReserve = Convert.ToString(0);
									}

									//Calculate the usable space
									drFlexVol.UsableSpace = System.Convert.ToUInt64(Math.Round(Convert.ToInt64(strVolumeSize) * (1 - (Convert.ToDouble(strSnapReserve) / 100.0))));
									drFlexVol.SecurityStyle = strSecurityStyle;
									if (strFracReserve != "")
									{
										// Unlike snap reserve, the fractional reserve is stored as
										// typed and is not divided by 100.
										drFlexVol.FractionalReserve = Convert.ToDouble(strFracReserve);
									}
									// Volumes are assigned to the filer's vfiler0, which
									// MakeVfiler0 created during the controller import.
									drFlexVol.vFilerID = (int)this.dbHelper.GetVfiler0ID(drFlexVol.FilerID);
									if (strSpaceGuaran != "")
									{
										SetSpaceGuarantee(ref drFlexVol, strSpaceGuaran);
									}
									// A schedule that fails to parse is reported, but the volume
									// is still imported without it.
									if ((strSnapSchedule != "") && !SetSnapSched(ref drFlexVol, strSnapSchedule))
									{
										MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> System can not retrieve Snap Schedule information");
									}
									// Only the exact text "Yes" turns deduplication on. Other
									// values leave SIS as it was, so an edited volume keeps an
									// earlier setting.
									if (strDedupe == "Yes")
									{
										drFlexVol.SIS = true;
									}
									if (drFlexVol.SIS && (strDedupeSchedule != ""))
									{
										drFlexVol.SIS_Schedule = strDedupeSchedule;
									}
									if (strVolumepreset != "")
									{
										// This runs after AggregateID is set, because
										// SetVolumePreset reads the volume's AggregateRow for
										// non-root presets.
										SetVolumePreset(ref drFlexVol, strVolumepreset);
									}
									try
									{
										if (bNew)
										{
											filerDS.FlexVol.AddFlexVolRow(drFlexVol);
										}
										else
										{
											drFlexVol.EndEdit();
										}
										// Unlike the Aggregate flag, this flag is set only after
										// the add or EndEdit succeeds. The volume ID is
										// registered after the catch only on success.
										IsFlexVolImported = true;
									}
									catch (Exception ex)
									{
										MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> Volume " + strVolumeName + " could not be imported");
										RowCount = RowCount + 1;
										continue;

									}

									//Add things to Volume Collections
									arrFlexVol.Add(drFlexVol.FlexVolID);
								}
								else
								{
									MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> Aggregate " + strAggregateName + " does not exists in the spreadsheet");
								}
							}
							else
							{
								MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> Controller " + strControllername + " does not exists in the spreadsheet");
							}
						}
						else
						{
							MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> Aggregate " + strAggregateName + " does not exists in the system");
						}
					}
					else
					{
						MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> Controller " + strControllername + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'FlexVol' Row(" + RowCount + ")-> " + (strControllername == "" ? "'Controller' " : "") + (strAggregateName == "" ? "'Aggregate name' " : "") + (strVolumeName == "" ? "'Volume Name' " : "") + (strVolumeSize == "" ? "'Volume Size' " : "") + (strVolumeSizeUnit == "" ? "'Unit' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// Function to import the Q Tree from the sheet and create objects of the Qtree class
		/// </summary>
		/// <param name="sheet">QTree worksheet</param>
		private void ImportQTree(Worksheet sheet)
		{
			if (sheet.Cells.MaxDataRow == 1)
				return;

			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;

			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllerName = dr["Controller"].ToString();
				string strVolumeName = dr["Volume"].ToString();
				string strQTreeName = dr["Qtree Name"].ToString();
				string strQTreeSecurity = dr["Qtree Security"].ToString();

				// Check if it has all the required values
				if (strControllerName != "" && strVolumeName != "" && strQTreeName != "" && strQTreeSecurity != "")
				{
					if (filerDS.Filer.Select("HostName = '" + strControllerName + "'").Length > 0)
					{
						// The volume name is first checked across all filers. GetVolumeIDbyName
						// then resolves it on this controller.
						if (filerDS.FlexVol.Select("Name = '" + strVolumeName + "'").Length > 0)
						{
							int FilerID = dbHelper.GetFilerIDbyHostname(strControllerName);

							if (arrControllers.Contains(FilerID))
							{
								int VolID = (int)this.dbHelper.GetVolumeIDbyName(FilerID, strVolumeName);

								if (arrFlexVol.Contains(VolID))
								{
									dbHelper.CheckForNameCollision(VolID, SDS_Globals.NodeType.FlexVolume, strQTreeName, SDS_Globals.NodeType.Qtree);

									FilerDataSet.QtreeRow drQtree;
									bool bNew = false;

									// A name collision with a qtree already in this volume means
									// that qtree is edited. Otherwise a new qtree row is made.
									if (dbHelper.CheckForNameCollision(VolID, SDS_Globals.NodeType.FlexVolume, strQTreeName, SDS_Globals.NodeType.Qtree))
									{
										//Edit
										int QtreeID = (int)this.dbHelper.GetQtreeIDByName(FilerID, VolID, strQTreeName);
										drQtree = filerDS.Qtree.FindByQtreeID(QtreeID);
										drQtree.BeginEdit();
									}
									else
									{
										drQtree = filerDS.Qtree.NewQtreeRow();
										bNew = true;
									}

									drQtree.Name = strQTreeName;
									drQtree.FilerID = FilerID;
									drQtree.VolumeID = VolID;
									drQtree.SecurityStyle = strQTreeSecurity;
									try
									{
										if (bNew)
										{
											filerDS.Qtree.AddQtreeRow(drQtree);
										}
										else
										{
											drQtree.EndEdit();
										}
									}
									catch (Exception ex)
									{

									}
									// Registered qtree IDs let LUN rows that name this qtree pass
									// the "exists in the spreadsheet" check.
									arrQTree.Add(drQtree.QtreeID);
								}
								else
								{
									MessageLog("Tab 'QTree' Row(" + RowCount + ")-> Volume " + strVolumeName + " does not exists in the spreadsheet");
								}
							}
							else
							{
								MessageLog("Tab 'QTree' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the spreadsheet");
							}
						}
						else
						{
							MessageLog("Tab 'QTree' Row(" + RowCount + ")-> Volume " + strVolumeName + " does not exists in the system");
						}
					}
					else
					{
						MessageLog("Tab 'QTree' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'QTree' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strVolumeName == "" ? "'Volume name' " : "") + (strQTreeName == "" ? "'QTree Name' " : "") + (strQTreeSecurity == "" ? "'QTree Security' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// Function to import the Initiators groups from the spreadsheet and convert them to objects
		/// </summary>
		/// <param name="sheet">iGroup worksheet</param>
		private void ImportiGroup(Worksheet sheet)
		{
			if (sheet.Cells.MaxDataRow == 1)
				return;

			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;

			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllerName = dr["Controller"].ToString();
				string strGroupname = dr["iGroup Name"].ToString();
				string strGroupOStype = dr["OS Type"].ToString();
				string strGroupType = dr["iGroup Type"].ToString();
				string strGroupALUA = dr["ALUA"].ToString();

				// Check if it has all the required values
				if (strControllerName != "" && strGroupname != "" && strGroupOStype != "")
				{
					if (filerDS.Filer.Select("HostName = '" + strControllerName + "'").Length > 0)
					{
						//Get the filer id
						int ID = dbHelper.GetFilerIDbyHostname(strControllerName);

						if (arrControllers.Contains(ID))
						{
							//check for Modification or Edition
							FilerDataSet.iGroupRow[] arrow = (FilerDataSet.iGroupRow[])filerDS.iGroup.Select("Name = '" + strGroupname + "' ANd FilerId = " + ID);
							FilerDataSet.iGroupRow drGroup;
							bool bNew = false;

							// An iGroup is matched by name and FilerId. An existing group is
							// edited in place.
							if (arrow.Length == 0)
							{
								//New Row
								drGroup = filerDS.iGroup.NewiGroupRow();
								bNew = true;
							}
							else
							{
								//Modification
								drGroup = arrow[0];
								drGroup.BeginEdit();
							}

							//set the appropriate fields
							drGroup.FilerID = ID;
							drGroup.Name = strGroupname;
							drGroup.OSType = strGroupOStype;

							// The type defaults to "fcp". Only the exact text "iSCSI" gives
							// "iscsi".
							drGroup.Type = "fcp";
							if (strGroupType == "iSCSI")
							{
								drGroup.Type = "iscsi";
							}

							drGroup.ALUA = false;
							// Only "True" sets ALUA. A boolean TRUE cell also converts to that
							// text through ToString, but "Yes" or "true" leave ALUA false.
							if (strGroupALUA == "True")
							{
								drGroup.ALUA = true;
							}
							try
							{
								// The flag is set before the add, so a failed add still counts as
								// imported.
								IsiGroupImported = true;
								if (bNew)
								{
									filerDS.iGroup.AddiGroupRow(drGroup);
								}
								else
								{
									drGroup.EndEdit();
								}
							}
							catch (Exception ex)
							{

							}
							// The iGroup ID is registered even when the add above failed.
							arriGroups.Add(drGroup.iGroupID);
						}
						else
						{
							MessageLog("Tab 'iGroup' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the spreadsheet");
						}
					}
					else
					{
						MessageLog("Tab 'iGroup' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'iGroup' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strGroupname == "" ? "'iGroup name' " : "") + (strGroupOStype == "" ? "'OS Type' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// The function reads the LUN from the sheet and adds it to the dataset
		/// </summary>
		/// <param name="sheet">LUN Worksheet</param>
		private void ImportLUN(Worksheet sheet)
		{
			//Check if indicates only thr header
			if (sheet.Cells.MaxDataRow == 1)
				return;

			//Convert the excel sheet contents to datatable
			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;

			//For each row in the sheet get the values & validate
			foreach (DataRow dr in dtExcelValues.Rows)
			{
				// Read the values from the columns
				string strControllerName = dr["Controller"].ToString();
				string strVolumeName = dr["Volume"].ToString();
				string strLUNQtree = dr["Qtree"].ToString();
				string strLUNName = dr["LUN Name"].ToString();
				string strLUNSize = dr["LUN Size (GB)"].ToString();
				string strLUNSizeUnit = dr["Unit"].ToString();
				string strLUNType = dr["LUN Type"].ToString();
				// The iGroup cell may hold several group names separated by ';'. They become
				// mapping rows further down.
				string strLUNGroup = dr["iGroup"].ToString();


				// Check if it has all the required values
				if (strControllerName != "" && strVolumeName != "" && strLUNName != "" && strLUNSize != "" && strLUNSizeUnit != "")
				{
					if (filerDS.Filer.Select("HostName = '" + strControllerName + "'").Length > 0)
					{
						if (filerDS.FlexVol.Select("Name = '" + strVolumeName + "'").Length > 0)
						{
							//all volumes fine, now check for Qtree
							int FilerId = dbHelper.GetFilerIDbyHostname(strControllerName);



								if (arrControllers.Contains(FilerId))
								{
									//Volumes fine, get qtree id
									int VolId = (int)dbHelper.GetVolumeIDbyName(FilerId, strVolumeName);

									// A QTreeID of -1 means the LUN sits directly in the volume.
									// It stays -1 when the Qtree cell is blank.
									int QTreeID = -1;
									if (arrFlexVol.Contains(VolId))
									{
										//Add it as a LUN in the Volume
										if (strLUNQtree != "")
										{
											// A named qtree must exist on the same filer and
											// volume and must have been imported in this run.
											if (filerDS.Qtree.Select("FilerId = " + FilerId + " and VolumeID = " + VolId + " and Name = '" + strLUNQtree + "'").Length > 0)
											{
												//Get the Qtree ID
												QTreeID = (int)dbHelper.GetQtreeIDByName(FilerId, VolId, strLUNQtree);

												if (!arrQTree.Contains(QTreeID))
												{
													//Somehow the qtree has not been imported
													MessageLog("Tab 'LUN' Row(" + RowCount + ")-> QTree " + strLUNQtree + " does not exists in the spreadsheet");
													// The counter is increased here because continue
													// skips the increment at the end of the loop, and
													// later messages would otherwise show the wrong row
													// number.
													RowCount = RowCount + 1;
													continue;

												}
												else
												{
													dbHelper.CheckForExistingQtreeLUNCombo(strLUNName, QTreeID);
												}
											}
											else
											{
												MessageLog("Tab 'LUN' Row(" + RowCount + ")-> QTree " + strLUNQtree + " does not exists in the system");
												RowCount = RowCount + 1;
												continue;
											}
										}
                                        else
                                        {
                                            dbHelper.CheckForExistingVolumeLUNCombo(strLUNName, VolId);
                                        }

										bool bNew = false;
										FilerDataSet.LUNRow drLUN;
										// A LUN is matched by filer, volume and name, so the same
										// LUN name in another volume makes a separate LUN.
										if (filerDS.LUN.Select("FilerID = " + FilerId + " AND VolumeID = " + VolId + " AND Name = '" + strLUNName + "'").Length > 0)
										{
											drLUN = (FilerDataSet.LUNRow)filerDS.LUN.Select("FilerID = " + FilerId + " AND VolumeID = " + VolId + " AND Name = '" + strLUNName + "'")[0];
											drLUN.BeginEdit();
										}
										else
										{
											//this is a new row
											drLUN = filerDS.LUN.NewLUNRow();
											bNew = true;
										}

										drLUN.Name = strLUNName;
										drLUN.FilerID = FilerId;
										drLUN.VolumeID = VolId;
										drLUN.QtreeID = QTreeID;

										// Units are handled as for volumes, but as Int32. For
										// example, 100 "GB" gives 93. A unit without "i" other
										// than MB, GB or TB gives size 0.
										if (strLUNSizeUnit.Contains("i"))
										{
											drLUN.Unit = ASPEN_Util.GetBase10UnitLabel(strLUNSizeUnit);
											drLUN.Size = Convert.ToInt32(strLUNSize);
										}
										else
										{
											drLUN.Unit = strLUNSizeUnit;
											drLUN.Size = (int)GetBase2Value(Convert.ToInt32(strLUNSize), strLUNSizeUnit);
										}

										if (strLUNType != "")
										{
											drLUN.Type = strLUNType;
										}
										// Every imported LUN gets the preset value "iGroup",
										// whatever its mapping.
										drLUN.PresetValue = "iGroup";
										try
										{
											if (bNew)
											{
												filerDS.LUN.AddLUNRow(drLUN);
											}
											else
											{
												drLUN.EndEdit();
											}

											//Map the LUN to each iGroup in the list
											string[] arrGroups;
											// Splitting an empty cell gives one empty entry, so
											// the array always has at least one element. MappedTo
											// takes the first entry, which may be empty. For
											// example, "ig1;ig2" sets MappedTo to "ig1" and makes
											// two mappings.
											arrGroups = strLUNGroup.Split(';');

											//Delete the existing records of the LUN
											if (!bNew)
											{
												// On an edited LUN, all earlier iGroup mappings are
												// removed first, so the sheet's list replaces them
												// and is not merged with them.
												foreach (FilerDataSet.IGroupMappedLUNRow drModifyLUN in drLUN.GetiGroupMappedLUNRows())
													drModifyLUN.Delete();

											}

											//just add the Selected row from the array
											if (arrGroups.Length > 0)
												drLUN.MappedTo = arrGroups[0];

											foreach (string strMagGrp in arrGroups)
											{
												// Skips empty entries, such as the one after a
												// trailing ';'.
												if (strMagGrp == "")
												{
													continue;
												}
												FilerDataSet.iGroupRow[] FilIGroupDR =  (FilerDataSet.iGroupRow[])filerDS.iGroup.Select("Name = '" + strMagGrp + "' AND FilerID = " + FilerId);
												// A name with no matching iGroup on this filer is
												// still mapped, with iGroupID -1 and MappedTo
												// holding the typed name.
												long iGrouId = -1;
												if (FilIGroupDR.Length > 0)
												{
													iGrouId = FilIGroupDR[0].iGroupID;
												}

												//Add it to the magGroup collection
												if (filerDS.IGroupMappedLUN.Select("LUNID = " + drLUN.LUNID + " AND iGroupId = " + iGrouId).Length == 0)
												{
													// The LUN and iGroup pair is checked first, so a
													// name repeated in the cell gives only one mapping
													// row. Each new row is committed at once.
													FilerDataSet.IGroupMappedLUNRow drmagLUN = filerDS.IGroupMappedLUN.NewIGroupMappedLUNRow();

													drmagLUN.LUNID = drLUN.LUNID;
													drmagLUN.iGroupID = (int)iGrouId;
													drmagLUN.MappedTo = strMagGrp;

													filerDS.IGroupMappedLUN.AddIGroupMappedLUNRow(drmagLUN);
													filerDS.IGroupMappedLUN.AcceptChanges();
												}
											}

											// The volume's sizes are recalculated after every LUN
											// change. Any exception in this block drops the rest
											// of the row with a warning.
											dbHelper.RecalcVolumeSizes((long)drLUN.VolumeID);

										}
										catch (Exception ex)
										{
											MessageLog("Tab 'LUN' Row(" + RowCount + ")-> LUN " + strLUNName + " could not be fully imported");

										}
									}
									else
									{
										MessageLog("Tab 'LUN' Row(" + RowCount + ")-> Volume " + strVolumeName + " does not exists in the spreadsheet");
									}
								}
								else
								{
									MessageLog("Tab 'LUN' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the spreadsheet");
								}
						}
						else
						{
							MessageLog("Tab 'LUN' Row(" + RowCount + ")-> Volume " + strVolumeName + " does not exists in the system");
						}
					}
					else
					{
						MessageLog("Tab 'LUN' Row(" + RowCount + ")-> Controller " + strControllerName + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'LUN' Row(" + RowCount + ")-> " + (strControllerName == "" ? "'Controller' " : "") + (strVolumeName == "" ? "'Volume name' " : "") + (strLUNName == "" ? "'LUN Name' " : "") + (strLUNSize == "" ? "'LUN Size' " : "") + (strLUNSizeUnit == "" ? "'Unit' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}

		}

		/// <summary>
		/// Function to Import the Host from the sheet and create objects of Host class
		/// </summary>
		/// <param name="sheet">Host worksheet</param>
		private void ImportHost(Worksheet sheet)
		{
			if (sheet.Cells.MaxDataRow == 1)
				return;

			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;

			foreach (DataRow dr in dtExcelValues.Rows)
			{
				string strHostName = dr["Hostname"].ToString();
				string strOS = dr["OS"].ToString();
				string strIP = dr["IP Address"].ToString();
				string strSnapDriveVersion = "";
				string strSnapDriveAccount = "";

				// SnapDrive details are read only for an OS containing "Windows", and only for the
				// two exact version texts. Only version 5 takes the service account. Every other
				// host gets empty strings, which overwrite earlier values on an edited host.
				if (strOS.Contains("Windows") == true)
				{
					if (dr["SnapDrive Version"].ToString() == "SnapDrive for Windows 5")
					{
						strSnapDriveVersion = "SnapDrive for Windows 5";
						strSnapDriveAccount = dr["SnapDrive Service Account"].ToString();
					}
					else if (dr["SnapDrive Version"].ToString() == "SnapDrive for Windows 6")
					{
						strSnapDriveVersion = "SnapDrive for Windows 6";
					}
				}

				if (strHostName != "" && strOS != "")
				{
					bool bNew = false;
					FilerDataSet.HostRow drHost;
					// A host is matched by hostname alone, across the dataset.
					if (filerDS.Host.Select("Hostname = '" + strHostName + "'").Length == 0)
					{
						//Make the new host row
						drHost = filerDS.Host.NewHostRow();
						bNew = true;
					}
					else
					{
						drHost = (FilerDataSet.HostRow)filerDS.Host.Select("Hostname = '" + strHostName + "'")[0];
						drHost.BeginEdit();
					}
					drHost.Hostname = strHostName;
					drHost.OS = strOS;
					drHost.IPAddress = strIP;
					drHost.SnapDrive = strSnapDriveVersion;
					drHost.SnapDriveSvcAccount = strSnapDriveAccount;
					try
					{
						if (bNew)
						{
							filerDS.Host.AddHostRow(drHost);
						}
						else
						{
							drHost.EndEdit();
						}
						// The flag turns true only after a successful add or edit, and it gates
						// the HBA sheet.
						IsHostImported = true;
					}
					catch (Exception ex)
					{

					}
					// The host ID is registered even if the add threw, so HBA rows naming it are
					// still accepted.
					arrHost.Add(drHost.HostID);
				}
				else
				{
					MessageLog("Tab 'Host' Row(" + RowCount + ")-> " + (strHostName == "" ? "'Host Name' " : "") + (strOS == "" ? "'OS' " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		/// <summary>
		/// Function to import the HBA from the sheet and create objects of the HBA Class
		/// </summary>
		/// <param name="sheet">HBA worksheet</param>
		private void ImportHBA(Worksheet sheet)
		{
			if (sheet.Cells.MaxDataRow == 1)
				return;

			System.Data.DataTable dtExcelValues = sheet.Cells.ExportDataTable(1, 1, sheet.Cells.MaxDataRow, sheet.Cells.MaxDataColumn, true);
			int RowCount = 1;
			foreach (DataRow dr in dtExcelValues.Rows)
			{
				string strHostName = dr["Hostname"].ToString();
				string strHBAName = dr["HBA Name"].ToString();

				if (strHostName != "" && strHBAName != "")
				{
					// The host must exist in the dataset and also be registered by the Host sheet
					// in this run.
					if (filerDS.Host.Select("HostName = '" + strHostName + "'").Length > 0)
					{
						//Check if the Host has already been Added
						int HostID = (int)(dbHelper.GetHostIDbyName(strHostName));

						if (arrHost.Contains(HostID))
						{
							//get the address
							string strAddress = dr["Address"].ToString();

							//Check for modifications
							bool bNew = false;

							FilerDataSet.HBARow drHBA;
							// An HBA is matched by its description and host. The Address column is
							// read only for rows that pass both host checks.
							if (filerDS.HBA.Select("HBADescription = '" + strHBAName + "' AND HostID = " + HostID).Length == 0)
							{
								//Not modification
								drHBA = filerDS.HBA.NewHBARow();
								bNew = true;
							}
							else
							{
								//Modification
								drHBA = (FilerDataSet.HBARow)filerDS.HBA.Select("HBADescription = '" + strHBAName + "' AND HostID = " + HostID)[0];
								drHBA.BeginEdit();
							}

							//Set the fields
							drHBA.HBADescription = strHBAName;
							drHBA.HostID = HostID;
							drHBA.Address = strAddress;

							try
							{
								if (bNew)
								{
									filerDS.HBA.AddHBARow(drHBA);
								}
								else
								{
									drHBA.EndEdit();
								}
							}
							catch (Exception ex)
							{

							}

						}
						else
						{
							MessageLog("Tab 'HBA' Row(" + RowCount + ")-> Host " + strHostName + " does not exists in the spreadsheet");
						}
					}
					else
					{
						MessageLog("Tab 'HBA' Row(" + RowCount + ")-> Host " + strHostName + " does not exists in the system");
					}
				}
				else
				{
					MessageLog("Tab 'HBA' Row(" + RowCount + ")-> " + (strHostName == "" ? "'Host Name' " : "") + (strHBAName == "" ? "'HBA Name'  " : "") + "is missing");
				}
				RowCount = RowCount + 1;
			}
		}

		//Function to add the error message to the collection
		private void MessageLog(string message)
		{
			// The header line is added once, before the first message. An empty list therefore
			// means no warnings, and the caller tests for that through an empty string.
			if (arrMessage.Count == 0)
			{
				arrMessage.Add("Following rows not imported from the spreadsheet\r\n");
			}
			arrMessage.Add(message + "\r\n");
		}

		//Creates the ethernet ports, network interfaces and on-board FC ports of the filer
		public void MakePorts(FilerDataSet.FilerRow fdr)
		{
			//Use the platform entity to determine the number of ports
			long EthernetPortCount = 0;
			// FCPortCount and PCISlotCount are not counts of real ports. They are the upper index
			// bounds of the two cleanup loops below: 6 for Ethernet names and 8 for on-board FC
			// names.
			long FCPortCount = 6;
			long FCPortCountOnBoard = 0;
			long PCISlotCount = 8;
			long i = 0;

			GaldaLor.Synergy.Data.DM.PlatformModelRow pmPlatform = SynergyDataManager.getInstance.getGaldaLorPlatform(fdr.Model);

			// Platform port counts are divided by the platform's port factor and rounded to the
			// nearest whole number, with halves going to the even number. For example, 4 ports
			// with factor 2 give 2, and 5 with factor 2 give 2, not 3.
			object portFactor = SynergyDataManager.getInstance.GetPortCalculationFactor(pmPlatform);
            EthernetPortCount = Convert.ToInt64(Convert.ToDouble(pmPlatform.EthernetPortCount) / Convert.ToDouble(portFactor));
            FCPortCountOnBoard = Convert.ToInt64(Convert.ToDouble(pmPlatform.FCPortCount) / Convert.ToDouble(portFactor));

            i = 1;

			//Make the default IP space
			if (filerDS.IPSpace.Select("Name = 'default-ipspace' AND FilerID = " + fdr.FilerID).Length == 0)
			{
				// Created at most once per filer. The interfaces below take its ID through
				// GetDefaultIPSpaceID, so this must come before them.
				FilerDataSet.IPSpaceRow ipsRow = filerDS.IPSpace.NewIPSpaceRow();

				ipsRow.FilerID = fdr.FilerID;
				ipsRow.Name = "default-ipspace";

				filerDS.IPSpace.AddIPSpaceRow(ipsRow);
			}

			//create the ethernet ports... filer port and network interface
			while (i <= EthernetPortCount)
			{
				// For i from 1 to the Ethernet count, a port and an interface are each created
				// only if missing, so importing the same controller again adds no duplicates.
				if (filerDS.FilerPort.Select("PortName = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + fdr.FilerID).Length == 0)
				{
					filerDS.FilerPort.AddFilerPortRow(fdr, "e0" + ASPEN_Util.NumberTOPortLetter(i), "Ethernet", "", "", false, (short)0, null);
				}
				if (filerDS.NetworkInterface.Select("Name = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + fdr.FilerID).Length == 0)
				{
					FilerDataSet.NetworkInterfaceRow drNInterFace = filerDS.NetworkInterface.NewNetworkInterfaceRow();

					drNInterFace.Name = "e0" + ASPEN_Util.NumberTOPortLetter(i);
					drNInterFace.IPSpaceID = (int)dbHelper.GetDefaultIPSpaceID(fdr.FilerID);
					// The interface type and the -1 VLAN and vif values are the same ones used for
					// the e0M record.
					drNInterFace.InterfaceType = 300;
					drNInterFace.VLANTag = -1;
					drNInterFace.vifID = -1;
					drNInterFace.FilerID = fdr.FilerID;

					filerDS.NetworkInterface.AddNetworkInterfaceRow(drNInterFace);
				}
				i = i + 1;
			}

			//The e0M interface exists only on FAS31xx models
			if (fdr.Model.StartsWith("FAS31"))
			{
				// The e0M interface is added for models whose name starts with "FAS31" and deleted
				// from every other model. This keeps an edited controller in line with its current
				// model.
				if (filerDS.NetworkInterface.Select("Name = 'e0M' AND FilerID = " + fdr.FilerID).Length == 0)
				{
					FilerDataSet.NetworkInterfaceRow drNInterFace = filerDS.NetworkInterface.NewNetworkInterfaceRow();

					drNInterFace.Name = "e0M";
					drNInterFace.IPSpaceID = (int)dbHelper.GetDefaultIPSpaceID(fdr.FilerID);
					drNInterFace.InterfaceType = 300;
					drNInterFace.VLANTag = -1;
					drNInterFace.vifID = -1;
					drNInterFace.FilerID = fdr.FilerID;

					filerDS.NetworkInterface.AddNetworkInterfaceRow(drNInterFace);
				}
			}
			else
			{
				if (filerDS.NetworkInterface.Select("Name = 'e0M' AND FilerID = " + fdr.FilerID).Length > 0)
				{
					FilerDataSet.NetworkInterfaceRow drNInterFace = (FilerDataSet.NetworkInterfaceRow)filerDS.NetworkInterface.Select("Name = 'e0M' AND FilerID = " + fdr.FilerID)[0];

					drNInterFace.Delete();
				}
			}

			//ensure good data
			do
			{
				// This loop continues from the first index past the Ethernet count up to 6 and
				// deletes any port or interface with those names, for example after a change to a
				// model with fewer ports. As a do-while it always runs at least once. With a count
				// of 2 it clears indexes 3 to 6.
				FilerDataSet.FilerPortRow[] arr = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select("PortName = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + fdr.FilerID);
				if (arr.Length == 1)
				{
					arr[0].Delete();
				}

				FilerDataSet.NetworkInterfaceRow[] arrNI = (FilerDataSet.NetworkInterfaceRow[])filerDS.NetworkInterface.Select("Name = 'e0" + ASPEN_Util.NumberTOPortLetter(i) + "' AND FilerID = " + fdr.FilerID);
				if (arrNI.Length == 1)
				{
					arrNI[0].Delete();
				}
				i = i + 1;
			} while (!(i > FCPortCount));

			// Each filer gets one RLM interface of type 304. An existing one is left as it is.
			if ((filerDS.NetworkInterface.Select("Name = 'RLM' AND FilerID = " + fdr.FilerID).Length == 0))
			{
				FilerDataSet.NetworkInterfaceRow drNInterFace = filerDS.NetworkInterface.NewNetworkInterfaceRow();

				drNInterFace.Name = "RLM";
				drNInterFace.vifID = -1;
				drNInterFace.FilerID = fdr.FilerID;
				drNInterFace.InterfaceType = 304;
				drNInterFace.IPSpaceID = (int)dbHelper.GetDefaultIPSpaceID(drNInterFace.FilerID);

				filerDS.NetworkInterface.AddNetworkInterfaceRow(drNInterFace);
			}

			//extend from 2 to n, make the on-board fiber-channel ports
			i = 1;
			FilerDataSet.FilerPortRow[] arr2;

			while (i <= FCPortCountOnBoard)
			{
				// On-board FC ports are named "0" plus ASPEN_Util.NumberTOPortLetter(i), for i
				// from 1 to the on-board count.
				string strPortName = "0" + ASPEN_Util.NumberTOPortLetter(i);
				string strPortMode = "";
                // OnBoardFCMode returns "Initiator" for every name, so each on-board port is
                // created or updated in Initiator mode.
                if (OnBoardFCMode(strPortName) == "Initiator")
				{
					strPortMode = "Initiator";
                }
                else if (OnBoardFCMode(strPortName) == "Target")
                {
                    strPortMode = "Target";
                }
                else
                {
					i = i + 1;
					continue;
				}

				arr2 = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select("PortName = '" + strPortName + "' and FilerID = " + fdr.FilerID);
				// An existing port only has its mode changed, and that change is committed on the
				// row at once. A missing port is added as an FC port.
				if (arr2.Length > 0)
				{
					arr2[0].PortMode = strPortMode;
					arr2[0].AcceptChanges();
					i = i + 1;
				}
				else
				{
					//do not allow a commit if we are building the target ports...
					filerDS.FilerPort.AddFilerPortRow(fdr, strPortName, "FC", "", strPortMode, false, (short)0, null);
					i = i + 1;
				}
			}


			//fix 'off' on-board fc ports, we had deleted them some other way
			do
			{
				// Deletes on-board FC port rows from the first index past the on-board count up to
				// 8. It runs at least once, even when the count already exceeds 8.
				string strPortName = "0" + ASPEN_Util.NumberTOPortLetter(i);
				arr2 = (FilerDataSet.FilerPortRow[])filerDS.FilerPort.Select("PortName = '" + strPortName + "' AND FilerID = " + fdr.FilerID);
				if (arr2.Length == 1)
				{
					arr2[0].Delete();
				}
				i = i + 1;
			} while (!(i > PCISlotCount));
		}

        //Mode of an on-board FC port
        public string OnBoardFCMode(String port)
        {
            // Returns "Initiator" whatever the port name is.
            return "Initiator";
        }

		//Functions added for SM Suite Support:
        private void MakeVfiler0(FilerDataSet.FilerRow fdr)
        {
            //add a record for the controller
            if (filerDS.MultiStore.Select("FilerID = " + fdr.FilerID + " AND Name = 'vfiler0'").Length > 0)
            {
                return;
            }

            // Reached only when the filer has no vfiler0 yet, so re-imports add no duplicates. The
            // record uses the filer's default IP space, which MakePorts created before this call.
            FilerDataSet.MultiStoreRow drMS = filerDS.MultiStore.NewMultiStoreRow();
            drMS.FilerID = fdr.FilerID;
            drMS.Name = "vfiler0";
            drMS.IPSpaceID = (int)(dbHelper.GetDefaultIPSpaceID(fdr.FilerID));
            filerDS.MultiStore.AddMultiStoreRow(drMS);
        }

		//Opens a Save As Dialog box to save the Excel import template at the desired location
		public void ImportTemplate()
		{
			// The template is read from the DocumentTemplates folder under the plugin directory.
			// File.Copy throws if that file is missing.
			string strFileName = ASPEN_Util.GetPluginDirectory() + "\\DocumentTemplates\\SDSImportWorkbook_Template.xls";
			System.Windows.Forms.SaveFileDialog objSFD = new System.Windows.Forms.SaveFileDialog();
			objSFD.FileName = "SDSImportWorkbook_Template.xls";
			// The copy overwrites an existing file at the chosen path. Cancelling the dialog
			// copies nothing.
			if (objSFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.IO.File.Copy(strFileName, objSFD.FileName , true);
			}
		}

		//Helper functions, setting the various space guarantee options; snap schedule options.
		private void SetSpaceGuarantee(ref FilerDataSet.FlexVolRow drFlexVol, string Guarantee)
		{
			// Only the exact texts "Volume" and "None" are recognised. Any other text leaves the
			// guarantee as it was.
			if (Guarantee == "Volume")
			{
				drFlexVol.Guarantee = "volume";
			}
			if (Guarantee == "None")
			{
				drFlexVol.Guarantee = "none";
			}
		}

		/// <summary>
		/// Returns true only when the text splits into exactly three parts and all numbers convert.
		/// On failure, fields set before the failing step keep their new values.
		/// </summary>
		private bool SetSnapSched(ref FilerDataSet.FlexVolRow drFlexVol, string volSnapSched)
		{
			bool blnReturn = false;

			//3 2 4@0,5,10,15,20,25,30,35,40,45,50,55

			if (volSnapSched != "")
			{
				try
				{
                    // Splits on single spaces, so a double space gives an empty part and the count
                    // check fails. For example, "1 3 6@8,12,16,20" gives weekly 1, nightly 3,
                    // hourly 6 and the hourly schedule "8,12,16,20".
                    string[] arrSnapSchedule = volSnapSched.Split(new char[] { ' ' });
					if (arrSnapSchedule.Length != 3)
					{
						return false;
					}
					if (arrSnapSchedule.Length == 3)
					{
                        // Each value goes through Int16 and then UInt16. A negative value
                        // therefore throws OverflowException, which the catch below turns into
                        // false.
                        drFlexVol.WeeklySnapshots = Convert.ToUInt16(Convert.ToInt16(arrSnapSchedule[0]));
                        drFlexVol.NightlySnapshots = Convert.ToUInt16(Convert.ToInt16(arrSnapSchedule[1]));
                        // The characters of the third part before "@" are read as the hourly
                        // count. The rest, with "@" removed, becomes the hourly schedule.
                        int iHourlyLen = arrSnapSchedule[2].IndexOf('@');
                        if (iHourlyLen < 0) iHourlyLen = arrSnapSchedule[2].Length;
                        drFlexVol.HourlySnapshots = Convert.ToUInt16(Convert.ToInt16(arrSnapSchedule[2].Substring(0, iHourlyLen)));
						string strHourly = arrSnapSchedule[2].Remove(0, iHourlyLen);
						drFlexVol.HourlySchedule = strHourly.Replace("@","");
						blnReturn = true;
						return true;
					}
				}
				catch (Exception ex)
				{
					blnReturn = false;

				}
			}
			return blnReturn;
		}

		private void SetVolumePreset(ref FilerDataSet.FlexVolRow drFlexVol, string VolumePreset)
		{
			bool Notthere = false;
			// Maps the sheet's preset labels to the stored codes. A label not listed here leaves
			// VolumePreset unchanged.
			switch (VolumePreset)
			{
				case "NAS":
					drFlexVol.VolumePreset = "NAS";
					break;
				case "SAN - Auto Delete":
					drFlexVol.VolumePreset = "SANAutoDelete";
					break;
				case "SAN - AutoGrow and AutoDelete":
					drFlexVol.VolumePreset = "SANAutoBoth";
					break;
				case "SAN - Full Reservations":
					drFlexVol.VolumePreset = "SANFull";
					break;
				case "SnapVault Destination":
					drFlexVol.VolumePreset = "SnapVaultDest";
					break;
				case "Root":
					// NASAW_Utils.setRootVolume is called only when the volume is not already
					// marked as root, so a root volume that is imported again is not set up twice.
					if (drFlexVol.IsRootVolumeNull() || drFlexVol.RootVolume == false)
					{
						Notthere = true;
					}
					drFlexVol.VolumePreset = "root";
					if (Notthere)
					{
						NASAW_Utils.setRootVolume(ref drFlexVol);
					}

					break;
				case "Manual":
					drFlexVol.VolumePreset = "Manual";
					break;
			}
			// Any preset other than root clears the volume's root mark and also clears RootAggr on
			// its aggregate. This is why the AggregateID must already be set on the row.
			if (drFlexVol.VolumePreset != "root")
			{
				drFlexVol.RootVolume = false;
				if (drFlexVol.AggregateRow.RootAggr)
				{
					FilerDataSet.AggregateRow AGGR;
					AGGR = drFlexVol.AggregateRow;
					AGGR.BeginEdit();
					AGGR.RootAggr = false;
					AGGR.EndEdit();
				}
			}
		}

		/// <summary>
		/// Converts a decimal-unit size to binary units. MB gives MiB, GB gives GiB and TB gives
		/// TiB, each rounded to the nearest whole number. Any other unit returns 0.
		/// </summary>
		private long GetBase2Value(long base10Value, string unit)
		{
			long ret = 0;

			switch (unit)
			{
				case "MB":
					// For example, 500 MB gives 500,000,000 / 1,048,576 = 476.8, which rounds to
					// 477.
					ret = (long)Math.Round((double)(base10Value * 1000 * 1000) / 1048576.0);
					return ret;
				case "GB":
					ret = (long)Math.Round((double)(base10Value * 1000 * 1000 * 1000) / 1073741824.0);
					return ret;
				case "TB":
					// TB divides by 1024^3 and then by 1024 again. For example, 2 TB gives 2e12 /
					// 1,099,511,627,776 = 1.82, which rounds to 2.
					ret = (long)Math.Round((double)(base10Value * 1000 * 1000 * 1000 * 1000) / 1073741824.0 / 1024.0);
					return ret;
			}
			return ret;
		}
	}

}
