/*
 * Provides one shared access point for looking up catalogue rows held by the object from
 * LazyDataManagerLoader and turning them into sorted, filtered DataViews for selection lists. Most
 * lookups first resolve a model name and OS version to a platform/OS binding row, preferring an
 * exact version match and otherwise falling back to the closest binding. Drives, shelves and
 * limits are then read through that binding's child rows. Lookups of a single model show a modal
 * "not supported" message box and return null when nothing matches, so a failed get also has a
 * visible effect on the user.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Data;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace SDS_Utils
{
    public class SynergyDataManager
    {
        /// <summary>
        /// Set once in the private constructor and read by every lookup; all callers share it
        /// through the single instance.
        /// </summary>
        private DM myDM;
        /// <summary>
        /// Guards lazy creation so that concurrent first calls to getInstance still build only one
        /// instance.
        /// </summary>
        private static object lckInstance = new object();
        private static object lckLog = new object();

        #region instance handle

        private static SynergyDataManager smlInstance = null;
        /// <summary>
        /// Takes the lock on every read, not only the first, and creates the instance on first use,
        /// so the catalogue is loaded no earlier than the first call.
        /// </summary>
        public static SynergyDataManager getInstance
        {
            get
            {
                lock (lckInstance)
                {
                    if (smlInstance == null)
                        smlInstance = new SynergyDataManager();

                    return smlInstance;
                }
            }
        }
        #endregion

        private SynergyDataManager()
        {
            #region load data manager
            this.myDM = GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager;
            #endregion
        }
        #region public method


        public DM getDM()
        {
            return this.myDM;
        }

        /// <summary>
        /// For embedded drives, returns full drive rows bound to the platform's embedded shelf.
        /// Otherwise it returns only the distinct SDS_DriveName values of the platform's drives,
        /// with unchecked drive types filtered out. Throws when no binding exists for the model and
        /// version.
        /// </summary>
        public DataView getDiskDriveDataView(string Model, string OntapVersion, bool includeSASDrive, bool includeFCDrive, bool includeATADrive, bool IsEmbeddedDrive = false)
        {
            DM.BoundPlatformOSRow boundPlatform = getPlatformOSBindingRow(Model, OntapVersion);
            if (boundPlatform == null)
            {
                throw new Exception();
            }

            if (IsEmbeddedDrive)
            {
                try
                {
                    DM.DriveRow[] driveRows = boundPlatform.GetEmbeddedDriveShelfBindings().Select(boundDrive => boundDrive.DriveRow).ToArray();
                    // CopyToDataTable throws when there are no rows, so an empty embedded list
                    // lands in the catch and yields a DataView with no table.
                    return new DataView(driveRows.CopyToDataTable());
                }
                catch (Exception ex)
                {
                    return new DataView();
                }
            }
            else
            {
                DM.DriveRow[] driveRows = boundPlatform.GetBoundPlatformOSDriveRows().Select(boundDrive => boundDrive.DriveRow).ToArray();
                // This branch has no catch, so an empty drive binding list makes CopyToDataTable
                // throw to the caller.
                DataView dv = new DataView(driveRows.CopyToDataTable());

                // Each excluded type is added to one RowFilter, joined with " And " after the
                // first; with SAS and SATA off and FC on, the filter becomes "driveType<>'SAS' And
                // driveType<>'SATA' And driveType<>'SSD'".
                if (includeSASDrive == false)
                    dv.RowFilter = dv.RowFilter + Interaction.IIf(dv.RowFilter == "", "driveType<>'SAS'", " And driveType<>'SAS'");
                if (includeFCDrive == false)
                    dv.RowFilter = dv.RowFilter + Interaction.IIf(dv.RowFilter == "", "driveType<>'FC'", " And driveType<>'FC'");
                if (includeATADrive == false)
                    dv.RowFilter = dv.RowFilter + Interaction.IIf(dv.RowFilter == "", "driveType<>'SATA'", " And driveType<>'SATA'");

                // SSD is always excluded here, whatever the flags say.
                dv.RowFilter = dv.RowFilter + Interaction.IIf(dv.RowFilter == "", "driveType<>'SSD'", " And driveType<>'SSD'");
                dv.Sort = "driveType ASC,MarketingCapacity_GB DESC";

                // ToTable keeps the filtered rows in sort order, so the distinct names come out
                // grouped by type with larger capacities first; the result has only the
                // SDS_DriveName column.
                return new DataView(dv.ToTable(true, "SDS_DriveName"));
            }
        }

        public DM.DriveRow getDiskDrive(string DiskSize, string ModelName, string OntapVersion)
        {
            DM.BoundPlatformOSRow boundPlatform = this.getPlatformOSBindingRow(ModelName, OntapVersion);
            DM.BoundPlatformOSDriveRow BoundPlatformOSDriveRow;
            if (boundPlatform == null)
            {
                this.DisplayModelNotFoundError(ModelName);
                return null;
            }

            // Matches on the display name, skipping drives whose SDS_DriveName is null; the first
            // bound drive with that name wins.
            BoundPlatformOSDriveRow = boundPlatform.GetBoundPlatformOSDriveRows().FirstOrDefault(row => row.DriveRow.IsSDS_DriveNameNull() == false && row.DriveRow.SDS_DriveName == DiskSize);

            if (BoundPlatformOSDriveRow != null)
            {
                return BoundPlatformOSDriveRow.DriveRow;
            }
            else
            {
                this.DisplayModelNotFoundError(DiskSize);
                return null;
            }

        }

        /// <summary>
        /// Narrows the drive to one that both the shelf and the platform binding support; with no
        /// shelf it falls back to the platform-only overload.
        /// </summary>
        public DM.DriveRow getDiskDrive(string DiskSize, DM.ShelfRow shelf, string ModelName, string OntapVersion)
        {
            if (shelf != null)
            {
                var boundPlatform = this.getPlatformOSBindingRow(ModelName, OntapVersion);
                if (boundPlatform == null)
                {
                    this.DisplayModelNotFoundError(ModelName);
                    return null;
                }

                var shelfBoundDrives = from s in shelf.GetBoundShelfDriveRows() where s.DriveRow.IsSDS_DriveNameNull() == false && s.DriveRow.SDS_DriveName == DiskSize select s;
                DM.DriveRow theDrive = null;
                // The loop does not stop at a match, so when several shelf drives share the name
                // and are also bound to the platform, the last one found is returned.
                foreach (DM.BoundShelfDriveRow boundDrive in shelfBoundDrives)
                {
                    var result = boundPlatform.GetBoundPlatformOSDriveRows().FirstOrDefault(row => row.DriveRow.PartNumber == boundDrive.DriveRow.PartNumber);
                    if (result != null)
                    {
                        theDrive = result.DriveRow;
                    }
                }

                if (theDrive == null)
                {
                    this.DisplayModelNotFoundError(DiskSize);
                    return null;
                }
                else
                {
                    return theDrive;
                }
            }
            else
            {
                return this.getDiskDrive(DiskSize, ModelName, OntapVersion);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when the model is unknown.
        /// </summary>
        public string getPlatformGroup(string modelname)
        {
            DM.PlatformModelRow platform = getGaldaLorPlatform(modelname);
            if (platform != null)
            {
                return platform.PlatformFamilyRow.PlatformGroupRow.Name;
            }
            else
            {
                return "";
            }
        }
        public DM.PlatformModelRow getGaldaLorPlatform(string modelname)
        {
            try
            {
                // An unknown name surfaces as DatabaseException or KeyNotFoundException from the
                // indexer; both become null without a message box.
                return this.myDM.PlatformModel[modelname];
            }
            catch (DatabaseException ex)
            {
                return null;
            }
            catch (KeyNotFoundException ex)
            {
                return null;
            }
        }

        public DM.SwitchRow getFCSwitch(string modelname)
        {
            try
            {
                // Single quotes are doubled so the name stays one literal in the Select
                // expression, for example O'Brien becomes 'O''Brien'; a null name searches for an
                // empty one.
                var selectedRows = myDM.Switch.Select("SDS_ModelName = '" + (modelname ?? "").Replace("'", "''") + "'");
                if (selectedRows.Length == 0)
                {
                    this.DisplayModelNotFoundError(modelname);
                    return null;
                }
                else if (selectedRows.Length > 1)
                    return (DM.SwitchRow)selectedRows[0];
                else
                    return (DM.SwitchRow)selectedRows[0];
            }
            catch (DatabaseException ex)
            {
                this.DisplayModelNotFoundError(modelname);
                return null;
            }
        }

        /// <summary>
        /// The view is live over the catalogue table, so it reflects the table itself and holds no
        /// copy.
        /// </summary>
        public DataView getPCIDataView()
        {
            DataView dvPCICards = new DataView(myDM.SDSCardModel);
            dvPCICards.Sort = "SDSCardModel ASC";
            return dvPCICards;
        }

        public DM.SDSCardModelRow getDMSDSPCICard(string cardModel)
        {
            try
            {
                // Same quoting and null handling as getFCSwitch, keyed on the SDSCardModel column.
                var selectedRows = myDM.SDSCardModel.Select("SDSCardModel = '" + (cardModel ?? "").Replace("'", "''") + "'");
                if (selectedRows.Length == 0)
                {
                    this.DisplayModelNotFoundError(cardModel);
                    return null;
                }
                else
                    return (DM.SDSCardModelRow)selectedRows[0];
            }
            catch (DatabaseException ex)
            {
                this.DisplayModelNotFoundError(cardModel);
                return null;
            }
        }

        public DM.ShelfRow getDMShelf(string modelname)
        {
            try
            {
                // The match on ShelfName is an exact expression comparison, unlike the upper-cased
                // matching in getDiskDriveDataViewByShelf and getMaxShelfCount.
                var selectedRows = myDM.Shelf.Select("ShelfName = '" + (modelname ?? "").Replace("'", "''") + "'");
                if (selectedRows.Length == 0)
                {
                    this.DisplayModelNotFoundError(modelname);
                    return null;
                }
                else
                    return (DM.ShelfRow)selectedRows[0];
            }
            catch (DatabaseException ex)
            {
                this.DisplayModelNotFoundError(modelname);
                return null;
            }

        }

        /// <summary>
        /// Returns the drives that the named shelf and the platform binding both support, matching
        /// the shelf name without regard to case.
        /// </summary>
        public DataView getDiskDriveDataViewByShelf(string Model, string OS, string shelfname)
        {

            DM.BoundPlatformOSRow boundPlatform = this.getPlatformOSBindingRow(Model, OS);
            if (boundPlatform == null)
            {
                throw new Exception();
            }
            try
            {
                var shelfBoundShelves = from boundShelf in boundPlatform.GetBoundPlatformOSShelfRows() where boundShelf.ShelfRow.ShelfName.ToUpper() == shelfname.ToUpper() select boundShelf.ShelfRow;
                DM.DriveRow[] driveRows = boundPlatform.GetBoundPlatformOSDriveRows().Select(boundDrive => boundDrive.DriveRow).ToArray();

                // Keeps only shelf drives that the platform also binds, and removes duplicates
                // when the same drive comes through more than one shelf row.
                DM.DriveRow[] driveRowsByShelf = (from shelf in shelfBoundShelves
                                                  from boundDrive in shelf.GetBoundShelfDriveRows()
                                                  where driveRows.Contains(boundDrive.DriveRow)
                                                  select boundDrive.DriveRow).Distinct().ToArray();

                DataView dv = new DataView(driveRowsByShelf.CopyToDataTable());
                dv.Sort = "driveType ASC,MarketingCapacity_GB DESC";
                return dv;
            }
            catch (Exception ex)
            {
                // Any failure, including an empty result that CopyToDataTable rejects, gives an
                // empty view over a drive table, so callers still see the expected columns and
                // sort.
                DataView emptyView = new DataView(new DM.DriveDataTable());
                emptyView.Sort = "driveType ASC,MarketingCapacity_GB DESC";
                return emptyView;
            }
        }

        /// <summary>
        /// Find out platform binding operating system row based on model and ONTAP version.
        /// </summary>
        public DM.BoundPlatformOSRow getPlatformOSBindingRow(string modelname, string ontapVersion)
        {
            DM.PlatformModelRow platformModel = this.getGaldaLorPlatform(modelname);
            return this.getPlatformOSBindingRow(platformModel, ontapVersion);
        }

        /// <summary>
        /// Find out platform binding operating system row based on model and ONTAP version.
        /// </summary>
        public DM.BoundPlatformOSRow getPlatformOSBindingRow(DM.PlatformModelRow model, string ontapVersion)
        {
            // Tries an exact version match first and consults DetermineClosestMatchOntapVersion
            // only when that fails, so an exact binding always wins over a closer-looking one.
            if (model == null)
                return null;
            var boundedPlatforms = model.GetBoundPlatformOSRows();
            var closesMatchBoundedPlatform = this.FindBoundPlatformOSRow(model, ontapVersion);

            if (closesMatchBoundedPlatform == null)
            {
                closesMatchBoundedPlatform = DetermineClosestMatchOntapVersion.GetClosestBindingOrDefault(model.Name, ontapVersion, false);
            }

            return closesMatchBoundedPlatform;
        }

        /// <summary>
        /// Find the exact matched bounded platform based on provided platform model and ontap version.
        /// </summary>
        public DM.BoundPlatformOSRow FindBoundPlatformOSRow(DM.PlatformModelRow model, string ontapVersion)
        {
            // Version is compared as an exact string, so "9.1" does not match "9.10"; the first
            // binding in row order is returned.
            foreach (var boundedRow in model.GetBoundPlatformOSRows().Where(row => row.Version == ontapVersion).Select(boundedRow => boundedRow))
            {
                return boundedRow;
            }

            return null;
        }

        /// <summary>
        /// Shows a modal box that blocks until the user clicks OK; the argument is joined as text,
        /// so null prints as an empty name.
        /// </summary>
        public void DisplayModelNotFoundError(object modelName)
        {
            Interaction.MsgBox((modelName + " is not supported in Storage Design Studio. Please report to GaldaLor Synergy team if you think this model should be supported!"), MsgBoxStyle.OkOnly, "Model not Supported");
        }


        /// <summary>
        /// Builds a new three-column table on each call, so changes to the returned view never
        /// touch the catalogue.
        /// </summary>
        public DataView getFCSwitchDataView(bool FMCSwitchOnly = false)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FullModelName");
            dt.Columns.Add("Model");
            dt.Columns.Add("Vendor");

            foreach (DM.SwitchRow switchRow in getInstance.getDM().Switch)
            {
                if (FMCSwitchOnly == true)
                {
                    // With the flag on, a switch is skipped when SupportFMC is null or exactly
                    // "no"; any other value, including "No", keeps it.
                    if (switchRow.IsSupportFMCNull() == true)
                    {
                        continue;
                    }
                    else if (switchRow.SupportFMC == "no")
                    {
                        continue;
                    }
                }
                DataRow row = dt.NewRow();
                // Joins vendor and model with one space, for example Acme and S-24 give "Acme
                // S-24", and this is the sort key.
                row["FullModelName"] = switchRow.Manufacturer + " " + switchRow.SDS_ModelName;
                row["Model"] = switchRow.SDS_ModelName;
                row["Vendor"] = switchRow.Manufacturer;
                dt.Rows.Add(row);
            }

            DataView dv = new DataView(dt);
            dv.Sort = "FullModelName";
            return dv;
        }

        public DataView getOSbyModel(string Modelname)
        {
            DM.PlatformModelRow PlatformModel = this.getGaldaLorPlatform(Modelname);
            DataTable dt = new DataTable();
            // Clone copies only the schema, so ImportRow below fills an independent table with the
            // platform's bound OS rows.
            dt = myDM.BoundPlatformOS.Clone();

            foreach (DM.BoundPlatformOSRow boundedRow in GaldaLorSupportedPlatform.GetBoundedPlatformOSRows(PlatformModel, false))
            {
                dt.ImportRow(boundedRow);
            }

            DataView dv = new DataView(dt);
            // Newest versions are listed first.
            dv.Sort = "Version Desc";

            return dv;
        }

        /// <summary>
        /// Returns the largest MaxDrives among bindings whose drive has the same capacity and type
        /// as the given drive, so a drive is matched by those two values rather than part number;
        /// for two matching bindings with 480 and 720, it returns 720.
        /// </summary>
        public int getMaxDriveCountForDriveModel(DM.BoundPlatformOSRow boundPlatform, DM.DriveRow driveModel)
        {
            if (boundPlatform == null)
            {
                return 0;
            }
            try
            {
                var listBoundDrive = boundPlatform.GetBoundPlatformOSDriveRows().ToList();
                var boundRows = (from boundDrive in listBoundDrive where (boundDrive.DriveRow.MarketingCapacity_GB == driveModel.MarketingCapacity_GB && boundDrive.DriveRow.DriveType == driveModel.DriveType) select boundDrive.MaxDrives);
                // Max throws on an empty sequence, so a drive with no matching binding falls back
                // to the platform-wide MaxDriveCount in the catch.
                var maxDriveCount = boundRows.Max();

                return maxDriveCount;
            }
            catch (Exception ex)
            {
                return boundPlatform.MaxDriveCount;
            }
        }

        /// <summary>
        /// Gives the largest MaxShelfCount among bindings of the named shelf, matched without
        /// regard to case; no match, or any error, returns 0, while a missing platform binding
        /// throws.
        /// </summary>
        public int getMaxShelfCount(string model, string OS, string ShelfName)
        {
            DM.BoundPlatformOSRow boundPlatform = this.getPlatformOSBindingRow(model, OS);
            if (boundPlatform == null)
            {
                throw new Exception();
            }
            try
            {
                var boundShelf = from BoundPlatformOSShelf in boundPlatform.GetBoundPlatformOSShelfRows()
                                 where BoundPlatformOSShelf.ShelfRow.ShelfName.ToUpper() == ShelfName.ToUpper()
                                 select BoundPlatformOSShelf.MaxShelfCount;

                var maxshelfcount = boundShelf.Max();

                return maxshelfcount;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public DM.OperatingSystemReleaseRow TryFindTheMostMatchedONTAPVersionInDM(string model, string ontapVersion)
        {
            var platform = this.getGaldaLorPlatform(model);
            return this.TryFindTheMostMatchedONTAPVersionInDM(platform, ontapVersion);
        }

        /// <summary>
        /// The release returned comes from whichever binding getPlatformOSBindingRow chose, so it
        /// may be a closest match and not the version that was asked for.
        /// </summary>
        public DM.OperatingSystemReleaseRow TryFindTheMostMatchedONTAPVersionInDM(DM.PlatformModelRow platform, string ontapVersion)
        {
            var boundPlatformOSRow = this.getPlatformOSBindingRow(platform, ontapVersion);
            if (boundPlatformOSRow != null)
                return boundPlatformOSRow.OperatingSystemReleaseRow;
            return null;
        }

        /// <summary>
        /// Get the port calculate factor of 7-mode's HA and Cluster-Mode's 2N
        /// </summary>
        public int GetPortCalculationFactor(DM.PlatformModelRow DMPlatformMode)
        {
            // Only the exact string "yes" gives 2; any other value, including other casing, gives
            // 1.
            return DMPlatformMode.IsHighAvailability == "yes" ? 2 : 1;
        }
        #endregion
    }
}
