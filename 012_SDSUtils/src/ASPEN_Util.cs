/*
 * Static helpers shared by the design forms. Most methods are stateless string or row tests. The
 * only shared state they read is the settings dictionary behind getApplicationSetting and the
 * platform data from SynergyDataManager.getInstance. Every version floor goes through
 * isValidONTAPVersion, so its component-by-component comparison decides all shelf-family checks,
 * the disk ceiling and the messages built from them. Save paths come from GenerateSaveDir plus
 * GenerateSaveFileName, and MakeBackupCopy reuses both to move the previous file aside before a
 * new one is written.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Data;
using Syncfusion.Windows.Forms.Tools;
using Aspose.Cells;
using GaldaLor.Synergy.CommonMath.Spares;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using SDS_Utils.My;

using System.IO;
using System.IO.Compression;

namespace SDS_Utils
{
    /// <summary>
    /// Has only static members and no fields, so each result depends solely on the arguments, the
    /// settings dictionary and the platform data source.
    /// </summary>
    public sealed class ASPEN_Util
    {

        /// <summary>
        /// Shows the exception in a modal dialog; the call returns only after the user closes it,
        /// so code following HandleEx runs once the dialog is dismissed.
        /// </summary>
        public static void HandleEx(Exception ex)
        {

            ExceptionDialog exceptionDialog = new ExceptionDialog(ex);
            exceptionDialog.ShowDialog();
        }


        /// <summary>
        /// Message-only overload: shows the text in the same dialog type, passing false as its
        /// second argument, and also blocks until closed.
        /// </summary>
        public static void HandleEx(string msg)
        {

            ExceptionDialog exceptionDialog = new ExceptionDialog(msg, false);
            exceptionDialog.ShowDialog();
        }


        /// <summary>
        /// Joins the application's install directory and a fixed plugins subfolder with a literal
        /// backslash; nothing checks that the folder exists.
        /// </summary>
        public static string GetPluginDirectory()
        {
            return  MyProject.Application.Info.DirectoryPath + "\\plugins\\Storage Design Studio 4";
        }

        public static string GetGaldaLorSynergyDirectory()
        {
            return MyProject.Application.Info.DirectoryPath ;
        }

        /// <summary>
        /// Maps a 1-based port number to its letter: 1 gives "a", 3 gives "c", 10 gives "j".
        /// Anything outside 1..10, including 0 and negatives, yields an empty string.
        /// GetIndexFromPortName performs the reverse mapping.
        /// </summary>
        public static string NumberTOPortLetter(long num)
        {
            if (num <= 10 & num >= 1)
            {
                // Subtracting one makes the case labels 0-based; the range test above guarantees
                // one of them matches.
                switch (num - 1)
                {
                    case 0:
                        return "a";
                    case 1:
                        return "b";
                    case 2:
                        return "c";
                    case 3:
                        return "d";
                    case 4:
                        return "e";
                    case 5:
                        return "f";
                    case 6:
                        return "g";
                    case 7:
                        return "h";
                    case 8:
                        return "i";
                    case 9:
                        return "j";
                }
            }
            return "";
        }



        /// <summary>
        /// Returns the one-letter lowercase suffix for a decimal unit ("GB" gives "g"). Any other
        /// text, including binary labels such as "GiB" or differently cased input, returns null, so
        /// callers must handle null.
        /// </summary>
        public static string ConvertToShortUnit(string SourceUnit)
        {
            switch (SourceUnit)
            {
                case "GB":
                    return "g";
                case "MB":
                    return "m";
                case "TB":
                    return "t";
                case "KB":
                    return "k";
                default:
                    break;
            }
            return null;
        }


        /// <summary>
        /// Reads only the last character of the port name, so "0c" and "e0c" both give 3; uppercase
        /// letters or letters after "j" give 0. An empty name makes Substring throw because the
        /// start index becomes -1.
        /// </summary>
        public static int GetIndexFromPortName(string PortName)
        {
            string myVal = PortName.Substring(PortName.Length - 1, 1);

            switch (myVal)
            {
                case "a":
                    return 1;
                case "b":
                    return 2;
                case "c":
                    return 3;
                case "d":
                    return 4;
                case "e":
                    return 5;
                case "f":
                    return 6;
                case "g":
                    return 7;
                case "h":
                    return 8;
                case "i":
                    return 9;
                case "j":
                    return 10;
                default:
                    break;
            }
            return 0;
        }


        /// <summary>
        /// The Like patterns have no trailing wildcard, so the marker must end the text: "X (Quad
        /// Port)" gives 4 while "X (Quad Port) rev" gives 0. Matching is case-sensitive.
        /// GetCardPortCount instead matches anywhere and defaults to 1.
        /// </summary>
        public static long PortCount(string mytext)
        {
            if (Operators.LikeString(mytext,"*(Dual Port)", CompareMethod.Binary)) return 2;
            if (Operators.LikeString(mytext, "*(Quad Port)", CompareMethod.Binary)) return 4;
            return 0;
        }


        /// <summary>
        /// Target is tested first, so text mentioning both modes returns "Target"; text mentioning
        /// neither gives an empty string. Matching is case-sensitive.
        /// </summary>
        public static string GetPortMode(string mytext)
        {
            if (Operators.LikeString(mytext,"*Target*", CompareMethod.Binary)) return "Target";
            if (Operators.LikeString(mytext, "*Initiator*", CompareMethod.Binary)) return "Initiator";
            return "";
        }


        /// <summary>
        /// A plain string item is returned as is; a DataRowView item returns the value of its
        /// ColumnName column, so ColumnName must be given when the box is bound to a table. Any
        /// other item type, or no selection, returns an empty string.
        /// </summary>
        public static string GetComboBoxValue(ComboBox cbox, string ColumnName = null)
        {
            if (cbox.SelectedItem != null)
            {
                Type dataType = cbox.SelectedItem.GetType();

                try
                {

                    switch (dataType.FullName)
                    {
                        case "System.String":
                            return cbox.SelectedItem.ToString();
                        case "System.Data.DataRowView":
                            System.Data.DataRowView sel = (System.Data.DataRowView)cbox.SelectedItem;
                            return Conversions.ToString(sel.Row[ColumnName]);
                    }
                }
                catch (DeletedRowInaccessibleException ex)
                {
                    // Reading a row that was deleted from its table throws; that case is reported
                    // as an empty value. The ProjectData calls keep the Visual Basic error state
                    // in step with the catch.
                    ProjectData.SetProjectError(ex);
                    DeletedRowInaccessibleException dex = ex;
                    ProjectData.ClearProjectError();
                    return "";
                }

            }

            return "";
        }



        /// <summary>
        /// Same lookup for the Syncfusion combo box; this overload also reports a row that is
        /// detached from its table (RowNotInTableException) as an empty value.
        /// </summary>
        public static string GetComboBoxValue(ComboBoxAdv cbox, string ColumnName = null)
        {
            if (cbox.SelectedItem != null)
            {
                Type dataType = cbox.SelectedItem.GetType();
                try
                {


                    switch (dataType.FullName)
                    {
                        case "System.String":
                            return cbox.SelectedItem.ToString();
                        case "System.Data.DataRowView":
                            System.Data.DataRowView sel = (System.Data.DataRowView)cbox.SelectedItem;
                            return Conversions.ToString(sel.Row[ColumnName]);
                    }
                }
                catch (DeletedRowInaccessibleException ex)
                {
                    ProjectData.SetProjectError(ex);
                    DeletedRowInaccessibleException dex = ex;
                    ProjectData.ClearProjectError();
                    return "";

                }
                catch (RowNotInTableException ex)
                {
                    ProjectData.SetProjectError(ex);
                    RowNotInTableException rex = ex;
                    ProjectData.ClearProjectError();
                    return "";


                }
            }

            return "";

        }

        /// <summary>
        /// Null or empty clears the selection. Otherwise FindString picks the first item whose text
        /// starts with Value, ignoring case, so "vol" can select "Vol1".
        /// </summary>
        public static void SetComboBoxValue(ComboBox cbox, string Value)
        {
            if (Value == null || Operators.CompareString(Value, "", false) == 0)
            {
                cbox.SelectedIndex = -1;
            }
            else
            {

                long idx = cbox.FindString(Value);

                // A miss only shows a message box. Execution continues, and SelectedIndex is then
                // set to the negative index, which clears the selection just as an empty value
                // does.
                if (idx < 0)
                {
                    Interaction.MsgBox("SetComboBoxValue: Can't find string (" + Value + ") in ComboBox (" + cbox.Name + ")");
                }
                cbox.SelectedIndex = (int)idx;
            }

        }

        /// <summary>
        /// Same steps for ComboBoxAdv, relying on its FindString to return a negative index on a
        /// miss.
        /// </summary>
        public static void SetComboBoxValue(ComboBoxAdv cbox, string Value)
        {
            if (Value == null || Operators.CompareString(Value, "", false) == 0)
            {
                cbox.SelectedIndex = -1;
            }
            else
            {

                long idx = cbox.FindString(Value);

                if (idx < 0)
                {
                    Interaction.MsgBox("SetComboBoxValue: Can't find string (" + Value + ") in ComboBox (" + cbox.Name + ")");
                }
                cbox.SelectedIndex = (int)idx;
            }

        }

        /// <summary>
        /// Tests whether two rack placements overlap. A placement covers the slots from Slot to
        /// Slot + RU - 1. A CompareSlot of -1 never collides, and neither does a different cabinet
        /// name, which is compared case-sensitively.
        /// </summary>
        public static bool CabinetCollision(string ItemCabinet, long ItemSlot, long ItemRU, string CompareCabinet, long CompareSlot, long CompareRU)
        {
            if (CompareSlot == -1)
                return false;

            if (Operators.CompareString(ItemCabinet, CompareCabinet, false) != 0)
            {
                return false;
            }

            long Bottom;
            long Top;
            long ItemTop = ItemSlot + ItemRU - 1;
            long ItemBottom = ItemSlot;

            Top = CompareSlot + CompareRU - 1;
            Bottom = CompareSlot;

            // Example: an item at slot 10 with 2 RU spans 10..11, and one at slot 11 with 3 RU
            // spans 11..13. ItemTop 11 falls in 11..13, so the result is true. Adjacent ranges
            // such as 10..11 and 12..13 do not collide.
            if (ItemTop >= Bottom & ItemTop <= Top) { return true; }
            if (ItemBottom <= Top & ItemBottom >= Bottom) { return true; }
            if (ItemBottom <= Bottom & ItemTop >= Top) { return true; }
            return false;
        }

        /// <summary>
        /// Drives UpdateSaveButton: each Disabled value keeps the caption of its enabled
        /// counterpart but turns the button off.
        /// </summary>
        public enum SaveMode
        {

            Save = 0,
            Add = 1,
            DisabledSave = 2,
            DisabledAdd = 3
        }

        public enum SummaryPanel
        {
            AggrSummary = 0,
            ClusterSummary = 1,
            ControllerSummary = 2,
            FlexvolSummary = 3,
            LUNSummary = 4,
            iGroupSummary = 5
        }

        /// <summary>
        /// Caption is "Add" or "Save" plus a space and appendedStr when that is non-empty, e.g. Add
        /// with "LUN" gives "Add LUN". Enabled is true only for Save and Add. appendedStr must not
        /// be null because its Length is read. A value outside the enum leaves the button
        /// untouched.
        /// </summary>
        public static void UpdateSaveButton(Button SaveButton, SaveMode Mode, string appendedStr = "")
        {
            switch (Mode)
            {
                case SaveMode.Add:
                    SaveButton.Enabled = true;
                    SaveButton.Text = "Add" + Conversions.ToString(Interaction.IIf(appendedStr.Length > 0, " " + appendedStr, ""));
                    break;
                case SaveMode.Save:
                    SaveButton.Enabled = true;
                    SaveButton.Text = "Save" + Conversions.ToString(Interaction.IIf(appendedStr.Length > 0, " " + appendedStr, ""));
                    break;
                case SaveMode.DisabledAdd:
                    SaveButton.Enabled = false;
                    SaveButton.Text = "Add" + Conversions.ToString(Interaction.IIf(appendedStr.Length > 0, " " + appendedStr, ""));
                    break;
                case SaveMode.DisabledSave:
                    SaveButton.Enabled = false;
                    SaveButton.Text = "Save" + Conversions.ToString(Interaction.IIf(appendedStr.Length > 0, " " + appendedStr, ""));
                    break;
            }
        }

        /// <summary>
        /// Overload taking whole captions: the save caption is used for Save and DisabledSave, the
        /// add caption for Add and DisabledAdd.
        /// </summary>
        public static void UpdateSaveButton(Button SaveButton, SaveMode Mode, string saveModeStr, string addModeStr)
        {
            switch (Mode)
            {
                case SaveMode.Add:
                    SaveButton.Enabled = true;
                    SaveButton.Text = addModeStr;
                    break;
                case SaveMode.Save:
                    SaveButton.Enabled = true;
                    SaveButton.Text = saveModeStr;
                    break;
                case SaveMode.DisabledAdd:
                    SaveButton.Enabled = false;
                    SaveButton.Text = addModeStr;
                    break;
                case SaveMode.DisabledSave:
                    SaveButton.Enabled = false;
                    SaveButton.Text = saveModeStr;
                    break;
            }
        }

        /// <summary>
        /// Reads the "DefaultSnapReserveAggr" setting as a number; the stored text must be numeric,
        /// or the conversion throws.
        /// </summary>
        public static long GetDefaultSnapReserveAggr()
        {
            return Conversions.ToLong(getApplicationSetting("DefaultSnapReserveAggr"));
        }

        /// <summary>
        /// Checks ATA, then FC, then SAS as case-sensitive substrings, and the first family found
        /// wins: "SATA" counts as ATA because it contains "ATA". If none matches, a message box is
        /// shown and the enum's zero-valued default is returned.
        /// </summary>
        public static SDS_Globals.DiskConnectivityType GetDiskConnectivityType(string DiskType)
        {
            if (IsDiskATA(DiskType))
            {
                return SDS_Globals.DiskConnectivityType.ATA;
            }
            if (IsDiskFC(DiskType))
            {
                return SDS_Globals.DiskConnectivityType.FC;
            }
            if (IsDiskSAS(DiskType))
            {
                return SDS_Globals.DiskConnectivityType.SAS;
            }

            Interaction.MsgBox("GetDiskConnectivityType: Cannot determine type of " + DiskType + ".");

            return default(SDS_Globals.DiskConnectivityType);
        }


        public static bool IsDiskATA(string DiskType)
        {
            // Any name containing "ATA" qualifies, so this test also accepts "SATA";
            // GetDiskConnectivityType relies on it being checked first.
            if (Operators.LikeString(DiskType,"*ATA*", CompareMethod.Binary))
            {
                return true;
            }
            return false;

        }


        public static bool IsDiskFC(string DiskType)
        {
            // Case-sensitive substring test, so "fc" in lowercase does not count.
            if (Operators.LikeString(DiskType,"*FC*", CompareMethod.Binary))
            {
                return true;
            }
            return false;

        }

        public static bool IsDiskSAS(string DiskType)
        {
            if (Operators.LikeString(DiskType,"*SAS*", CompareMethod.Binary))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Order matters: the exact name "FCVI" is tested before the "FC*" prefix, which would
        /// otherwise class it as a Fibre Channel card. "SAS" must be the whole text, while
        /// "Ethernet*" is a prefix. Anything else becomes OtherCard.
        /// </summary>
        public static SDS_Globals.PCICardType CardType(string mytext)
        {
            if (Operators.LikeString (mytext,"FCVI", CompareMethod.Binary))
            {
                return SDS_Globals.PCICardType.ClusterCard;
            }
            if (Operators.LikeString (mytext,"FC*", CompareMethod.Binary))
            {
                return SDS_Globals.PCICardType.FibreChannelCard;
            }
            if (Operators.LikeString (mytext,"Ethernet*", CompareMethod.Binary))
            {
                return SDS_Globals.PCICardType.EthernetCard;
            }
            if (Operators.LikeString(mytext,"SAS", CompareMethod.Binary))
            {
                return SDS_Globals.PCICardType.SASAdapterCard;
            }

            return SDS_Globals.PCICardType.OtherCard;
        }

        /// <summary>
        /// A description with neither word counts as single-port. "Dual" is tested before "Quad",
        /// and both are case-sensitive substrings matched anywhere in the text.
        /// </summary>
        public static long GetCardPortCount(string CardDescription)
        {
            long count = 1;
            if (Operators.LikeString (CardDescription, "*Dual*", CompareMethod.Binary))
            {
                return 2;
            }
            if (Operators.LikeString (CardDescription, "*Quad*", CompareMethod.Binary))
            {
                return 4;
            }
            return count;
        }

        /// <summary>
        /// GenerateSaveDir already ends with a backslash, so the joined path holds two backslashes
        /// before the file name.
        /// </summary>
        public static string GenerateSaveFilePath(string BaseDir, string Company, string Project, string Version = "")
        {
            string result = GenerateSaveDir(BaseDir, Company, Project) + "\\" + GenerateSaveFileName(BaseDir, Company, Project, Version);
            return result;
        }

        /// <summary>
        /// Builds "&lt;Company&gt;_&lt;Project&gt;[_&lt;Version&gt;].ads" from the trimmed company
        /// and project, adding Version only when it is non-empty. Example: " Co ", "Plan", "3"
        /// gives "Co_Plan_3.ads".
        /// </summary>
        public static string GenerateSaveFileName(string BaseDir, string Company, string Project, string Version = "")
        {
            string result = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject((object)(Strings.Trim(Company) + "_" + Strings.Trim(Project)), Interaction.IIf((Operators.CompareString(Version, "", false) != 0), "_" + Version, "")), ".ads"));
            return result;
        }

        /// <summary>
        /// Returns BaseDir\Company\Project\ with company and project trimmed and a trailing
        /// backslash. BaseDir is used as given, so a base ending in a backslash produces a doubled
        /// separator.
        /// </summary>
        public static string GenerateSaveDir(string BaseDir, string Company, string Project)
        {
            string result = BaseDir + "\\" + Strings.Trim(Company) + "\\" + Strings.Trim(Project) + "\\";
            return result;
        }


        /// <summary>
        /// Same layout as GenerateSaveDir, but the base comes from the "OutputPath" setting, and a
        /// separator is added only when that setting does not already end in a backslash. Example:
        /// "D:\out" with " Co " and "Plan" gives "D:\out\Co\Plan\". The string is returned typed as
        /// object.
        /// </summary>
        public static object GenerateSaveDirStandAlone(string customerName, string projectName)
        {
            string result ;
            string Company = Strings.Trim(customerName);
            string Project = Strings.Trim(projectName);

            result = getApplicationSetting("OutputPath");


            if (Company == null || Project == null)
            {
                Interaction.MsgBox("No company or project information saved.");
                return null;
            }
            object Path = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject((object)result, Interaction.IIf(Operators.CompareString(Strings.Right(result, 1), "\\", false) == 0, "", "\\")), Company), "\\"), Project), "\\"));
            return Path;
        }

        /// <summary>
        /// Returns one more than the number of siblings whose name starts with Name followed by
        /// "(", giving the next suffix number. Volumes are counted per filer; LUNs and qtrees are
        /// counted per filer and volume, both read from dr. Example: "data(1)" and "data(2)" give 3
        /// for "data". Other node types return 0.
        /// </summary>
        public static long GetNextInstance(FilerDataSet FilerDS, DataRow dr, string Name, SDS_Globals.NodeType myType)
        {
            long FilerID = Conversions.ToLong(dr["FilerID"]);
            long count = default(long);
            // Single quotes are doubled so the name can sit inside the quoted DataTable filter
            // literal, where "(%" matches an opening parenthesis followed by anything.
            string filterName = Name == null ? null : Name.Replace("'", "''");
            switch (myType)
            {
                case SDS_Globals.NodeType.FlexVolume:
                    return FilerDS.FlexVol.Select("FilerID = " + Conversions.ToString(FilerID) + " AND Name like '" + filterName + "(%'").Length + 1;
                case SDS_Globals.NodeType.LUN:
                    long VolumeID = Conversions.ToLong(dr["VolumeID"]);
                    return FilerDS.LUN.Select("FilerID = " + Conversions.ToString(FilerID) + " AND VolumeID = " + Conversions.ToString(VolumeID) + " AND Name like '" + filterName + "(%'").Length + 1;
                case SDS_Globals.NodeType.Qtree:
                    VolumeID = Conversions.ToLong(dr["VolumeID"]);
                    return FilerDS.Qtree.Select("FilerID = " + Conversions.ToString(FilerID) + " AND VolumeID = " + Conversions.ToString(VolumeID) + " AND Name like '" + filterName + "(%'").Length + 1;
            }
            return count;
        }
        /// <summary>
        /// Wraps the bytes in a read-only MemoryStream and a decompressing GZipStream. Nothing is
        /// decompressed until the caller reads, so invalid data fails only at read time. Null input
        /// returns null. The caller owns the stream, and disposing it also disposes the inner
        /// memory stream.
        /// </summary>
        public static Stream Load_Zipped_XML(byte[] bytes)
        {
            GZipStream zipStream = null;
            if (!(bytes == null))
            {
                MemoryStream memStream = new MemoryStream(bytes, false);
                zipStream = new GZipStream(memStream, System.IO.Compression.CompressionMode.Decompress);
            }
            return zipStream;
        }
        /// <summary>
        /// Looks the key up in the shared SDS_Globals.ASPEN_Settings dictionary and converts the
        /// value to text; a missing key returns null rather than throwing.
        /// </summary>
        public static string getApplicationSetting(string strKey)
        {
            if (SDS_Globals.ASPEN_Settings.ContainsKey(strKey))
            {
                return Conversions.ToString(SDS_Globals.ASPEN_Settings[strKey]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Moves the current save file, rather than copying it, into a RecentSaveFiles folder under
        /// the project's save directory with a time-stamped name, after pruning one old backup.
        /// Because the original is moved away, the new save must be written afterwards. A missing
        /// OriginalFile is simply not moved.
        /// </summary>
        public static void MakeBackupCopy(string OriginalFile, string Basedir, string Company, string Project)
        {

            // GenerateSaveDir already ends with a backslash, so this path holds a doubled
            // separator; every file-system call below passes it through FixFileName, which
            // collapses the pair.
            string SaveDir = GenerateSaveDir(Basedir, Company, Project) + "\\RecentSaveFiles";
            
                DateTime dateTimeValue = DateTime.Now;
                // Timestamp fields are joined without zero padding: year, month and day, an
                // underscore, then hour, minute and second. ".bak" is passed as the version, so
                // GenerateSaveFileName appends ".ads" after it and the name ends in ".bak.ads".
                // Two saves within one second give the same name, and File.Move throws when the
                // target already exists.
                string SaveFileName = GenerateSaveFileName(Basedir, Company, Project, Conversions.ToString(dateTimeValue.Year) + Conversions.ToString(dateTimeValue.Month) + Conversions.ToString(dateTimeValue.Day) + "_" + Conversions.ToString(dateTimeValue.Hour) + Conversions.ToString(dateTimeValue.Minute) + Conversions.ToString(dateTimeValue.Second) + ".bak");
                string NewFile = SaveDir + "\\" + SaveFileName;
                DirectoryInfo di;
                FileInfo[] fi;
                if (!System.IO.Directory.Exists(FixFileName(SaveDir)))
                {
                    System.IO.Directory.CreateDirectory(FixFileName(SaveDir));
                }

                di = new DirectoryInfo(FixFileName(SaveDir));
                fi = di.GetFiles();
                // FileInfoComparer sorts newest first by last write time, so index 4 is the
                // fifth-newest file.
                Array.Sort(fi, new FileInfoComparer());

                // With more than four files present, only the fifth-newest is deleted, and only
                // when its name lacks "_AutoGenerate"; at most one file is removed per call.
                if ((fi.Length > 4) && (!fi[4].FullName.Contains("_AutoGenerate")))
                {
                    System.IO.File.Delete(fi[4].FullName);

                }

                if ((System.IO.File.Exists(FixFileName(OriginalFile))))
                {
                    System.IO.File.Move(FixFileName(OriginalFile), FixFileName(NewFile));
                }


       }



        /// <summary>
        /// A non-null system row overrides the Model and IsClustered arguments. If the platform
        /// data knows the model, the answer is ControllerCountPerChassis &gt; 1. Otherwise a
        /// non-clustered system returns false, and a clustered one falls back to the cluster-aware
        /// lookup.
        /// </summary>
        public static bool isSingleEnclosure(FilerDataSet.StorageSystemRow system, string Model = "", bool IsClustered = false)
        {

            if (system != null)
            {
                Model = system.Model;
                IsClustered = system.Clustered ;
            }

            bool flag;
            GaldaLor.Synergy.Data.DM.PlatformModelRow result = SynergyDataManager.getInstance.getGaldaLorPlatform(Model);
            if (result != null)
            {
                return result.ControllerCountPerChassis > 1 ? true : false;
            }


            if (!IsClustered)
            {
                return false;
            }

            flag = false;
            if (result != null && !result.IsHasIOExpansionModuleNull())
            {
                flag = result.HasIOExpansionModule.Equals("yes");
            }

            // The fallback row is read without a null check, so the cluster-aware lookup must find
            // the model.
            result = GetDMPlatformRowFromSDSModelName(Model, IsClustered, flag);
            return result.ControllerCountPerChassis > 1 ? true : false;

        }


        /// <summary>
        /// Every "/" becomes "__", so a company or project name containing a slash stays one folder
        /// level, and every pair of backslashes collapses to one. Example: "out" + two backslashes
        /// + "Co/X" becomes "out\Co__X".
        /// </summary>
        public static string FixFileName(string filename)
        {
            Match mtch = default(Match);
            mtch = Regex.Match(filename, "/");
            if (mtch != null)
            {
                filename = filename.Replace("/", "__");
            }

            mtch = Regex.Match(filename, @"\\");
            if (mtch != null)
            {
                filename = filename.Replace(@"\\", @"\");
            }

            return filename;
        }


        /// <summary>
        /// Recalculates the sizes of every FlexVol row through a DBHelper bound to the same data
        /// set.
        /// </summary>
        public static void UpdateFlexvolSizes(FilerDataSet filerDS)
        {
            DBHelper dbHelp = new DBHelper(filerDS);
            foreach (FilerDataSet.FlexVolRow myVolume in filerDS.FlexVol)
            {
                // C# does not allow a foreach variable to be passed by ref, so a local copy of the
                // row reference is handed over. Changes to the row itself persist, but any other
                // row assigned to the ref is discarded.
                FilerDataSet.FlexVolRow volume = myVolume;
                dbHelp.RecalcVolumeSizes(ref volume);
            }
        }


        /// <summary>
        /// str1 is the text looked for and str2 the text searched, so with isMatchWhole false "ab"
        /// matches "cabd". isIgnoreCase lowercases both first; otherwise the whole-match comparison
        /// is exact and case-sensitive.
        /// </summary>
        public static bool isTextMatch(string str1, string str2, bool isIgnoreCase, bool isMatchWhole)
        {
            if (isIgnoreCase)
            {
                str1 = str1.ToLower();
                str2 = str2.ToLower();

            }
            if (isMatchWhole)
            {
                if (Operators.CompareString(str1, str2, false) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (str2.Contains(str1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// The limit is 28 disks per port beyond the first four, capped by a version-dependent
        /// ceiling. Example: 16 ports on 7.3.2 or later gives 28 × 12 = 336, below the 672 ceiling;
        /// 40 ports gives 1008, capped to 672. Four ports give 0, fewer give a negative value, and
        /// an empty version string returns 0 at once.
        /// </summary>
        public static int getMaxNumberOfDiskOfFMC(int numberOfPorts, string ontapVersion )
        {
            int MAX_DISK_BY_ONTAP_VERSION;
            int MAX_DISK_OF_FMC;
            MAX_DISK_OF_FMC = 0;
            MAX_DISK_BY_ONTAP_VERSION = 0;

            if (ontapVersion.Length == 0)
            {
                return 0;
            }

            // ONTAP 7.3.2 and later
            if (ASPEN_Util.isValidONTAPVersion(ontapVersion, "7.3.2"))
            {
                MAX_DISK_BY_ONTAP_VERSION = 672;

            }
            else if (ASPEN_Util.isValidONTAPVersion(ontapVersion, "7.2.5.1"))
            {
                // ONTAP 7.2.5.1 and later
                MAX_DISK_BY_ONTAP_VERSION = 504;

            }
            else
            {
                MAX_DISK_BY_ONTAP_VERSION = 336;
            }

            MAX_DISK_OF_FMC = (28*(numberOfPorts - 4));
            if (MAX_DISK_OF_FMC > MAX_DISK_BY_ONTAP_VERSION)
            {
                MAX_DISK_OF_FMC = MAX_DISK_BY_ONTAP_VERSION;
            }

            return MAX_DISK_OF_FMC;
        }

        /// <summary>
        /// Inside the character class the parentheses are literal, so the regex alone would accept
        /// a leading "(" or ")"; the Contains test then rejects any parenthesis. Net rule: start
        /// with a letter, digit or underscore, then letters, digits, underscores, dots or hyphens.
        /// "host-01" passes; "-host", "a b" and the empty string fail.
        /// </summary>
        public static bool IsValidHostName(string strName)
        {
            Regex rgx = new Regex("^[a-zA-Z0-9(_)][0-9a-zA-Z_\\.-]*$");
            return rgx.IsMatch(strName) & !(strName.Contains("(") | strName.Contains(")"));
        }


        /// <summary>
        /// Like the host name rule, but the first character must be a letter or underscore, and
        /// dots and hyphens are not allowed anywhere: "vol_1" passes, "1vol" and "vol.1" fail.
        /// </summary>
        public static bool IsValidAggrVolName(string strName)
        {
            Regex rgx = new Regex("^[a-zA-Z(_)][0-9a-zA-Z_]*$");
            return rgx.IsMatch(strName) & !(strName.Contains("(") | strName.Contains(")"));
        }
        public static bool IsValidLUNName(string strName)
        {
            // The first-character class also lists "(", ")" and ".", and no parenthesis filter
            // follows, so "(lun" and ".lun" pass. Later characters may be letters, digits,
            // underscores or dots.
            Regex rgx = new Regex("^[a-zA-Z(_)(.)][0-9a-zA-Z_.]*$");
            return rgx.IsMatch(strName);
        }


        public static bool IsValidCustProjName(string strName)
        {
            // Spaces are allowed anywhere, including first, and parentheses are rejected by the
            // Contains test. "Team 7" and "_x" pass; the empty string fails because one first
            // character is required.
            Regex rgx = new Regex("^[a-zA-Z0-9(_)(-)( )][ 0-9a-zA-Z-_.]*$");
            return rgx.IsMatch(strName) & !(strName.Contains("(") | strName.Contains(")"));
        }


        /// <summary>
        /// True when the first version is at least the second, or strictly above it when
        /// includeCompareOntapVersion is false. Dot-separated components are compared as integers
        /// from left to right, and the first unequal component decides: "8.1.1" against "7.3.2" is
        /// true at 8 &gt; 7, and "7.2.9" is false at 2 &lt; 3.
        /// </summary>
        public static bool isValidONTAPVersion(string strOntapversion, string compareOntapVersion, bool includeCompareOntapVersion = true)
        {

            string[] ontapsg = strOntapversion.Split('.');
            string[] OntapInput = compareOntapVersion.Split('.');
            int lLoop;

            for (lLoop = 0; lLoop <= ontapsg.Length - 1; lLoop++)
            {
                if (OntapInput.Length < lLoop + 1)
                    return true;
                // Empty input components, as in "7..3" or an empty string, are skipped rather than
                // compared; an empty string therefore ends up false at the length check below.
                if (Operators.CompareString(ontapsg[lLoop], "", false) == 0)
                    continue;
                string ontapVersionno = ontapsg[lLoop];
                string ontapVersionno_1 = OntapInput[lLoop];
                // In a non-numeric component each non-digit character is replaced by "0" before
                // conversion, so suffixed parts still compare as numbers: "1 7-Mode" becomes
                // "10700000".
                if (!Information.IsNumeric(ontapVersionno))
                {
                    ontapVersionno = Regex.Replace(ontapVersionno, @"\D", "0");
                }
                if (!Information.IsNumeric(ontapVersionno_1))
                {
                    ontapVersionno_1 = Regex.Replace(ontapVersionno_1, @"\D", "0");
                }
                Int64 inputVer = Conversions.ToLong(ontapVersionno);
                Int64 sgVer = Conversions.ToLong(ontapVersionno_1);
                if (inputVer != sgVer)
                {
                    if (inputVer > sgVer)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }


            // All input components matched but the reference has more: "7.3" against "7.3.2" is
            // false.
            if (OntapInput.Length > ontapsg.Length)
            {
                return false;
            }

            // Reached only on an exact match, which counts as valid only when the reference
            // version itself is included.
            if (includeCompareOntapVersion == true)
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// Two spares cover up to 100 disks, plus one more for each started block of 85 beyond
        /// that. Example: 300 disks is 200 over, two full blocks with 30 left, so 2 + 3 = 5;
        /// exactly 270 is 170 over, two blocks with none left, so 4. Zero returns 0, and negative
        /// counts fall through to 2.
        /// </summary>
        public static int getNumberOfSpareDisks(int diskcount)
        {

            if (diskcount == 0)
            {
                return 0;
            }

            int spareNumber;
            spareNumber = 2;

            if (diskcount > 100)
            {
                int moreDiskCount;
                int extraSets;
                moreDiskCount = (diskcount - 100) % 85;
                extraSets = (diskcount - 100) / 85;
                if (moreDiskCount == 0)
                {
                    spareNumber = spareNumber + extraSets;

                }
                else
                {

                    spareNumber = spareNumber + (extraSets + 1);
                }
            }
            return spareNumber;
        }

        /// <summary>
        /// Zero disks short-circuits to 0 without using the calculator. Otherwise every input is
        /// assigned before QualifyingSparesRequired is read, and the balanced level is always used.
        /// </summary>
        public static int getTR3838NumberOfBalancedSpareDisks(int diskcount, int numberOfRaidGroups, bool isEntryLevelSystem)
        {

            if (diskcount == 0)
            {
                return 0;
            }


            TR3838SpareCountCalculator spareCalc = new TR3838SpareCountCalculator();

            spareCalc.RaidGroupCount = numberOfRaidGroups;
            spareCalc.IsQualifiedEntryLevelSystem = isEntryLevelSystem;
            spareCalc.SparesLevel = SparesLevel.Balanced;
            spareCalc.DriveCount = diskcount;
            
            return spareCalc.QualifyingSparesRequired;

        }

        /// <summary>
        /// Returns true only when neither FabricMetroCluster nor StrechMetroCluster is set, the
        /// model is on the IsDS4243Model list and the version passes the 7.3.2 floor.
        /// </summary>
        public static bool IsDS4243Controller(FilerDataSet.StorageSystemRow drStorage)
        {
            // Null flag columns count as false; the Is...Null checks come first because a typed
            // row throws when a null column is read.
            bool isFMC = drStorage.IsFabricMetroClusterNull() ? false : drStorage.FabricMetroCluster;
            bool isSMC = drStorage.IsStrechMetroClusterNull() ? false : drStorage.StrechMetroCluster;

            bool isSupportedModel;
            bool isSupportedONTAP;

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4243Model(drStorage.Model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.2");

            if (isFMC | isSMC | !isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same metro-cluster exclusion and 7.3.2 version floor as IsDS4243Controller.
        /// </summary>
        public static bool IsDS4246Controller(FilerDataSet.StorageSystemRow drStorage)
        {
            bool isFMC = drStorage.IsFabricMetroClusterNull() ? false : drStorage.FabricMetroCluster;
            bool isSMC = drStorage.IsStrechMetroClusterNull() ? false : drStorage.StrechMetroCluster;

            bool isSupportedModel;
            bool isSupportedONTAP;

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4243Model(drStorage.Model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.2");

            if (isFMC | isSMC | !isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// The floor is 7.3.3, except for models containing "FAS2040" or "FAS2050": for them a
        /// version starting with "7" needs 7.3.4 and one starting with "8" needs 8.0.1. Other
        /// prefixes keep the 7.3.3 result.
        /// </summary>
        public static bool IsDS2246Controller(FilerDataSet.StorageSystemRow drStorage)
        {
            bool isFMC = drStorage.IsFabricMetroClusterNull() ? false : drStorage.FabricMetroCluster;
            bool isSMC = drStorage.IsStrechMetroClusterNull() ? false : drStorage.StrechMetroCluster;

            bool isSupportedModel;
            bool isSupportedONTAP;

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4243Model(drStorage.Model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.3");

            if (drStorage.Model.Contains("FAS2040") | drStorage.Model.Contains("FAS2050"))
            {
                if (drStorage.ONTAPVersion.StartsWith("7"))
                {
                    isSupportedONTAP = isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.4");
                }
                else if (drStorage.ONTAPVersion.StartsWith("8"))
                {
                    isSupportedONTAP = isValidONTAPVersion(drStorage.ONTAPVersion, "8.0.1");
                }
            }
            if (isFMC | isSMC | !isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Instead of a fixed model list, asks the platform data whether a DS4486 shelf is bound to
        /// this model and version, comparing names case-insensitively through ToUpper. The binding
        /// row is used without a null check, so the model and version pair must exist in that data.
        /// </summary>
        public static bool IsDS4486Controller(FilerDataSet.StorageSystemRow drStorage)
        {
            bool isFMC = drStorage.IsFabricMetroClusterNull() ? false : drStorage.FabricMetroCluster;
            bool isSMC = drStorage.IsStrechMetroClusterNull() ? false : drStorage.StrechMetroCluster;

            GaldaLor.Synergy.Data.DM.BoundPlatformOSRow bindingRow = SynergyDataManager.getInstance.getPlatformOSBindingRow(drStorage.Model, drStorage.ONTAPVersion);
            GaldaLor.Synergy.Data.DM.ShelfRow row = bindingRow.GetBoundPlatformOSShelfRows().Where(boundShelf => boundShelf.ShelfRow.ShelfName.ToUpper() == "DS4486").Select(boundShelf => boundShelf.ShelfRow ).FirstOrDefault();
            
            if (isFMC | isSMC | row == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overload for callers without a row: the same rule as the row version, with the
        /// metro-cluster flags passed in.
        /// </summary>
        public static bool IsDS4243Controller(bool IsFMC, bool ISSMC, string model, string OnTapVersion)
        {
            bool isSupportedModel;
            bool isSupportedONTAP;

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4243Model(model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(OnTapVersion, "7.3.2");
            if (IsFMC | ISSMC | !isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the model against IsDS4246Model with the 7.3.2 floor.
        /// </summary>
        public static bool IsDS4246Controller(bool IsFMC, bool ISSMC, string model, string OnTapVersion)
        {
            bool isSupportedModel;
            bool isSupportedONTAP;

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4246Model(model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(OnTapVersion, "7.3.2");
            if (IsFMC | ISSMC | !isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Metro-cluster systems return early. This overload applies only the 7.3.3 floor, without
        /// the FAS2040/FAS2050 exceptions of the row version.
        /// </summary>
        public static bool IsDS2246Controller(bool IsFMC, bool ISSMC, string model, string OnTapVersion)
        {
            bool isSupportedModel;
            bool isSupportedONTAP;
            if (IsFMC | ISSMC)
            {
                return false;
            }

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4243Model(model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            isSupportedONTAP = isValidONTAPVersion(OnTapVersion, "7.3.3");
            if (!isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }

        public static bool IsDS4486Controller(bool IsFMC, bool ISSMC, string model, string OnTapVersion)
        {
            bool isSupportedModel;
            bool isSupportedONTAP;
            if (IsFMC | ISSMC)
            {
                return false;
            }

            isSupportedModel = false;
            isSupportedONTAP = false;
            if (IsDS4486Model(model))
            {
                isSupportedModel = true;
            }
            else
            {
                isSupportedModel = false;
            }
            // The reference "8.1.1 7-Mode" goes through the non-digit replacement in
            // isValidONTAPVersion, so the input's third component is compared with that converted
            // number.
            isSupportedONTAP = isValidONTAPVersion(OnTapVersion, "8.1.1 7-Mode");
            if (!isSupportedModel | !isSupportedONTAP)
            {
                return false;
            }
            return true;
        }

        public static bool IsDS4243Model (string Model)
        {
            // Like patterns are case-sensitive. "*32*" and "*62*" match those digits anywhere, so
            // a name such as "V3270" qualifies; the other patterns are prefixes. The
            // non-short-circuit | evaluates every pattern.
            if (Operators.LikeString(Model, "FAS60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "*32*", CompareMethod.Binary) |
                Operators.LikeString(Model, "*62*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS31*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V31*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS3040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS3070*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3070*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2050*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2240*", CompareMethod.Binary))
            {
                return true;
            }

            return false;
        }

        public static bool IsDS4246Model(string Model)
        {
            // Same model list as IsDS4243Model.
            if (Operators.LikeString(Model, "FAS60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "*32*", CompareMethod.Binary) |
                Operators.LikeString(Model, "*62*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS31*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V31*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS3040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS3070*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3070*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2040*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2050*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS2240*", CompareMethod.Binary))
            {
                return true;
            }

            return false;
        }

        public static bool IsDS4486Model(string Model)
        {
            // "*3270*" matches anywhere, and "SA62**" behaves like "SA62*"; all other patterns are
            // prefixes.
            if (Operators.LikeString(Model, "FAS3240*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3240*", CompareMethod.Binary) |
                Operators.LikeString(Model, "*3270*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V3270*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "FAS62*", CompareMethod.Binary) |
                Operators.LikeString(Model, "V62*", CompareMethod.Binary) |
                Operators.LikeString(Model, "SA60*", CompareMethod.Binary) |
                Operators.LikeString(Model, "SA62**", CompareMethod.Binary))
            {
                return true;
            }

            return false;
        }

        public static bool IsValidEmail(string strEmail)
        {
            Regex rgx = new Regex("^[A-Za-z0-9._%-]+@[A-Za-z0-9.-]+\\.[a-zA-Z]{2,4}$");
            return rgx.IsMatch(strEmail);
        }


        /// <summary>
        /// Sums Disks over every shelf, takes the port count from the FC switch of the first FM
        /// cluster switch row, and compares the total plus the new disks with
        /// getMaxNumberOfDiskOfFMC. Element 0 is read unchecked, so at least one such row must
        /// exist. Example: 300 disks on 16 ports (limit 336) allows adding 36 but not 37.
        /// </summary>
        public static bool CanDisksAddedToFMC(FilerDataSet.StorageSystemRow ssr, int numberOfDisksToAdd)
        {

            int totalNumberOfDisks = 0;
            int maxNumberOfDiskOfFMC;
            int numberOfPorts;
            foreach (FilerDataSet.DiskShelfRow shelfRow in ssr.GetDiskShelfRows())
            {
                totalNumberOfDisks = totalNumberOfDisks  + shelfRow.Disks;
            }
            numberOfPorts = ssr.GetFMCLusterSwitchRows()[0].FCSwitchRow.GetFCSwitchPortRows().Length;

            maxNumberOfDiskOfFMC = getMaxNumberOfDiskOfFMC(numberOfPorts, ssr.ONTAPVersion);

            if (totalNumberOfDisks + numberOfDisksToAdd > maxNumberOfDiskOfFMC)
            {
                return false;
            }
            return true;

        }


          /// <summary>
          /// Returns an explanation of why the shelf families cannot be used, or an empty string
          /// when all checks pass. A set metro-cluster flag gets one fixed message. Otherwise
          /// families whose model list excludes the model are named, and only when every list
          /// accepts the model are the version floors reported.
          /// </summary>
          public static string NotValidShelfControllerMessage(FilerDataSet.StorageSystemRow drStorage)
        {

            bool isFMC = drStorage.IsFabricMetroClusterNull() ? false : drStorage.FabricMetroCluster;
            bool isSMC = drStorage.IsStrechMetroClusterNull() ? false : drStorage.StrechMetroCluster;

            bool isNotSupportedModel;
            bool isSupportedONTAP486;
            bool isSupportedONTAP4246;

            if (isFMC | isSMC)
            {
                return "DS4243/DS2246/DS4486/DS4246 is not supported for MetroCluster (Fabric/Stretch)";
            }


            isNotSupportedModel = false;
            isSupportedONTAP486 = false;
            isSupportedONTAP4246 = false;
            // isNotSupportedModel is true when the model is on the DS4243 list; "DS4243/DS2246" is
            // added to the message when it is false.
            if (IsDS4243Model(drStorage.Model))
            {
                isNotSupportedModel = true;
            }
            else
            {
                isNotSupportedModel = false;
            }

            if (IsDS4486Model(drStorage.Model))
            {
                isSupportedONTAP486 = true;
            }

            if (IsDS4246Model(drStorage.Model))
            {
                isSupportedONTAP4246 = true;
            }

            // Unsupported families are joined with "/": a model on none of the lists gives
            // "DS4243/DS2246/DS4486/DS4246 is not supported for <model>".
            string returnNotSupportModelMessage = string.Empty;
            if (!isNotSupportedModel)
            {
                returnNotSupportModelMessage = "DS4243/DS2246";
            }

            if (!isSupportedONTAP486)
            {
                if (!string.IsNullOrEmpty(returnNotSupportModelMessage))
                {
                    returnNotSupportModelMessage = returnNotSupportModelMessage + "/DS4486" ;
                }
                else
                {
                    returnNotSupportModelMessage = "DS4486";
                }
            }

            if (!isSupportedONTAP4246)
            {
                if (!string.IsNullOrEmpty(returnNotSupportModelMessage))
                {
                    returnNotSupportModelMessage = returnNotSupportModelMessage + "/DS4246";
                }
                else
                {
                    returnNotSupportModelMessage = "DS4246";
                }
            }

            if (!string.IsNullOrEmpty(returnNotSupportModelMessage))
            {
                // Not supported
                return returnNotSupportModelMessage + " is not supported for " + drStorage.Model;
            }


            bool isSupportedDS4243ONTAP;
            bool isSupportedDS2246ONTAP;
            bool isSupportedDS4486ONTAP;
            bool isSupportedDS4246ONTAP;

            isSupportedDS4243ONTAP = false;
            isSupportedDS4243ONTAP = ASPEN_Util.isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.2");

            isSupportedDS2246ONTAP = false;
            isSupportedDS2246ONTAP = ASPEN_Util.isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.3");

            isSupportedDS4486ONTAP = false;
            isSupportedDS4486ONTAP = ASPEN_Util.isValidONTAPVersion(drStorage.ONTAPVersion, "8.1.1 7-Mode");

            isSupportedDS4246ONTAP = false;
            isSupportedDS4246ONTAP = ASPEN_Util.isValidONTAPVersion(drStorage.ONTAPVersion, "7.3.2");

            // Inside this block a line is appended for each failed floor, checked in the order
            // DS4243, DS2246, DS4486, DS4246. Example: version "7.3.2" passes 7.3.2 but fails
            // 7.3.3 and "8.1.1 7-Mode", so the text holds the DS2246 line followed by the DS4486
            // line.
            if ((!isSupportedDS4243ONTAP) | (!isSupportedDS2246ONTAP) | (!isSupportedDS4486ONTAP))
            {

                string returnStr = string.Empty;
                if (!isSupportedDS4243ONTAP)
                {
                    returnStr = returnStr + "DS4243 is only available with 7.3.2 or later Controller\r\n";
                }

                if (!isSupportedDS2246ONTAP)
                {
                    returnStr = returnStr + "DS2246 is only available with 7.3.3 or later Controller\r\n";
                }
                if (!isSupportedDS4486ONTAP)
                {
                    returnStr = returnStr + "DS4486 is only available with 8.1.1 7-Mode or later Controller";
                }
                if (!isSupportedDS4246ONTAP)
                {
                    returnStr = returnStr + "DS4246 is only available with 7.3.2 or later Controller";
                }



                return returnStr;
            }
            return "";

        }
         

        public static ArrayList getCFModes(string model)
        {

            // FAS270c FAS2040 FAS2050 FAS3040 FAS3070 FAS6040 FAS6070 FAS6080, FAS31x0, FAS32x0, FAS60x0
            ArrayList modeArray = new ArrayList(new string[] { "partner", "single_image", "dual_fabric", "standby", "mixed" });
            // Removals are independent because ArrayList.Remove ignores absent entries, and all
            // model tests are case-sensitive. Example: "FAS3040" loses partner, dual_fabric and
            // mixed, leaving single_image and standby; a model on none of the lists keeps every
            // mode except dual_fabric.
            if (Operators.CompareString(model, "FAS270c", false) == 0 |
                Operators.LikeString(model, "FAS20*", CompareMethod.Binary) |
                Operators.CompareString(model, "FAS3040", false) == 0 |
                Operators.CompareString(model, "FAS3070", false) == 0 |
                Operators.LikeString(model, "FAS31*", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS60*", CompareMethod.Binary))
            {
                modeArray.Remove("partner");
            }

            // dual_fabric survives only for the exact model "FAS270c".
            if (Operators.CompareString(model, "FAS270c", false) != 0)
            {
                modeArray.Remove("dual_fabric");
            }

            if (Operators.CompareString(model, "FAS270c", false) == 0 |
                Operators.LikeString(model, "FAS20*", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS31*", CompareMethod.Binary) |
                Operators.CompareString(model, "FAS6040", false) == 0 |
                Operators.LikeString(model, "FAS6080", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6030", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6070", CompareMethod.Binary))
            {
                modeArray.Remove("standby");
            }



            if (Operators.CompareString(model, "FAS270c", false) == 0 |
                Operators.LikeString(model, "FAS20*", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS30*", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS31*", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6040", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6080", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6030", CompareMethod.Binary) |
                Operators.LikeString(model, "FAS6070", CompareMethod.Binary))
            {
                modeArray.Remove("mixed");
            }

            return modeArray;
        }

        public static string GetValidIPAddress(string enteredIPAddress)
        {
            MatchCollection matchIpResult = Regex.Matches(enteredIPAddress, @"\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnorePatternWhitespace);
            if (matchIpResult.Count > 0)
            {
                return RemovePrecedingZerosFromIPAddress(matchIpResult[0].ToString());
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Each octet is parsed as an integer and written back, so "001" becomes "1"; the trailing
        /// dot left by the loop is trimmed at the end. Input must be four numeric parts, which
        /// GetValidIPAddress ensures.
        /// </summary>
        private static string RemovePrecedingZerosFromIPAddress(string matchedIPAddress)
        {
            Array arrayOfOctets = matchedIPAddress.Split(".".ToCharArray());
            Int16 octetCtr;
            string ipEntered = string.Empty;
            for (octetCtr = 0; octetCtr <= arrayOfOctets.Length - 1; octetCtr++)
            {
                ipEntered = ipEntered + Convert.ToInt32(arrayOfOctets.GetValue(octetCtr)) + ".";
            }
            return ipEntered.Trim(".".ToCharArray());
        }


        public static GaldaLor.Synergy.Data.DM.PlatformModelRow GetDMPlatformRowFromSDSModelName(string modelname, bool isClustered, bool hasIOExpansion = false)
        {
            return SynergyDataManager.getInstance.getDM().PlatformModel.FindModelConsideringWhetherSystemIsClustered(modelname, isClustered, hasIOExpansion);
        }

        /// <summary>
        /// Embeds model and OS verbatim; the matching dialog title comes from
        /// GetInvalidPlatformOSCombinationTitle.
        /// </summary>
        public static string GetInvalidPlatformOSCombinationMessage(string model, string OS)
        {
            return "SDS does not support " + model + " with " + OS +
                ". Please select a valid ONTAP version.";
        }

        public static string GetInvalidPlatformOSCombinationTitle()
        {
            return "Invalid Model/ONTAP combination";
        }

        /// <summary>
        /// Maps a decimal unit label to its binary counterpart ("GB" to "GiB"). GetBase10UnitLabel
        /// is the reverse mapping, and both return unknown labels unchanged, so applying either one
        /// to an already converted label changes nothing.
        /// </summary>
        public static string GetBase2UnitLabel(string Unit)
        {
            switch (Unit)
            {
                case "TB":
                    return "TiB";
                case "MB":
                    return "MiB";
                case "GB":
                    return "GiB";
                case "KB":
                    return "KiB";
            }
            return Unit;
        }

        public static string GetBase10UnitLabel(string Unit)
        {
            switch (Unit)
            {
                case "TiB":
                    return "TB";
                case "MiB":
                    return "MB";
                case "GiB":
                    return "GB";
                case "KiB":
                    return "KB";
            }
            return Unit;
        }

        /// <summary>
        /// Strips at most one suffix, tested in order: "HA" or "AE" (two characters), then a
        /// trailing "C"/"c", "E" or "A". Only when none applies is everything from the first hyphen
        /// dropped, and names starting with "FAS2240" are kept whole. Examples: "FAS3070HA" gives
        /// "FAS3070", "FAS2050c" gives "FAS2050", "X-Y" gives "X"; an empty name comes back empty.
        /// </summary>
        public static string ConvertToVisioStencilModelName(string ModelName)
        {
            int strLen = ModelName.Length;
            if (ModelName.EndsWith("HA"))
                ModelName = ModelName.Remove(strLen - 2, 2);
            else if (ModelName.EndsWith("AE"))
                ModelName = ModelName.Remove(strLen - 2, 2);
            else if (ModelName.EndsWith("C") | ModelName.EndsWith("c"))
                ModelName = ModelName.Remove(strLen - 1, 1);
            else if (ModelName.EndsWith("E"))
                ModelName = ModelName.Remove(strLen - 1, 1);
            else if (ModelName.EndsWith("A"))
                ModelName = ModelName.Remove(strLen - 1, 1);
            else if (ModelName.Contains("-") && !ModelName.StartsWith("FAS2240"))
                ModelName = ModelName.Substring(0, ModelName.IndexOf("-"));

            return ModelName;
        }

        /// <summary>
        /// Sorts newest first: the arguments to DateTime.Compare are swapped, so a later
        /// LastWriteTime sorts earlier. MakeBackupCopy relies on this order to choose which backup
        /// to delete.
        /// </summary>
        public class FileInfoComparer : IComparer<FileInfo>
        {
            public int Compare(FileInfo x, FileInfo y)
            {
                return DateTime.Compare(y.LastWriteTime, x.LastWriteTime);
            }
        }
    }
}
