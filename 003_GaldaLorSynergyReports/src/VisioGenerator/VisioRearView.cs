/*
 * Draws the rear-view cabling diagram of one storage system into Visio, page by page, as an
 * abstract base whose subclasses supply the shelf and controller layout. VisioOutputShelvesRear
 * walks the stacks that have shelves. At each page break it first renders the cabling info table,
 * then opens a page through StartNewPage, which sizes the page and sets the layout coordinates via
 * SetScale, and then draws the controllers through OutputSystemRear. After that each shelf goes to
 * the subclass's DrawShelf. The drawing helpers (shelf, module, bridge, cable and table helpers)
 * all drop shapes onto VisioEngine.CurrentPageObj, so they only make sense after a page exists.
 * The per-page shape dictionaries and the coordinate properties are state shared between this
 * class and its subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.MyPortfolio.Model;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;


namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    /// <summary>
    /// Holds layout state and drawing helpers for a rear cabling view; concrete subclasses decide
    /// where shelves and controllers go and call these helpers to place stencil shapes, glue cables
    /// and write tables.
    /// </summary>
    public abstract class VisioRearView
    {   
        #region Public And Protected Values and Attributes

        /// <summary>
        /// Reset to 0 at every page break in VisioOutputShelvesRear, and read by StartNewPage to
        /// pick the page scale; the constructor starts it at 1.
        /// </summary>
        protected int LoopCount { get; set; }
        /// <summary>
        /// Page layout values in drawing units, assigned only by SetScale for the scales 1, 0.75
        /// and 0.5, so they hold zeros until the first page is started.
        /// </summary>
        protected string ClusterName { get; set; }
        protected int Loops { get; set; }
        protected long Scale { get; set; }
        protected double ShelfRow1Y { get; set; }
        protected double ShelfRow2Y { get; set; }
        protected double StartX { get; set; }
        protected double StartY {get; set;}        
        protected long ColSpace { get; set; }
        /// <summary>
        /// Y positions for stack info tables above the first shelf row and below the second;
        /// LoopTableY returns one of them.
        /// </summary>
        protected double LoopTableRow1Y { get; set; }
        protected double LoopTableRow2Y { get; set; }
        /// <summary>
        /// Top and bottom bounds of the drawing area; MakeCablingInfoTable places its table a fixed
        /// distance below YUpper.
        /// </summary>
        protected double YUpper { get; set; }
        protected double YLower { get; set; }
        protected long HeadY { get; set; }
        protected long MaxColumns { get; set; }
        protected double Head1X { get; set; }
        protected double Head2X { get; set; }
        protected double Head1MiddleX { get; set; }
        protected string CName { get; set; }
        protected bool Is10Shelves { get; set; }  // For dividing 2 or 3 shelf per page
        /// <summary>
        /// Number of pages opened so far; StartNewPage uses it to number every page after the first
        /// and increments it afterwards.
        /// </summary>
        protected int PageCount { get; set; }
        /// <summary>
        /// Shelf model flags, all false after construction; LabelShelfRear reads them to position
        /// the shelf label, so they must be set before a shelf is labelled.
        /// </summary>
        protected bool IsDS4243Shelve { get; set; }
        protected bool IsDS2246Shelve { get; set; }
        protected bool IsDS4486Shelve { get; set; }
        protected bool IsDS4246Shelve { get; set; }
        /// <summary>
        /// Computed once in the constructor from the system, so later changes to the system's
        /// stacks or configuration are not reflected.
        /// </summary>
        protected bool IsStretchMetroCluster { get; set; }
        /// <summary>
        /// True when any stack uses SAS connections; it keeps a fabric MetroCluster system on the
        /// standard cabling table layout.
        /// </summary>
        protected bool ContainsSASStack { get; set; }
        /// <summary>
        /// Shapes already placed on the current page, keyed by string. StartNewPage clears
        /// ControllerShapes, LoopAddress, PCICardShapes and CablingInfoMap. FMCStackCoordinates,
        /// FCSwitchShapes and ATTOBridgeShapes are not cleared and persist across pages.
        /// </summary>
        protected Dictionary<string, Shape> ControllerShapes { get; set; }
        protected Dictionary<string, ShelfCoordinates> LoopAddress { get; set; }
        protected Dictionary<string, FMCShelfCoordinates> FMCStackCoordinates { get; set; }
        protected Dictionary<string, Shape> PCICardShapes { get; set; }
        protected Dictionary<string, Shape> FCSwitchShapes { get; set; }
        protected Dictionary<string, Shape> ATTOBridgeShapes { get; set; }
        /// <summary>
        /// Label to value pairs rendered row by row by MakeCablingInfoTable, in the dictionary's
        /// enumeration order.
        /// </summary>
        protected Dictionary<string, string> CablingInfoMap { get; set; }
        protected StorageSystem System { get; set; }
        protected Project Project { get; set; }

        #endregion
        
        #region Constructor

        /// <summary>
        /// Captures the system and the project that VisioEngine holds at this moment. It also
        /// precomputes the MetroCluster and SAS flags and creates empty dictionaries, so subclasses
        /// can add to them without null checks.
        /// </summary>
        public VisioRearView(StorageSystem system)
        {
            this.System = system;
            this.Project = VisioEngine.Project;
            this.LoopCount = 1;
            this.Is10Shelves = false;
            this.IsDS4243Shelve = false;
            this.IsDS2246Shelve = false;
            this.IsDS4246Shelve = false;
            this.IsDS4486Shelve = false;
            this.IsStretchMetroCluster = ExtendsStorageSystem.IsStretchMetroCluster(this.System);
            // Any() stops at the first SAS stack; a system with no stacks yields false.
            this.ContainsSASStack = this.System.Stacks.ToList().Where(stack => stack.Type == ShelfConnectionType.SAS).Any();
            this.PageCount = 0;
            this.ControllerShapes = new Dictionary<string, Shape>();
            this.LoopAddress = new Dictionary<string, ShelfCoordinates>();
            this.FMCStackCoordinates = new Dictionary<string, FMCShelfCoordinates>();
            this.PCICardShapes = new Dictionary<string, Shape>();
            this.FCSwitchShapes = new Dictionary<string, Shape>();
            this.ATTOBridgeShapes = new Dictionary<string, Shape>();
            this.CablingInfoMap = new Dictionary<string, string>();
        }

        #endregion

        #region Abstracted Methods

        /// <summary>
        /// Subclass hooks. DrawShelf is called by VisioOutputShelvesRear once per shelf with a
        /// 1-based sequence within its stack. VisioOutputFilersRear is called by OutputSystemRear
        /// once per controller, with partner true only for the second one.
        /// </summary>
        public abstract void DoRearView();
        public abstract double ShelfX(long col);
        public abstract double ShelfY(long row, long shelfid);
        public abstract void VisioOutputFilersRear(Controller controller, bool partner = false);
        public abstract void DrawShelf(Shelf shelf, int shelfSequenve);

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Draws every non-empty stack, starting a fresh page before the first stack and then every
        /// 6 stacks in the tall layout (ten-shelf or bridge-attached) or every 12 otherwise. Stacks
        /// with no shelves are filtered out first, so they neither draw nor count toward the page
        /// break.
        /// </summary>
        public virtual void VisioOutputShelvesRear()
        {
            // pageNumber is the number of the next page to open, so (pageNumber - 1) times the
            // page size is the count of stacks already paged.
            var pageNumber = 1;
            var stackCount = 1;
            this.System.Stacks.Where(stack => stack.Shelves.Count > 0).ToList().ForEach(stack =>
            {
                // && binds tighter than ||, so each half pairs a layout with its own page size.
                // Tall layout: stack 1 gives 1 - 0 = 1 and opens page 1; stack 7 gives 7 - 6 = 1
                // and opens page 2; stacks 2 to 6 give other values and share page 1.
                if ((this.Is10Shelves || this.IsSystemWithStackAttachedToBridge()) && (stackCount - (pageNumber - 1) * 6) == 1 ||
                    !this.Is10Shelves && !this.IsSystemWithStackAttachedToBridge() && (stackCount - (pageNumber - 1) * 12) == 1)
                {
                    this.LoopCount = 0;
                    // Runs before StartNewPage, so the table is drawn on whatever page is current
                    // at that moment, from the entries gathered so far; StartNewPage then empties
                    // CablingInfoMap for the new page.
                    this.MakeCablingInfoTable();
                    StartNewPage(ExtendsStorageSystem.GetStorageSystemName(System), this.Project.Name, this.LoopCount);
                    // Controllers are drawn once per page, before any shelf on that page, so shelf
                    // drawing can find them in ControllerShapes.
                    this.OutputSystemRear();
                    pageNumber++;
                }

                // The sequence restarts at 1 for each stack and follows ascending shelf Number,
                // not the order of the Shelves collection.
                var ShelfSequece = 1;
                stack.Shelves.OrderBy(s => s.Number).ToList().ForEach(shelf => {
                    DrawShelf(shelf, ShelfSequece);
                    ShelfSequece++;
                });

                stackCount++;
            });
        }

        #endregion

        #region Concrete Methods

        /// <summary>
        /// Picks the rear-shelf stencil master name from the shelf model name and, when the shelf
        /// has drives, the DriveClass of its first drive. It then drops that master from the disks
        /// stencil centred at (x, y) on the current page and returns the new shape.
        /// </summary>
        public Shape MakeShelfRear(Shelf shelf, int shelfID, double x, double y)
        {
            Shape result = null;
            string drawnShelf = null;

            // Get Shelf Type
            if (shelf.Drives.Any())
                drawnShelf = VisioUtils.ConvertToVisioStencilRearShelf(
                        shelf.ShelfModelIfKnown.ShelfName,
                        (shelf.Drives.FirstOrDefault() as Drive)
                        .DriveClass);
            else
                drawnShelf = VisioUtils.ConvertToVisioStencilRearShelf(
                    shelf.ShelfModelIfKnown.ShelfName);
            
            // ItemU looks the master up by its universal name, so a name the stencil does not
            // contain makes the Visio call fail.
            dynamic masterShape = VisioEngine.DisksStencil.Masters.ItemU[drawnShelf];
            result = VisioEngine.CurrentPageObj.Drop(masterShape, x, y);
            return result;
        }

        /// <summary>
        /// Draws a boxed stack info table: a 24-unit header, then rows 1.5 units high with a 5-unit
        /// label column and a value column. The In A and In B rows are always drawn; the Out rows
        /// are drawn only when both out ports are given.
        /// </summary>
        public void MakeLoopInfoTable(string stackName, string inaport, string inbport,
            double x, double y,
            string outaport = null, string outbport = null)
        {
            Shape tableheader = null;
            Shape tablelbl1 = null;
            Shape tablelbl2 = null;
            Shape tableval1 = null;
            Shape tableval2 = null;
            Shape tablelbl3 = null;
            Shape tablelbl4 = null;
            Shape tableval3 = null;
            Shape tableval4 = null;
            double labelx = 0;
            string style = null;
            string width = null;
            // Despite their names, width and height are the left and right text margins applied to
            // every label and value cell.
            string height = null;

            // Draw the header portion of the table
            width = "1 pt";
            height = "1 pt";
            long labelwidth = 24;
            style = "Superfine";

            // Shifts the whole table 1 unit right of the requested x.
            x = x + 1;

            labelx = 5;

            // The tall layout stacks the rows upward from y: header at y+10 to y+11.5, In A at
            // y+8.5, In B at y+7, and the Out rows at y+5.5 and y+4. The compact layout puts the
            // header at y+3, In B at y, and the Out rows below y, down to y-3.
            if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                // Draw the header portion of the table
                tableheader = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 10,
                x + labelwidth, y + 11.5);                
                tableheader.Text = String.Format("Disk Stack Info: {0}", stackName);
                tableheader.TextStyle = "Normal";
                tableheader.LineStyle = style;
                tableheader.FillStyle = style;
                // Header text is 6 pt; labels use 4 pt and values 5 pt.
                tableheader.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "6 pt";
                
                // draw A label
                tablelbl1 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 8.5, x + labelx, y + 10);
                tablelbl1.Text = "In A Port:";
                tablelbl1.TextStyle = "Normal";
                tablelbl1.LineStyle = style;
                tablelbl1.FillStyle = style;
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "4 pt";
                // A horizontal alignment formula of 0 left-aligns the text.
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                // draw B label
                tablelbl3 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 7, x + labelx, y + 8.5);
            } else {
                // Draw the header portion of the table
                tableheader = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 3,
                x + labelwidth, y + 4.5);                
                tableheader.Text = String.Format("Disk Stack Info: {0}", stackName);
                tableheader.TextStyle = "Normal";
                tableheader.LineStyle = style;
                tableheader.FillStyle = style;
                tableheader.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "6 pt";

                // draw A label
                tablelbl1 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 1.5, x + labelx, y + 3);
                tablelbl1.Text = "In A Port:";
                tablelbl1.TextStyle = "Normal";
                tablelbl1.LineStyle = style;
                tablelbl1.FillStyle = style;
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "4 pt";
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tablelbl1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                // draw B label
                tablelbl3 = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + labelx, y + 1.5);
            }

            tablelbl3.Text = "In B Port:";
            tablelbl3.TextStyle = "Normal";
            tablelbl3.LineStyle = style;
            tablelbl3.FillStyle = style;
            tablelbl3.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "4 pt";
            tablelbl3.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
            tablelbl3.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
            tablelbl3.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

            if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                // draw A value
                tableval1 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y + 8.5,
                x + labelwidth, y + 10);
                tableval1.Text = inaport;
                tableval1.TextStyle = "Normal";
                tableval1.LineStyle = style;
                tableval1.FillStyle = style;
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "5 pt";
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                // draw B value
                tableval3 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y + 7,
                x + labelwidth, y + 8.5);
            } else {
                // draw A value
                tableval1 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y + 1.5,
                    x + labelwidth, y + 3);
                tableval1.Text = inaport;
                tableval1.TextStyle = "Normal";
                tableval1.LineStyle = style;
                tableval1.FillStyle = style;
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "5 pt";
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tableval1.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                // draw B value
                tableval3 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y,
                x + labelwidth, y + 1.5);
            }

            tableval3.Text = inbport;
            tableval3.TextStyle = "Normal";
            tableval3.LineStyle = style;
            tableval3.FillStyle = style;
            tableval3.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "5 pt";
            tableval3.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
            tableval3.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
            tableval3.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

            // If either out port is null, no Out rows are drawn, so a caller must pass both to get
            // them.
            if (outaport != null && outbport != null)
            {
                // draw second portion of the table for out ports
                // draw A label
                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                    tablelbl2 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 5.5, x + labelx, y + 7);
                } else {
                    tablelbl2 = VisioEngine.CurrentPageObj.DrawRectangle(x, y - 1.5, x + labelx, y + 0);
                }
                tablelbl2.Text = "Out A Port:";
                tablelbl2.TextStyle = "Normal";
                tablelbl2.LineStyle = style;
                tablelbl2.FillStyle = style;
                tablelbl2.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "4 pt";
                tablelbl2.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tablelbl2.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tablelbl2.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                //draw B label
                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                    tablelbl4 = VisioEngine.CurrentPageObj.DrawRectangle(x, y+4, x + labelx, y + 5.5);
                } else {
                    tablelbl4 = VisioEngine.CurrentPageObj.DrawRectangle(x, y-3, x + labelx, y-1.5);
                }
                tablelbl4.Text = "Out B Port:";
                tablelbl4.TextStyle = "Normal";
                tablelbl4.LineStyle = style;
                tablelbl4.FillStyle = style;
                tablelbl4.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "4 pt";
                tablelbl4.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tablelbl4.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tablelbl4.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                // draw second portion of the table for out ports
                // draw A value
                
                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                    tableval2 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y + 5.5,
                    x + labelwidth, y + 7);
                } else {
                    tableval2 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y - 1.5,
                    x + labelwidth, y + 0);
                }
                tableval2.Text = outaport;
                tableval2.TextStyle = "Normal";
                tableval2.LineStyle = style;
                tableval2.FillStyle = style;
                tableval2.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "5 pt";
                tableval2.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tableval2.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tableval2.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;

                //draw B value
                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) {
                    tableval4 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y+4,
                    x + labelwidth, y + 5.5);
                } else {
                    tableval4 = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y-3,
                    x + labelwidth, y-1.5);
                }
                tableval4.Text = outbport;
                tableval4.TextStyle = "Normal";
                tableval4.LineStyle = style;
                tableval4.FillStyle = style;
                tableval4.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "5 pt";
                tableval4.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                tableval4.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = width;
                tableval4.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = height;
            }
        }

        /// <summary>
        /// Returns LoopTableRow1Y when row is 1, and LoopTableRow2Y for any other row value,
        /// including 0 or 3.
        /// </summary>
        public double LoopTableY(long row, long col)
        {
            double result = 0;

            if (row == 1)
                result = LoopTableRow1Y;
            else
                result = LoopTableRow2Y;

            return result;
        }

        /// <summary>
        /// Moves the shelf's text control handle to a model-dependent spot and makes its text
        /// visible, black, left-aligned and 3 pt. It then appends the label lines: an optional
        /// mixed-shelf marker, the drive description, the shelf ID and the cabinet and slot.
        /// </summary>
        public void LabelShelfRear(Shape shelfShape, Shelf shelf)
        {
            // For label position
            if (IsDS4243Shelve || IsDS4486Shelve || IsDS4246Shelve)
                shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY).FormulaU = "Height*6000";
            else if (IsDS2246Shelve)
                shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY).FormulaU = "Height*4000";
            else
                shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY).FormulaU = "Height*2400";
            // Only DS4486 pushes the label just past the right edge, at 1.01 of the width; every
            // other model uses 0.96.
            if (IsDS4486Shelve)
                shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX).FormulaU = "Width*1.01";
            else
                shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX).FormulaU = "Width*0.96";
            
            // For label visibility, color and alignment
            shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText).FormulaU = "FALSE";
            shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterColor).FormulaU = "0";
            shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
            // For Label size
            shelfShape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = "3 pt";
            // For a mixed shelf the description is split into one line per drive type before it is
            // appended.
            string shelfDescription = GetShelfDriveDescription(shelf, DescribesShelvesAndDrives.GetDescriptionWithoutPartNumber(shelf));

            if(IsMixedShelf(shelf))
                VisioUtils.LabelString(shelfShape, " (Mixed Shelf)", true);

            VisioUtils.LabelString(shelfShape, Environment.NewLine + shelfDescription, true);
            VisioUtils.LabelString(shelfShape, Environment.NewLine + "Shelf ID: " + shelf.Number, true); 
            // The cabinet and slot line is written only when the rack number is positive and the
            // position is 0 or higher, so slot 0 is shown but rack 0 is not.
            if(shelf.RackNumber > 0 && shelf.PositionInRack > -1)
            {
              VisioUtils.LabelString(shelfShape, Environment.NewLine + "Cab:" + shelf.RackNumber + " Slot:" + shelf.PositionInRack, true); 
            }
        }

        /// <summary>
        /// True when the drives whose physical model is known carry more than one distinct part
        /// number. Drives with an unknown model are ignored, so an empty shelf or one with a single
        /// known part is not mixed.
        /// </summary>
        private bool IsMixedShelf(Shelf shelf)
        {
            return (from physicalDrive in shelf.Drives
                   where physicalDrive.PhysicalModelIfKnown != null
                   select physicalDrive.PhysicalModelIfKnown.PartNumber).GroupBy(x => x).Count() > 1;
        }

        /// <summary>
        /// For a mixed shelf, turns every "and" into a comma, splits on commas, and writes each
        /// non-blank piece trimmed on its own line. For example, "12 x 4TB and 12 x 8TB" becomes
        /// two lines. The final Trim drops the trailing newline left by AppendLine.
        /// </summary>
        private string GetShelfDriveDescription(Shelf shelf, string shelfDescription)
        {
            if (IsMixedShelf(shelf))
            {
                StringBuilder sb = new StringBuilder();
                string[] drivesDescription = shelfDescription.Replace("and", ",").Split(',');
                drivesDescription.Where(type => !String.IsNullOrWhiteSpace(type)).ToList().ForEach(type => sb.AppendLine(type.Trim()));
                return sb.ToString().Trim();
            }
            else
                return shelfDescription;    
        }

        /// <summary>
        /// Sets the page size and drawing scale and fills the layout coordinates for one of three
        /// exact scales: 1, 0.75 or 0.5. Any other value leaves both the page and the coordinates
        /// unchanged, because it uses exact double comparison.
        /// </summary>
        public void SetScale(double scale)
        {
            if (scale == 1) 
            {
                // Page formulas are in feet and inches: an 8 ft 6 in by 11 ft page drawn at 1 in
                // per foot.
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageHeight).FormulaU = "8 ft 6 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageWidth).FormulaU = "11 ft";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageScale).FormulaU = "1 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";

                YUpper = 96;
                YLower = 9;
                ShelfRow1Y = 46;
                ShelfRow2Y = 54.8;
                HeadY = 48;
                StartX = 18;
                StartY = ShelfRow1Y;
                ColSpace = 29;
                // LoopTableRow1Y is 46 - 36.75 + 1 = 10.25, and LoopTableRow2Y is 54.8 + 36.75 + 1
                // = 92.55.
                LoopTableRow1Y = ShelfRow1Y - 36.75 + 1;
                LoopTableRow2Y = ShelfRow2Y + 36.75 + 1;
                MaxColumns = 4;

                // ColSpace is a long, so ColSpace / 2 is integer division: 29 / 2 = 14. This gives
                // Head1X = 18 + 14 = 32 and Head2X = 18 + 58 + 14 = 90.
                Head1X = StartX + ColSpace / 2;
                Head2X = StartX + ColSpace * 2 + ColSpace / 2;
                Head1MiddleX = 66;
            }
            else if (scale == 0.75)
            {
                // The 0.75 branch uses a larger 11 ft 4 in by 14 ft 8 in page drawn at 0.75 in per
                // foot, and fits up to 6 columns instead of 4.
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageHeight).FormulaU = "11 ft 4 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageWidth).FormulaU = "14 ft 8 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageScale).FormulaU = "0.75 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";

                YUpper = 144;
                YLower = 13.5;
                ShelfRow1Y = 58;
                ShelfRow2Y = 75;
                HeadY = 65;
                StartX = 20;
                StartY = ShelfRow1Y;
                ColSpace = 26;
                // LoopTableRow1Y is 58 - 36.75 = 21.25, and LoopTableRow2Y is 75 + 36.75 + 4 =
                // 115.75. Head1X is 20 + 26 + 10 = 56, and Head2X is 20 + 104 - 10 = 114.
                LoopTableRow1Y = ShelfRow1Y - 36.75;
                LoopTableRow2Y = ShelfRow2Y + 36.75 + 4;
                MaxColumns = 6;

                Head1X = StartX + ColSpace + 10;
                Head2X = StartX + ColSpace * 4 - 10;
                Head1MiddleX = 88;
            }
            else if (scale == 0.5)
            {
                // The 0.5 branch writes the same page formulas as 0.75, including the 0.75 in page
                // scale. Only the coordinates differ: shelf rows sit higher, which leaves room for
                // the taller stack tables.
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageHeight).FormulaU = "11 ft 4 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageWidth).FormulaU = "14 ft 8 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageScale).FormulaU = "0.75 in";
                VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
                YUpper = 144;
                YLower = 13.5;
                ShelfRow1Y = 90;
                ShelfRow2Y = 117.2;
                HeadY = 120;
                StartX = 20;
                StartY = ShelfRow1Y;
                ColSpace = 26;
                // LoopTableRow1Y is 90 - 36.75 - 45 = 8.25, and LoopTableRow2Y is 117.2 + 36.75 +
                // 30 = 183.95. Head2X is 20 + 104 - 23 = 101.
                LoopTableRow1Y = ShelfRow1Y - 36.75 - 45;
                LoopTableRow2Y = ShelfRow2Y + 36.75 + 30;
                MaxColumns = 6;

                Head1X = StartX + ColSpace + 10;
                Head2X = StartX + ColSpace * 4 - 23;
                Head1MiddleX = 88;
            }
        }

        /// <summary>
        /// Clears the per-page shape maps and the cabling map, creates a new page and makes it
        /// current, applies a scale, and counts the page. Every shape dropped afterwards lands on
        /// this new page.
        /// </summary>
        public void StartNewPage(string clusterName, string projectName, int loopCount)
        {
            ControllerShapes.Clear();
            LoopAddress.Clear();
            PCICardShapes.Clear();
            CablingInfoMap.Clear();

            // The first page is titled "Cabling Diagram for <name>", and later ones get the
            // pre-increment count appended. So the second page is "[1]" and the third is "[2]".
            if (PageCount == 0)
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0}", clusterName), String.Format("Cabling Diagram for {0}", clusterName), projectName);
            else
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0} [{1}]", clusterName, PageCount), String.Format("Cabling Diagram for {0}", clusterName), projectName);
            
            // This reads the LoopCount property. VisioOutputShelvesRear sets it to 0 before
            // calling, so on that path the 1 inch per foot branch is taken.
            if (LoopCount > 4)
                VisioUtils.ChangeScaleTo34inchPerFoot();
            else
                VisioUtils.ChangeScaleTo1inchPerFoot();

            // SetScale runs after the VisioUtils scale change and overwrites the page size and
            // scale cells. The tall layout gets 0.5 and every other layout gets 0.75, so the
            // scale-1 branch of SetScale is not used here.
            if(Is10Shelves || IsSystemWithStackAttachedToBridge())
                this.SetScale(0.5);
            else
                this.SetScale(0.75);

            PageCount++;
        }

        #endregion

        #region Virtual or Abstract Methods Should Remain In Subclass

        /// <summary>
        /// True only for a system that is not a fabric MetroCluster and has at least one stack
        /// attached to a bridge. It rescans the stacks on every call, and many drawing decisions
        /// call it repeatedly.
        /// </summary>
        protected bool IsSystemWithStackAttachedToBridge()
        {
            return !ExtendsStorageSystem.IsFabricMetroCluster(this.System) && this.System.Stacks.Any(stack => ExtendsStack.IsStackAttachedToBridge(stack));
        }

        /// <summary>
        /// Drops the IO module master that matches the shelf type and glues its begin and end
        /// points to the shelf's module connection cells. Gluing snaps the module onto the shelf,
        /// so the drop position of (0, 0) does not matter. The returned shape is what DrawFCLine
        /// expects as its module.
        /// </summary>
        public Shape AddShelfModule(Shape myShape, string shelfType, string moduleSlot)
        {

            string drawStencil = "ESH2 Module A";

            Shape moduleShape = null;
            string shapestart = "Connections.ModuleABegin";
            string shapeend = "Connections.ModuleAEnd";

            // select the module shape name
            switch (shelfType)
            {
                // Shelf types not listed keep the default "ESH2 Module A"; DS2246, DS4486 and
                // DS4246 all share the IOM6 master.
                case "DS14-Mk2-FC":
                    drawStencil = "ESH2 Module A";
                    break;

                case "DS14-Mk2-AT":
                    drawStencil = "AT-FCX Module A";
                    break;

                case "DS14-Mk4-FC":
                    drawStencil = "ESH4 Module A";
                    break;

                case "DS4243":
                    drawStencil = "DS4243 controller";
                    break;

                case "DS2246":
                    drawStencil = "IOM6 ModuleA";
                    break;

                case "DS4486":
                    drawStencil = "IOM6 ModuleA";
                    break;

                case "DS4246":
                    drawStencil = "IOM6 ModuleA";
                    break;
            }

            var modulestencil = VisioEngine.DisksStencil.Masters.ItemU[drawStencil];
            moduleShape = VisioEngine.CurrentPageObj.Drop(modulestencil, 0, 0);


            // the module shape will snap to the corresponding port, if the shelf is B side, we will use the B ports
            // side A - LHS, side B - RHS
            if (moduleSlot == "B")
            {
                shapestart = "Connections.ModuleBBegin";
                shapeend = "Connections.ModuleBEnd";
            }

            // Glue the module begin point to the shelf module begin connection point
            Cell fromcellX = null;
            Cell tocellX = null;

            // BeginX and EndX are the 1-D endpoint cells of the module shape; gluing both fixes
            // its position and length to the shelf's connection points.
            fromcellX = moduleShape.get_CellsU("BeginX");
            tocellX = myShape.get_CellsU(shapestart);
            fromcellX.GlueTo(tocellX);

            // Glue the module end point to the shelf module end connection point
            fromcellX = moduleShape.get_CellsU("EndX");
            tocellX = myShape.get_CellsU(shapeend);
            fromcellX.GlueTo(tocellX);
            return moduleShape;
        }

        /// <summary>
        /// Drops the rear bridge master for a fixed "ATTO 6500N" model from the switches stencil at
        /// (x, y) and rewrites the shape's width cell formula before returning it.
        /// </summary>
        public Shape MakeBridgeRear(double x, double y)
        {
            Shape result = null;

            var bridgeName = VisioUtils.ConvertToVisioStencilRearATTOBridge("ATTO 6500N");

            dynamic masterShape = VisioEngine.SwitchesStencil.Masters.ItemU[bridgeName];
            result = VisioEngine.CurrentPageObj.Drop(masterShape, x, y);

            result.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowFirst, (short)VisCellIndices.visXFormWidth).FormulaU = "Width*0.5";
            return result;
        }

        /// <summary>
        /// Moves the bridge's text control handle high above and to the left edge, makes the text
        /// visible, black and left-aligned, then appends ": " followed by the bridge name.
        /// </summary>
        public void LabelBridgeRear(Shape bridgeShape, string bridgeName)
        {
            bridgeShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY).FormulaU = "Height*100";
            bridgeShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX).FormulaU = "Width*0.01";

            bridgeShape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText).FormulaU = "FALSE";
            bridgeShape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterColor).FormulaU = "0";
            bridgeShape.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";

            VisioUtils.LabelString(bridgeShape, ": " + bridgeName, true);
        }

        /// <summary>
        /// Drops a jog cable, glues its begin point to the module connection point and its end
        /// point to the controller connection point, then bends it by setting the Y of its second
        /// control handle. Nothing is drawn when either shape is null.
        /// </summary>
        public void DrawFCLine(Shape moduleShape, string shelfModuleConnectionPoint,
            Shape controllerShape, string controllerConnectionPoint, string color, long row,
            long col,
            long shelfID = 1, string moduleName = null)
        {
            if (moduleShape == null || controllerShape == null)
                return;
            
            Shape presentCable = null;
            // Only this exact string selects the blue jog master; any other color value, including
            // null, gets the orange one.
            if (color == "RGB(108,108,255)")
            {
                // The drop position of (1, 5) is temporary; gluing both ends moves the cable to
                // the shapes it connects.
                presentCable = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.ItemU["Blue.Jog Interconn"], 1.0, 5.0);
            }
            else
            {
                presentCable = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.ItemU["OrangeJog Interconn"], 1.0, 5.0);
            }

            // Glue patch cable to module "ModuleAEnd(A Module)/ModuleBEnd(A Module)(depend on connection points)" and Jog "Interconn A begin" Begin point
            Cell fromcellX = null;
            Cell tocellX = null;
            fromcellX = presentCable.get_CellsU("BeginX");
            tocellX = moduleShape.get_CellsU(shelfModuleConnectionPoint);
            fromcellX.GlueTo(tocellX);

            // Glue patch cable EndX point to Controllers "A Module " / SPB" Jog Begin(supposed Not Glue cable on here, but for fix patch cable End X doesn't work issue)." and Jog "Interconn A End" End point
            Cell frommoduleshapecellX = null;
            Cell tocontrollershapecellX = null;
            frommoduleshapecellX = presentCable.get_CellsU("EndX");
            tocontrollershapecellX = controllerShape.get_CellsU(controllerConnectionPoint);
            frommoduleshapecellX.GlueTo(tocontrollershapecellX);

            // The bend offset is a base of 8 (or 6.75 from column 3 on), adjusted by 0.25 per
            // column and by 5.25 per shelf after the first. Row 2 mirrors it to negative values.
            // For example, row 1, column 1, module "A", shelf 2 gives 8 - 0.25 + 5.25 = 13. The
            // shelf-after-first step below then gives 11.5.
            double modoffset3 = 0;
            double modoffset2 = 8;
            double modoffset1 = modoffset2-1.25;
            // When moduleName matches neither "A" nor "B", or the row is neither 1 nor 2, none of
            // the branches below apply. The offset then stays 0, or 8 for "A".
            if (moduleName == "A")
                modoffset3 = modoffset2;
            //for left shelf, need offset setting depending on where the shelf is rown 1 or row 2 in the cab, and the column the stack is in
            if (row == 1 && col < 3 && moduleName == "A")
                modoffset3 = modoffset2 - 0.25 * col + ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 1 && col >= 3 && moduleName == "A")
                modoffset3 = modoffset1 + 0.25 * (col - 3) + ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 1 && col < 3 && moduleName == "B")
                modoffset3 = modoffset2 + 0.25 * col + ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 1 && col >= 3 && moduleName == "B")
                modoffset3 = modoffset1 + 0.25 * (col - 3) + ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 2 && col < 3 && moduleName == "A")
                modoffset3 = 0 - modoffset2 - 0.25 * col - ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 2 && col >= 3 && moduleName == "A")
                modoffset3 = 0-modoffset1 + 0.25 * (col - 3) - ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 2 && col < 3 && moduleName == "B")
                modoffset3 = 0-modoffset2 + 0.25 * col - ((shelfID - 1) * (1.5 + 3.75));
            else if (row == 2 && col >= 3 && moduleName == "B")
                modoffset3 = 0-modoffset1 + 0.25 * (col - 3) - ((shelfID - 1) * (1.5 + 3.75));

            //offset for exp side, but only for second shelf
            if (shelfID > 1)
                modoffset3 = modoffset3 - 1.5;

            // Converting the double to text uses the current culture, which may write a decimal
            // comma; replacing it with a dot keeps the formula valid, for example "11,5in" becomes
            // "11.5in".
            presentCable.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)(VisRowIndices.visRowControl + 1), (short)VisCellIndices.visCtlY).FormulaU =
                (modoffset3 + "in").Replace(",", ".");

            // if red cables need to be placed in the foregtround and blue ones in the background, extra shelfID and color checking need to be added here.
            presentCable.BringToFront();
        }

        /// <summary>
        /// The platform model row of the platform bound to the system.
        /// </summary>
        public GaldaLor.Synergy.Data.DM.PlatformModelRow Platform
        {
            get { return this.System.BoundPlatformIfKnown.PlatformModelRow; }
        }

        /// <summary>
        /// Draws the first controller, then the second as partner when the system has two. This
        /// assumes at least one controller, since ElementAt(0) throws on an empty collection.
        /// </summary>
        protected void OutputSystemRear()
        {
            this.VisioOutputFilersRear(this.System.Controllers.ElementAt(0));
            if (this.System.HasTwoControllers)
                this.VisioOutputFilersRear(this.System.Controllers.ElementAt(1), true);
        }

        /// <summary>
        /// Maps a loop box number from 1 to 10 to a port and pin. At the first controller's site,
        /// boxes 1 to 3 use ports 1 to 3 on pin 1, boxes 4 to 6 the same ports on pin 6, and boxes
        /// 7 to 10 port 1 on pins 2, 5, 3 and 4. The other site mirrors the ports to 6, 5 and 4.
        /// </summary>
        public FMCLoopBoxCoords FMCLoopboxLocation(long boxNumber, Site location)
        {
            FMCLoopBoxCoords result;
            long port = 0;
            long pin = 0;

            // Box numbers outside 1 to 10 keep port 1 and pin 1 at both sites, so at the other
            // site they do not follow the mirrored port numbering.
            port = 1;
            pin = 1;

            // The site comes from the first controller in the collection and is compared with ==.
            if (location == ExtendsToProvideSite.GetSite(this.System.Controllers.First()))
            {
                switch (boxNumber)
                {
                    case 1:
                        port = 1;
                        pin = 1;
                        break;

                    case 2:
                        port = 2;
                        pin = 1;
                        break;

                    case 3:
                        port = 3;
                        pin = 1;
                        break;

                    case 4:
                        port = 1;
                        pin = 6;
                        break;

                    case 5:
                        port = 2;
                        pin = 6;
                        break;

                    case 6:
                        port = 3;
                        pin = 6;
                        break;

                    case 7:
                        port = 1;
                        pin = 2;
                        break;

                    case 8:
                        port = 1;
                        pin = 5;
                        break;

                    case 9:
                        port = 1;
                        pin = 3;
                        break;

                    case 10:
                        port = 1;
                        pin = 4;
                        break;
                }
            }
            else
            {
                switch (boxNumber)
                {
                    case 1:
                        port = 6;
                        pin = 1;
                        break;

                    case 2:
                        port = 5;
                        pin = 1;
                        break;

                    case 3:
                        port = 4;
                        pin = 1;
                        break;

                    case 4:
                        port = 6;
                        pin = 6;
                        break;

                    case 5:
                        port = 5;
                        pin = 6;
                        break;

                    case 6:
                        port = 4;
                        pin = 6;
                        break;

                    case 7:
                        port = 6;
                        pin = 2;
                        break;

                    case 8:
                        port = 6;
                        pin = 5;
                        break;

                    case 9:
                        port = 6;
                        pin = 3;
                        break;

                    case 10:
                        port = 6;
                        pin = 4;
                        break;
                }
            }

            // The constructor takes pin first, then port.
            result = new FMCLoopBoxCoords(pin, port);
            return result;
        }

        #endregion

        /// <summary>
        /// Places the info derived from a Cabling Plan onto the page
        /// </summary>
        protected void MakeCablingInfoTable()
        {
            // Both the header and the rows are 24 units wide; each row is a 12-unit label cell and
            // a 12-unit value cell, 1.5 units high, stacked downward.
            Shape tableheader = null;
            Shape tablerow = null;
            double labelx = 0;
            string style = null;
            int index = 1;
            int count = 0;
            // A fabric MetroCluster without SAS stacks uses a 10-row block starting 60 units below
            // YUpper; every other system uses 16-row blocks starting 15 units below YUpper.
            int dividefactor = (ExtendsStorageSystem.IsFabricMetroCluster(this.System) && !ContainsSASStack) ? 10 : 16;
            long labelwidth = 24;

            double x = 6;
            // With YUpper at 144 in the standard layout, the header spans from 127.5 to 129 and
            // the first row from 126 to 127.5.
            double y = (ExtendsStorageSystem.IsFabricMetroCluster(this.System) && !ContainsSASStack) ? YUpper - 60 : YUpper - 15;
            double y1 = y;
            style = "Superfine";
            labelx = 12;
            y = y - 1.5;

            tableheader = VisioEngine.CurrentPageObj.DrawRectangle(x, y,
                x + labelwidth, y1);
            ConfigureCablingInfoTableData(tableheader, String.Format("Cabling Info: {0}", this.System.StorageSystemName), style, "6 pt", isHeader: true);

            // Each entry moves y down by 1.5, so y1 always holds the bottom edge of the previous
            // row, which becomes the top edge of the next.
            CablingInfoMap.Keys.ToList().ForEach(entry => {
                count++;
                string label = entry;
                string value = this.CablingInfoMap[entry];
                y1 = y;
                y = y - 1.5;

                tablerow = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + labelx, y1);
                ConfigureCablingInfoTableData(tablerow, label, style, "4 pt");

                tablerow = VisioEngine.CurrentPageObj.DrawRectangle(x + labelx, y, x + labelwidth, y1);
                ConfigureCablingInfoTableData(tablerow, value, style, "4 pt");

                // After every full block, drawing restarts at x = 145 from the same top y with a
                // new header. In 16-row mode the 17th entry is the first row of that second
                // column.
                if (count % dividefactor == 0)
                {
                    // before we draw the second table set the header
                    index++;
                    x = 145;
                    y = (ExtendsStorageSystem.IsFabricMetroCluster(this.System) && !ContainsSASStack) ? YUpper - 60 : YUpper - 15;
                    y1 = y;
                    y = y - 1.5;
                    tableheader = VisioEngine.CurrentPageObj.DrawRectangle(x, y,
                        x + labelwidth, y1);
                    ConfigureCablingInfoTableData(tableheader, String.Format("Cabling Info: {0}", this.System.StorageSystemName), style, "6 pt", isHeader: true);
                }
            });
        }

        /// <summary>
        /// Applies text, the line and fill style, and the character size to one table cell.
        /// Non-header cells also get left alignment and 1 pt side margins; headers keep the shape's
        /// default alignment and margins.
        /// </summary>
        protected void ConfigureCablingInfoTableData(Shape shape, string labelText, string style, string charSize, bool isHeader = false)
        {
            shape.Text = labelText;
            shape.TextStyle = "Normal";
            shape.LineStyle = style;
            shape.FillStyle = style;
            shape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize).FormulaU = charSize;

            if (!isHeader)
            {
                shape.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign).FormulaU = "0";
                shape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkLeftMargin).FormulaU = "1 pt";
                shape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlkRightMargin).FormulaU = "1 pt";
            }
        }
    }
}
