/*
 * Drives one diagram run from start to finish. RunVisioOutput starts Visio through late binding,
 * opens a new document from the template and the stencil files, lets the selected view classes
 * draw onto it, then saves it in the project folder and reports the elapsed time and any
 * disclaimers. Every Visio handle lives in a static field. StartVisio fills vizApp, docObj,
 * pagesObj and every stencil field, so it must run before make_border, make_head, make_shelf or
 * move_shape_to_cabinet, which drop masters from those stencils and wrap their cell edits in undo
 * scopes on vizApp. make_shelf hands each new shelf to label_shelf for sizing and text, and
 * SaveVisio writes docObj, asking before it replaces an existing file.
 */
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.MyServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SDS_Utils;

namespace GaldaLor.ASPEN.Plugin_Output_Visio
{
    /// <summary>
    /// Marked as a Visual Basic module, so every member is static and the fields keep their state
    /// for the whole process; a second run overwrites them.
    /// </summary>
    [StandardModule]
    public sealed class VisioEngine
    {
        /// <summary>
        /// Set by StartVisio and used by every BeginUndoScope/EndUndoScope pair below; SaveVisio
        /// sets it back to null only when it writes a new file.
        /// </summary>
        internal static Microsoft.Office.Interop.Visio.Application vizApp;
        internal static Pages vizPages;
        internal static Page vizFrontPage;
        internal static Page vizRearPage;
        internal static Documents docsObj;
        /// <summary>
        /// The document created from the template; SaveVisio saves this one, so every view must
        /// draw into it.
        /// </summary>
        internal static Document docObj;
        internal static Pages pagesObj;

        /// <summary>
        /// Filled by open_stencils and null until then; the make_* methods read Masters from these
        /// without a null check, so StartVisio has to succeed first.
        /// </summary>
        internal static Document disks_Stencil;
        internal static Document cab_Stencil;
        internal static Document ess_Stencil;
        internal static Document fas_Stencil;
        internal static Document iocard_Stencil;
        internal static Document basic_Stencil;
        internal static Document brocade_Stencil;
        internal static Document vSeries_Stencil;

        /// <summary>
        /// Evaluated once when the type initializes, and ends with a backslash so stencil file
        /// names can be appended directly.
        /// </summary>
        private static string VisioStencilDir = ASPEN_Util.GetGaldaLorSynergyDirectory() + "\\VisioStencils\\";

        /// <summary>
        /// Reassigned for each storage system in the rear-view loop, so after a run it holds only
        /// the last one.
        /// </summary>
        private static Visio_RearView rearView;

        internal static VisioOutputOptions VizOptions;
        public static Page currentPageObj;
        /// <summary>
        /// Copied from the options dialog before any view is drawn, and only on the advanced path;
        /// the basic path never assigns it.
        /// </summary>
        public static FilerDataSet.StorageSystemRow[] drStorageSystem;

        /// <summary>
        /// Kept as Visio formula text so they can be assigned straight to FormulaU cells; some are
        /// RGB() formulas and others are bare numbers.
        /// </summary>
        public const string color_light_yellow = "RGB(255,255,170)";
        public const string color_tan = "RGB(255,204,153)";
        public const string color_lightblue = "RGB(108,108,255)";
        public const string color_blue2 = "RGB(18,18,255)";
        public const string color_lightgreen = "RGB(51,153,102)";
        public const string color_hotpink = "RGB(255,153,204)";
        public const string color_yellow = "5";
        public const string color_lightgreen2 = "RGB(204,255,204)";
        public const string color_orange = "RGB(255,153,0)";
        public const string color_grey = "14";
        public const string color_white = "1";
        public const string color_black = "0";

        public const double lun_margin_top = 0.5d;
        public const double lun_margin_bottom = 0.4d;
        public const double lun_margin_left = 0d;
        public const double lun_margin_right = 0d;
        public const double lun_h = 2.8d;
        public const long volume_columns = 3L;
        public const double vol_spacing = 1d;
        public const double text_h = 2d;
        public const double vol_w = 72d;
        public const double max_y = 192d;
        public const double min_y = 20d;
        public const double fmc_startx = 6d;
        public const double fmc_starty = 12.5d;


        /// <summary>
        /// Picks the basic or advanced flow from SDS_Globals.Feature_Advanced, draws, saves and
        /// times the run, then shows disclaimers based on the flags that the flow set.
        /// </summary>
        public static void RunVisioOutput(SDSProject proj)
        {
            FilerDataSet ds = proj.FilerDS;

            Visio_FrontView_V2 FrontView = new Visio_FrontView_V2(proj);
            bool log_metrics = false;
            bool has_pci_cards = false;

            // The basic flow draws only the cabinet front view and shows no options dialog.
            if (SDS_Globals.Feature_Advanced == false)
            {
                try
                {
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();

                    // A false result has already shown its own message; returning here also skips
                    // the disclaimer checks at the end of the method.
                    if (StartVisio() == false)
                        return;
                    FrontView.DoFrontView();
                    SaveVisio(proj.CustomerName, proj.ProjectName);

                    stopWatch.Stop();
                    // Elapsed milliseconds are shown as seconds; for example, 2345 ms is displayed
                    // as 2.345.
                    Interaction.MsgBox("Visio Completed in: " + Conversions.ToString(((double)stopWatch.ElapsedMilliseconds / 1000.0)), MsgBoxStyle.OkOnly, null);
                    // This flag doubles as the marker that the run finished without an exception,
                    // and it gates the existing-shelf disclaimer below.
                    log_metrics = true;
                    SDSMetricsLog.logSDSMetrics(6, proj.CustomerName, proj.ProjectName);
                }
                catch (Exception exc)
                {
                    // Sets and then clears the Visual Basic error state around the handler, so the
                    // Err object does not stay set after the exception is reported.
                    ProjectData.SetProjectError(exc);
                    Exception ex = exc;
                    ASPEN_Util.HandleEx(ex);
                    ProjectData.ClearProjectError();
                }
            }
            else
            {
                // The dialog is built from the project's data set, and its checkboxes and
                // storage-system selection control everything drawn below.
                VizOptions = new VisioOutputOptions(ds);

                if (VizOptions.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        Stopwatch stopWatch = new Stopwatch();
                        stopWatch.Start();
                        if (StartVisio() == false)
                            return;

                        drStorageSystem = VizOptions.drStorageSystem;
                        if (VizOptions.CB_CabinetView.Checked)
                        {
                            FrontView.DoFrontView();
                        }

                        if (VizOptions.CB_RearView1.Checked)
                        {
                            // A storage system with a null FabricMetroCluster value counts as not
                            // set and gets the general rear view.
                            foreach (FilerDataSet.StorageSystemRow storageSys in drStorageSystem)
                            {
                                if (storageSys.IsFabricMetroClusterNull() == false && storageSys.FabricMetroCluster == true)
                                {
                                    rearView = new Visio_RearView_FMC(proj, storageSys);
                                }
                                else
                                {
                                    rearView = new Visio_RearView_General(proj, storageSys);
                                }

                                rearView.DoRearView();
                            }
                            // Set once the loop ends, even when no storage systems were selected;
                            // it only decides which PCI card warning is shown.
                            has_pci_cards = true;
                        }

                        if (VizOptions.CB_LogicalStorageView.Checked)
                        {
                            Visio_LogicalView.DoLogicalView(proj);
                        }

                        // Saves once for all selected views; if no view checkbox was ticked, the
                        // template document is saved as it is.
                        SaveVisio(proj.CustomerName, proj.ProjectName);

                        stopWatch.Stop();
                        Interaction.MsgBox("Visio Completed in: " + Conversions.ToString(((double)stopWatch.ElapsedMilliseconds / 1000.0)), MsgBoxStyle.OkOnly, null);

                        log_metrics = true;
                        SDSMetricsLog.logSDSMetrics(1, proj.CustomerName, proj.ProjectName);
                    }
                    catch (Exception exc2)
                    {
                        ProjectData.SetProjectError(exc2);
                        Exception ex2 = exc2;
                        ASPEN_Util.HandleEx(ex2);
                        ProjectData.ClearProjectError();
                    }
                }
            }

            // Rows are filtered with a DataTable expression; the disclaimer appears only if the
            // run finished and at least one shelf row has Existing set to true.
            if (log_metrics && ds.DiskShelf.Select("Existing = true").Length > 0)
            {
                string Disclaimer_String = "";
                Disclaimer_String += "A site audit is required to determine actual shelf position and cabling. " + Constants.vbCrLf + Constants.vbCrLf;
                Disclaimer_String += "This diagram was produced from AutoSupport content. We can determine which shelves are connected to which loops, and which loops are connected to which controller ports. " + Constants.vbCrLf + Constants.vbCrLf;
                Disclaimer_String += "We cannot determine the order of shelves in a loop , or their physical position in the rack. The shelves in the loop are drawing in an order of shelf number.";

                // The PCI note is appended to the same message box instead of being shown
                // separately.
                if (has_pci_cards == true)
                {
                    Disclaimer_String += Constants.vbCrLf + Constants.vbCrLf + "PCI Cards rendered in this drawing may not accurately reflect the part numbers that are compatible with this platform.";

                }

                Interaction.MsgBox(Disclaimer_String, MsgBoxStyle.OkOnly, "Disclaimer");
            }
            else if (has_pci_cards == true)
            {
                // Reached when the rear view ran but the run failed later or there are no existing
                // shelves, so only the PCI warning is shown.
                Interaction.MsgBox("PCI Cards rendered in this drawing may not accurately reflect the part numbers that are compatible with this platform.", MsgBoxStyle.OkOnly, null);
            }
        }

        /// <summary>
        /// Returns false after reporting the first failing step (starting Visio, opening the
        /// template, opening the stencils); it returns true only when vizApp, docsObj, docObj, all
        /// stencil fields and pagesObj are set.
        /// </summary>
        internal static bool StartVisio()
        {
            try
            {
                // Late-bound creation through the ProgID, so any installed Visio version can
                // answer; an exception means it could not be started.
                vizApp = (Microsoft.Office.Interop.Visio.Application)Interaction.CreateObject("visio.application", "");
            }
            catch (Exception e)
            {
                ASPEN_Util.HandleEx("Cannot Start Microsoft Visio.");
                return false;
            }
            if (vizApp == null)
            {
                Interaction.MsgBox("Cannot start Visio. Microsoft Visio must be installed in order to generate Visio Diagrams!", MsgBoxStyle.OkOnly, null);
                return false;
            }
            docsObj = vizApp.Documents;
            try
            {
                // Documents.Add on a template file creates a new untitled drawing based on it, and
                // that drawing is what SaveVisio later saves.
                docObj = docsObj.Add(VisioStencilDir + "\\GaldaLor-Template.vst");
            }
            catch (Exception e)
            {
                ASPEN_Util.HandleEx("Cannot find default Visio template.");
                return false;
            }
            try
            {
                open_stencils();
            }
            catch (Exception e)
            {
                ASPEN_Util.HandleEx("Cannot open Visio Stencils." + "\n" + e.Message);
                return false;
            }
            // ActiveDocument is the drawing just added, because the stencils were opened in a mode
            // that does not make them active.
            pagesObj = vizApp.ActiveDocument.Pages;
            return true;
        }

        /// <summary>
        /// Builds &lt;save dir&gt;Visio\&lt;customer&gt;_&lt;project&gt;.vsd, creating the folder
        /// when needed. An existing file is either replaced after a yes or saved elsewhere through
        /// a dialog. Explorer is then opened on the save folder.
        /// </summary>
        internal static void SaveVisio(string customerName, string projectName)
        {
            // The Visio subfolder is appended to the project's standalone save directory, so each
            // project keeps its drawings apart from its other output.
            string saveDir = Conversions.ToString(ASPEN_Util.GenerateSaveDirStandAlone(customerName, projectName) + "Visio\\");
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }
            // Names are trimmed but not otherwise cleaned; for example, customer " Cust " and
            // project "Proj" give "Cust_Proj.vsd".
            string fileName = Strings.Trim(customerName) + "_" + Strings.Trim(projectName) + ".vsd";
            string outputPath = saveDir + fileName;
            if (File.Exists(outputPath))
            {
                // Yes overwrites the existing file in place; No falls through to a save dialog
                // that starts with the same file name.
                if (Interaction.MsgBox("This folder already contains a file named " + fileName + ".\r\nWould you like to replace the existing file", MsgBoxStyle.YesNo, "Confirm file replace") == MsgBoxResult.Yes)
                {
                    try
                    {
                        docObj.SaveAs(outputPath);
                        Process.Start("explorer.exe", saveDir);
                    }
                    catch (Exception exc)
                    {
                        Exception e = exc;
                        Interaction.MsgBox("Another instance of Visio is open with the same filename. Close it and try again", MsgBoxStyle.OkOnly, null);
                        throw;
                    }
                }
                else
                {
                    // Only .vsd can be chosen; cancelling the dialog leaves the drawing unsaved
                    // but still open in Visio.
                    SaveFileDialog diag = new SaveFileDialog();
                    diag.FileName = fileName;
                    diag.Filter = "Visio Document (*.vsd)|*.vsd";
                    if (diag.ShowDialog() == DialogResult.OK)
                    {
                        // Recomputes saveDir from the chosen path by cutting at the last
                        // backslash, so explorer is opened on the chosen folder.
                        saveDir = diag.FileName.Substring(0, diag.FileName.LastIndexOf("\\"));
                        try
                        {
                            docObj.SaveAs(diag.FileName);
                            Process.Start("explorer.exe", saveDir);
                        }
                        catch (IOException exc2)
                        {
                            IOException e = exc2;
                            Interaction.MsgBox("Another instance of Visio is open with the same filename. Close it and try again", MsgBoxStyle.OkOnly, null);
                            throw;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    docObj.SaveAs(outputPath);
                }
                catch (Exception exc3)
                {
                    Exception e2 = exc3;
                    Interaction.MsgBox("Another instance of visio is open with the same filename.", MsgBoxStyle.OkOnly, null);
                    throw;
                }
                // Only the static reference is cleared; the Visio application and its document
                // stay open for the user.
                vizApp = null;
                Process.Start("explorer.exe", saveDir);
            }
        }

        /// <summary>
        /// Drops the title border master at a fixed page position and writes the project name, the
        /// title and a literal 1 into rows 0 to 2 of cell section 243, all as one undo step.
        /// </summary>
        public static Shape make_border(Microsoft.Office.Interop.Visio.Page obj, string project, string title)
        {
             Shape functionReturnValue = default(Shape);
            Shape new_border = obj.Drop(ess_Stencil.Masters.get_ItemU("Small Title Border"), 62.4, 50.4);
            long index_number;

            // Grouping the three cell writes in one undo scope lets a single undo in Visio revert
            // them together.
            long undoscope = vizApp.BeginUndoScope("Custom Properties");

            index_number = 0L;
            // The value is wrapped in double quotes so the formula evaluates to that text instead
            // of being parsed as an expression.
            string value = "\"" + project + "\"";
            new_border.get_CellsSRC(243,  checked( ((short)index_number)), 0).FormulaU = value;

            index_number = 1L;
            new_border.get_CellsSRC(243,  checked( ((short)index_number)), 0).FormulaU = "\"" + title + "\"";

            index_number = 2L;
            new_border.get_CellsSRC(243,  checked( ((short)index_number)), 0).FormulaU = "\"1\"";
            vizApp.EndUndoScope(checked((int)undoscope), true);
            functionReturnValue = new_border;
            return functionReturnValue;
        }

        /// <summary>
        /// Maps a controller model to a stencil master name and drops it at the page origin; models
        /// starting with neither "FAS" nor "V" return null.
        /// </summary>
        public static Shape make_head(object obj, string model)
        {
            Shape functionReturnValue = null;
            Shape new_head = null;
            // first, modify the model name to match what we have in the stencils
            Shape pageRef = (Shape)obj;

            // The name is normalized first, so every test below runs on the stencil-style model
            // string, not the raw input.
            model = ASPEN_Util.ConvertToVisioStencilModelName(model);

            // Default master naming is "<model> front"; the branches below replace it for certain
            // families.
            string master_name = model + " front";



            if (model.StartsWith("FAS"))
            {
                // Example: "FAS3140" matches the FAS31[0-9]0 pattern, so the master is named
                // "FAS3140" without the " front" suffix, as are any FAS32* or FAS62* models.
                if (LikeOperator.LikeString(model, "FAS31[0-9]0", Microsoft.VisualBasic.CompareMethod.Binary) || model.StartsWith("FAS32") || model.StartsWith("FAS62"))
                {
                    master_name = model;
                }

                // get_ItemU looks the master up by its universal name; a missing master is
                // reported here before the drop below is attempted.
                if (fas_Stencil.Masters.get_ItemU(master_name) == null)
                {
                    ASPEN_Util.HandleEx("Cannot find stencil for controller model: " + model);
                }

                new_head = pageRef.Drop(fas_Stencil.Masters.get_ItemU(master_name), 0d, 0d);
            }
            else if (model.StartsWith("V"))
            {

                // clean up duplicate stencils for v3020 and v3140

                if (Operators.CompareString(model, "V3040", false) == 0)
                {
                    model = "V3020";
                }
                else if (Operators.CompareString(model, "V3160", false) == 0)
                {
                    model = "V3140";
                }

                // Example: "V3160" is first remapped to "V3140", which matches V31[0-9]0, so the
                // master is "V3140". "V3040" becomes "V3020", which does not match, so the master
                // is "V3020 Controller".
                if (LikeOperator.LikeString(model, "V31[0-9]0", Microsoft.VisualBasic.CompareMethod.Binary) || model.StartsWith("V32") || model.StartsWith("V62"))
                {
                    master_name = model;
                }
                else
                {
                    master_name = model + " Controller";
                }


                if (vSeries_Stencil.Masters.get_ItemU(master_name) == null)
                {
                    ASPEN_Util.HandleEx("Cannot find stencil for controller model: " + model);
                }

                new_head = pageRef.Drop(vSeries_Stencil.Masters.get_ItemU(master_name), 0d, 0d);
            }
            functionReturnValue = new_head;
            return functionReturnValue;
        }

        /// <summary>
        /// Chooses a disk shelf master from the disk and shelf model strings, drops it, writes the
        /// shelf ID and disk model into its properties, and then sizes and labels it through
        /// label_shelf.
        /// </summary>
        public static Shape make_shelf(object obj, string DiskModel, string ShelfModel, int shelfid)
        {
            Shape functionReturnValue = default(Shape);
            // Used when no rule below matches.
            string master_name = "DS14 mk2 FC";
            Shape pageRef;
            Shape new_shelf;
            long undoscope;

            long index_number;
            // modify the shelf name
            pageRef = (Shape)obj;

            // The Like pattern needs a leading digit, then any text, then "A" followed by a space,
            // as in "750A SATA"; such disks choose the AT master ahead of the mk4/mk2 checks.
            if (LikeOperator.LikeString(DiskModel, "[0-9]*A *", Microsoft.VisualBasic.CompareMethod.Binary))
            {
                master_name = "DS14 mk2 AT";
            }
            else if (Operators.CompareString(ShelfModel, "DS14 mk4 FC", false) == 0)
            {
                master_name = "DS14 mk4 FC";
            }
            else if (Operators.CompareString(ShelfModel, "DS14 mk2 FC", false) == 0)
            {
                master_name = "DS14 mk2 FC";
            }

            // This chain is independent of the one above, so a matching shelf model here overrides
            // the disk-based choice; for example, "750A SATA" disks in a "DS2246" shelf give
            // "DS2246 front".
            if (Operators.CompareString(ShelfModel, "DS4243 SAS", false) == 0)
            {
                master_name = "DS4243";
            }
            else if (Operators.CompareString(ShelfModel, "DS4243 SATA", false) == 0)
            {
                master_name = "DS4243";
            }
            else if (Operators.CompareString(ShelfModel, "DS4243 SSD", false) == 0)
            {
                master_name = "DS4243";
            }
            else if (Operators.CompareString(ShelfModel, "DS2246", false) == 0)
            {
                master_name = "DS2246 front";
            }
            else if (Operators.CompareString(ShelfModel, "DS4486", false) == 0)
            {
                master_name = "DS4486";
            }
            else if (Operators.CompareString(ShelfModel, "DS4246", false) == 0)
            {
                master_name = "DS4246";
            }

            // All three DS4243 variants share one master, and the drop position is fixed; callers
            // place the shelf afterwards, for example with move_shape_to_cabinet.
            new_shelf = pageRef.Drop(disks_Stencil.Masters.get_ItemU("" + master_name + ""), 60.0, 48.0);

            undoscope = vizApp.BeginUndoScope("Custom Properties");

            index_number = 41L;
            // Written by named cell as a bare number, so the ShelfID property holds a numeric
            // formula rather than quoted text.
            new_shelf.get_Cells("Prop.ShelfID.Value").FormulaU = "" + Conversions.ToString(shelfid) + "";

            index_number = 40L;
            // The disk model goes into row 40 of section 243 as quoted text; label_shelf later
            // shows the DiskSize property, not this row.
            new_shelf.get_CellsSRC(243,  checked( ((short)index_number)), 0).FormulaU = "\"" + DiskModel + "\"";

            vizApp.EndUndoScope(checked((int)undoscope), true);
            // Called after the undo scope is closed, so the label and size edits form separate
            // undo steps from the property writes.
            label_shelf(new_shelf, ShelfModel);
            functionReturnValue = new_shelf;
            return functionReturnValue;
        }

        /// <summary>
        /// Glues the shape's BeginX and EndX to a pair of the cabinet's connection rows chosen from
        /// the slot. Each slot uses two consecutive rows, shifted back by two when the cabinet
        /// start offset setting is 1.
        /// </summary>
        public static void move_shape_to_cabinet(Shape myshape, Shape cab, int slot)
        {
            long undoscope = vizApp.BeginUndoScope("Move Object");
            long cabstart;

            cabstart = 0L;

            // cabinet start offset to deal with 6 or 7 shelf cabinets

            if (Operators.ConditionalCompareObjectEqual(((Dictionary<string, object>)SDS_Globals.ASPEN_Settings)["OptionCabinetStartOffset"], 1, false))
                cabstart = -2L;

            // Example: slot 3 gives rows 10 and 11, or rows 8 and 9 with the offset setting; a row
            // number outside the short range throws in the checked cast.
            long macfirst = checked(unchecked((long)slot * 2L) + 4L + cabstart);
            long secondmac = checked(unchecked((long)slot * 2L) + 5L + cabstart);
            // Gluing the begin point first and then the end point ties both ends of the shape to
            // the cabinet, so it stays in place when the cabinet moves.
            Cell gluefrom = myshape.get_CellsU("BeginX");
            Cell glueto = cab.get_CellsSRC(7,  checked( ((short)macfirst)), 0);
            gluefrom.GlueTo(glueto);
            gluefrom = myshape.get_CellsU("EndX");
            glueto = cab.get_CellsSRC(7,  checked( ((short)secondmac)), 0);
            gluefrom.GlueTo(glueto);

            vizApp.EndUndoScope(checked((int)undoscope), true);
        }

        /// <summary>
        /// Opens every stencil into its static field with the same open flags; the first file that
        /// fails throws, and StartVisio reports it as a stencil error.
        /// </summary>
        public static void open_stencils()
        {
            short num = 6;
            disks_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-Disk-Shelves.vss", (short)num);

            cab_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-Cabinets.vss", (short)num);

            ess_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-Essentials.vss", (short)num);

            fas_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-FAS-series.vss", (short)num);

            vSeries_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-V-series.vss", (short)num);

            iocard_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "GaldaLor-IO-cards.vss", (short)num);

            // Opened by file name only, without VisioStencilDir, so Visio resolves it from its own
            // stencil search paths.
            basic_Stencil = vizApp.Documents.OpenEx("Basic_U.vss", (short)num);

            brocade_Stencil = vizApp.Documents.OpenEx(VisioStencilDir + "Brocade-SAN.vss", (short)num);
        }

        /// <summary>
        /// Sets a shelf's text block height and width as formulas on the shape's height and width,
        /// turns off one object cell, sets the label font, and builds the label text from a disk
        /// type caption plus property values.
        /// </summary>
        public static void label_shelf(Shape shelf_shape, string shelfmodel)
        {
            // label

            // shelf size
            if (shelfmodel.Contains("DS4243") | shelfmodel.Contains("DS4486") | shelfmodel.Contains("DS4246"))
            {
                // The advanced flow draws these tall shelves about twice the usual height, and the
                // basic front view uses a shorter scale.
                if (SDS_Globals.Feature_Advanced)
                {
                    // two shelves tall
                    shelf_shape.get_CellsSRC((short)9, (short)0, (short)1).FormulaU = "Height*5600";
                }
                else
                {
                    // one shelf tall, for now for front view
                    shelf_shape.get_CellsSRC((short)9, (short)0, (short)1).FormulaU = "Height*4300";
                }
            }
            else
            {
                // All other shelf models use the smallest height factor.
                shelf_shape.get_CellsSRC((short)9, (short)0, (short)1).FormulaU = "Height*2400";
            }

            // This is a substring test on the shelf model, so "DS4243 SATA" also contains "AT" and
            // gets the narrower 0.48 width.
            if (shelfmodel.Contains("AT"))
            {
                shelf_shape.get_CellsSRC((short)9, (short)0, (short)0).FormulaU = "Width*0.48";
            }
            else
            {
                shelf_shape.get_CellsSRC((short)9, (short)0, (short)0).FormulaU = "Width*0.5";
            }

            // Force the shape to take the certain size
            shelf_shape.get_CellsSRC((short)1, (short)17, (short)5).FormulaU = "FALSE";

            // label size
            shelf_shape.get_CellsSRC((short)3, (short)0, (short)1).FormulaU = "1";

            // Font size is set only for these families and for DS2246; other shelves keep the
            // master's default font size.
            if (shelfmodel.Contains("DS4243") | shelfmodel.Contains("DS4486") | shelfmodel.Contains("DS4246"))
            {
                shelf_shape.get_CellsSRC((short)3, (short)0, (short)7).FormulaU = "8 pt";
            }
            else if (shelfmodel.Contains("DS2246"))
            {
                shelf_shape.get_CellsSRC((short)3, (short)0, (short)7).FormulaU = "6 pt";
            }

            // Runs after the model-based font choice, so with more than six cabinets every shelf
            // label drops to 6 pt.
            if (Visio_Utils.CabinetCount > 6L)
            {
                shelf_shape.get_CellsSRC((short)3, (short)0, (short)7).FormulaU = "6 pt";
            }

            // The final flag on these calls appears to choose between appending and replacing;
            // only the first call passes false.
            Visio_Utils.label_str(shelf_shape, "Disk Type:", false);
            Visio_Utils.label_prop(shelf_shape, "Prop.DiskSize", true);
            // Shelf IDs are added to the label only in the advanced flow.
            if (SDS_Globals.Feature_Advanced)
            {
                Visio_Utils.label_str(shelf_shape, "\nShelf ID: ", true);
                Visio_Utils.label_prop(shelf_shape, "Prop.ShelfID", true);
            }
        }
    }
}
