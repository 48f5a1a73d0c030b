/*
 * Builds Visio cabling diagram pages for a cluster whose disk shelf stacks are split between sites
 * A and B. DoRearView sorts the cluster's stacks by site. CreateNewCablingDiagramPage then clears
 * the per-page shape dictionaries in Visio_Utils and draws controllers, switches, switch cables
 * and shelves in that order, because each later step looks up by name the shapes that earlier
 * steps registered. visoutput_shelves_rear fills up to ten stack columns per page. While stacks
 * remain, it closes the page with its separation line and legend and calls
 * CreateNewCablingDiagramPage again, so each extra page runs one call level deeper. The stack
 * indexes and page number carry over between pages, while the box counters and shape dictionaries
 * start over on every page.
 */
using System.Data;
using Visio = Microsoft.Office.Interop.Visio;
using System;
using System.Collections.Generic;
using System.Linq;
using SDS_Utils;
using SynergyDataManager = SDS_Utils.SynergyDataManager;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace GaldaLor.ASPEN.Plugin_Output_Visio
{
    /// <summary>
    /// Overrides the rear-view steps of Visio_RearView for the two-site layout and keeps the paging
    /// state that has to survive from one page to the next.
    /// </summary>
    public class Visio_RearView_FMC : Visio_RearView
    {
        /// <summary>
        /// Counts the site A stacks placed on the current page, and DrawShelf gives each new stack
        /// box number StackCountA + 1. CreateNewCablingDiagramPage resets it to 0 before any shelf
        /// is drawn, so the first stack on each page gets box 1.
        /// </summary>
        private long StackCountA = 1; // this will hold the stack number for FMC shelf stack
        /// <summary>
        /// Same counter for site B stacks.
        /// </summary>
        private long StackCountB = 1;

        /// <summary>
        /// Stacks of the cluster at each site, in the order DataTable.Select returned them; that
        /// order decides which page and column each stack lands on.
        /// </summary>
        List<FilerDataSet.ShelfStackRow> ALocationShelfStackRows;
        List<FilerDataSet.ShelfStackRow> BLocationShelfStackRows;

        /// <summary>
        /// Number of column passes per page; each pass draws at most one A stack and one B stack,
        /// so a page holds up to ten stacks per site.
        /// </summary>
        const int MaxRackWidthCount = 10; // means we would allow 10 shelf per page in horizontal
        /// <summary>
        /// Index of the next site A stack to draw, kept across pages. It advances on every column
        /// pass even after the list is used up, so it can end past Count; the code only compares it
        /// with &gt;= and &lt;.
        /// </summary>
        int CurrentALocationItemIndex = 0; // this hold the last index of Location A item which is written on the current page
        int CurrentBLocationItemIndex = 0;
        /// <summary>
        /// Raised before each new page is made; because it starts at 0, the first page made is
        /// number 1 and every page title carries a bracketed number.
        /// </summary>
        int CurrentPageNumber = 0; // this will be used to determine when we need to create new page

        public Visio_RearView_FMC(SDS_Utils.SDSProject proj, FilerDataSet.StorageSystemRow cluster) : base(proj, cluster)
        {
        }

        //the doer of things
        public override void DoRearView()
        {
            // Fresh lists on each run keep stacks from being added twice, but the page number and
            // stack indexes are not reset here.
            ALocationShelfStackRows = new List<FilerDataSet.ShelfStackRow>();
            BLocationShelfStackRows = new List<FilerDataSet.ShelfStackRow>();

            // Stacks are found through the primary controller's cluster ID.
            CreateListItemsBasedOnLocation(ssrow.PrimaryFilerID);

            ClusterName = ssrow.ClusterName;

            // A page is drawn when either site has any stacks; stacks beyond MaxRackWidthCount
            // continue on further pages.
            if (ALocationShelfStackRows.Count > 0 | BLocationShelfStackRows.Count > 0)
            {
                // Incremented before the call, so the first page is created as number 1 and its
                // title ends in [1].
                CurrentPageNumber += 1;
                CreateNewCablingDiagramPage(CurrentPageNumber);
            }
        }

        private void CreateListItemsBasedOnLocation(long ControllerID)
        {
            // The long controller ID is narrowed to int for the typed FindByFilerID lookup.
            FilerDataSet.FilerRow f = filerDS.Filer.FindByFilerID((int)ControllerID);
            long cID = f.ClusterID;

            // The numeric ClusterID goes into the filter unquoted, while the location letter is
            // quoted; the array cast relies on the typed table returning arrays of its own row
            // type.
            ALocationShelfStackRows.AddRange((FilerDataSet.ShelfStackRow[])filerDS.ShelfStack.Select("ClusterID = " + cID + " AND LocationAB = 'A'"));
            BLocationShelfStackRows.AddRange((FilerDataSet.ShelfStackRow[])filerDS.ShelfStack.Select("ClusterID = " + cID + " AND LocationAB = 'B'"));
        }

        private void CreateNewCablingDiagramPage(int currentPageNumber)
        {
            // Controller, chassis, PCI card, switch and IOXM shapes and the stack coordinates all
            // refer to shapes on one page and are looked up by name while drawing, so they are
            // emptied before anything is drawn on the new page.
            Visio_Utils.ControllerShapes.Clear();   // Clear Dictionaries for current page
            Visio_Utils.fmcStackCoordinates.Clear();

            // Box numbering restarts for each page; DrawShelf hands out StackCount + 1, so each
            // site's first stack on a page gets box 1.
            StackCountA = 0;
            StackCountB = 0;

            Visio_Utils.PCICardShapes.Clear();    // Affectively clears out the 
            Visio_Utils.FCSwitchShapes.Clear();   //    connections too.
            Visio_Utils.IOXMModuleShapes.Clear();

            // Only page 0 would get a plain title; in the shown flow the number is always at least
            // 1, so titles read like "Cabling Diagram for <cluster> [2]".
            if (currentPageNumber > 0)
            {
                VisioEngine.currentPageObj = Visio_Utils.make_new_page("Cabling Diagram for " + ClusterName + " [" + currentPageNumber + "]",
               "Cabling Diagram for " + ClusterName, (project.ProjectName));
            }
            else
            {
                VisioEngine.currentPageObj = Visio_Utils.make_new_page("Cabling Diagram for " + ClusterName,
               "Cabling Diagram for " + ClusterName, (project.ProjectName));
            }

            Visio_Utils.change_scale_to_34inch_per_foot();   //    .75" = 1'-0"
            SetScale(.75);                            //     and tell our program we are at .75" = 1'-0"
            //draw the pieces

            this.visoutput_filers_rear(ssrow.PrimaryFilerID, false);
            // The primary is drawn first because, for a pair sharing one enclosure, the partner
            // call expects to find the chassis the primary registered under the cluster name.
            this.visoutput_filers_rear(ssrow.PartnerFilerID, true);
            // Switches come next because both the connection drawing and DrawShelf look switch
            // shapes up by name in FCSwitchShapes.
            this.visoutput_fcswitch_rear(ssrow.ClusterID);
            // Needs the controller, PCI card and switch shapes already registered; a failed lookup
            // leaves that end of the cable null.
            this.visoutput_fcswitchConnections(ssrow.ClusterID);
            // May start the next page itself, so anything after this line runs with currentPageObj
            // pointing at the last page made.
            this.visoutput_shelves_rear(ssrow.PrimaryFilerID);
            if (currentPageNumber == CurrentPageNumber)
                CreateSeparationLineAndLegends();

        }


        private void CreateSeparationLineAndLegends()
        {
            // The vertical line at x 87.6 runs between the right edge of column 3's loop boxes (6
            // + 2 × 27 + 26 = 86) and the left edge of column 4 (6 + 3 × 27 + 3 = 90), from y 126
            // down to y 12.
            Visio.Shape lineShape = VisioEngine.currentPageObj.DrawLine(87.6, 126, 87.6, 12);
            lineShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowLine, (short)Visio.VisCellIndices.visLineWeight).FormulaU = "2.16 pt";
            // The legend goes on whatever page is current, which is why callers draw it before
            // switching pages.
            FMC_legend();
        }

        // draws up to MaxRackWidthCount stacks of each location on the current page,
        // the remaining stacks continue on a new page
        public override void visoutput_shelves_rear(long ControllerID)
        {
            // Each pass is one column position and draws the next A stack and the next B stack
            // with all their shelves. Example: 13 A stacks and 4 B stacks draw A 1–10 and B 1–4
            // here and leave both indexes at 10; the next page then draws A 11–13 and stops on its
            // fourth pass.
            for (int rackColumn = 1; rackColumn <= MaxRackWidthCount; rackColumn++)
            {
                // Stops early once both sites are used up, so a short last page leaves its
                // remaining columns empty.
                if (CurrentALocationItemIndex >= ALocationShelfStackRows.Count & CurrentBLocationItemIndex >= BLocationShelfStackRows.Count)
                {
                    break;
                }

                if (CurrentALocationItemIndex < ALocationShelfStackRows.Count)
                {
                    // Shelves come in Select order, but DrawShelf positions each one from its
                    // ShelfID and stack box, not from this order; -1 is passed as the sequence.
                    foreach (FilerDataSet.DiskShelfRow shelf in
                        (FilerDataSet.DiskShelfRow[])filerDS.DiskShelf.Select("StackID = " + ALocationShelfStackRows[CurrentALocationItemIndex].StackID))
                    {
                        DrawShelf(shelf.DiskShelfID, -1);
                    }
                }
                // Advanced even when no A stack was left, which keeps both indexes in step with
                // the column pass.
                CurrentALocationItemIndex += 1;

                if (CurrentBLocationItemIndex < BLocationShelfStackRows.Count)
                {
                    foreach (FilerDataSet.DiskShelfRow shelf in
                        (FilerDataSet.DiskShelfRow[])filerDS.DiskShelf.Select("StackID = " + BLocationShelfStackRows[CurrentBLocationItemIndex].StackID))
                    {
                        DrawShelf(shelf.DiskShelfID, -1);
                    }
                }
                CurrentBLocationItemIndex += 1;
            }

            // Any leftover stack closes this page with its line and legend first, because the new
            // page replaces currentPageObj. The nested call then draws the controllers and
            // switches again on the new page and carries on from the saved indexes.
            if (CurrentALocationItemIndex < ALocationShelfStackRows.Count | CurrentBLocationItemIndex < BLocationShelfStackRows.Count)
            {
                CreateSeparationLineAndLegends();
                CurrentPageNumber += 1;
                CreateNewCablingDiagramPage(CurrentPageNumber);
            }
        }

        // output fcswitchd portion
        public void visoutput_fcswitch_rear(long ClusterID)
        {
            // Placement comes from the site and the switch number. Site A gives x = 63 + 9.5 =
            // 72.5 and any other site gives 92 + 9.5 = 101.5. Even numbers get y 60 and odd ones y
            // 80, so a site's even and odd switches sit one above the other.
            foreach (FilerDataSet.FMCLusterSwitchRow sw in
                (FilerDataSet.FMCLusterSwitchRow[])filerDS.FMCLusterSwitch.Select("ClusterID = " + ClusterID))
            {
                double x;
                double y;
                Visio.Shape sh;

                if (sw.LocationAB.CompareTo("A") == 0)
                {
                    x = 63;
                }
                else
                {
                    x = 92;
                }

                // lower box has the even # switches
                if (sw.SwitchNumber % 2 == 0)
                {
                    y = 60;
                }
                else
                {
                    y = 80;
                }
                x += 9.5;

                // The master name is "Silkworm " plus the model, followed by ".full" for the 200E
                // and by "full" with no dot for any other model.
                String stencilshapeinfo = "Silkworm " + sw.FCSwitchRow.Model;
                if (sw.FCSwitchRow.Model.CompareTo("200E") == 0)
                {
                    stencilshapeinfo += ".full";
                }
                else
                {
                    stencilshapeinfo += "full";
                }

                sh = VisioEngine.currentPageObj.Drop(
                    VisioEngine.brocade_Stencil.Masters.get_Item(stencilshapeinfo),
                    x, y);

                // Registered under the switch name so that connections and shelf loops can find
                // it; switch names need to be unique within a page.
                Visio_Utils.FCSwitchShapes.Add(sw.FCSwitchRow.Name, sh);

                label_switch_rear(sh, sw.FCSwitchRow.Name, sw.LocationAB);
            }
        }

        public void visoutput_fcswitchConnections(long ClusterID)
        {

            // TryGetValue sets its out argument to null on a miss, so a value from an earlier port
            // never carries over to the next one.
            Visio.Shape connectFromShape = null;
            Visio.Shape connectToShape = null;

            connectFromShape = null;

            foreach (FilerDataSet.FMCLusterSwitchRow sw in
                    (FilerDataSet.FMCLusterSwitchRow[])filerDS.FMCLusterSwitch.Select("ClusterID = " + ClusterID))
            {
                foreach (FilerDataSet.FCSwitchPortRow port in
                        (FilerDataSet.FCSwitchPortRow[])filerDS.FCSwitchPort.Select("SwitchID = " + sw.SwitchID))
                {

                    // ConnectedItemType tells what the switch port is cabled to; only
                    // switch-to-switch and switch-to-controller cables are drawn.
                    switch (port.ConnectedItemType)
                    {
                        case (Int16)Visio_Utils.VolumeObjectTypes.Port:
                            // ConnectedItemID holds the far port's PortID; the ISL is drawn only
                            // when both switches have shapes on this page.
                            FilerDataSet.FCSwitchPortRow connectedPort =
                                (FilerDataSet.FCSwitchPortRow)filerDS.FCSwitchPort.FindByPortID((int)port.ConnectedItemID);
                            Visio_Utils.FCSwitchShapes.TryGetValue(port.FCSwitchRow.Name, out connectFromShape);
                            Visio_Utils.FCSwitchShapes.TryGetValue(connectedPort.FCSwitchRow.Name, out connectToShape);

                            if ((connectFromShape != null & connectToShape != null))
                            {
                                Visio_Utils.Draw_ISL_line_FMC(connectFromShape, "Connections.Port" + port.Name,
                                                              connectToShape, "Connections.Port" + connectedPort.Name,
                                                              "RGB(108,108,255)");
                            }

                            break;

                        case (Int16)Visio_Utils.VolumeObjectTypes.FilerPort:
                            Visio_Utils.FCSwitchShapes.TryGetValue(port.FCSwitchRow.Name, out connectFromShape);
                            FilerDataSet.FilerPortRow filerPort =
                                (FilerDataSet.FilerPortRow)filerDS.FilerPort.FindByPortID((int)port.ConnectedItemID);

                            // A controller port ID that has no row skips this cable.
                            if (filerPort == null)
                            {
                                break;
                            }

                            // Slot 0 means an onboard port on the controller shape; any other slot
                            // is a PCI card shape stored as "hostname:slot". For a card, only the
                            // second character of the port name picks the connection point, so a
                            // port named "3a" goes to "Connections.Port_a", and a name shorter
                            // than two characters makes Substring throw.
                            if (filerPort.Slot != 0)
                            {
                                Visio_Utils.PCICardShapes.TryGetValue(filerPort.FilerRow.Hostname + ":" + Convert.ToString(filerPort.Slot), out connectToShape);
                                Visio_Utils.DrawFCLineFMC(connectFromShape, "Connections.Port" + port.Name,
                                                                connectToShape, "Connections.Port_" + filerPort.PortName.Substring(1, 1),
                                                                "Blue");
                            }
                            else
                            {
                                // Onboard ports use the whole port name in the connection point
                                // name.
                                Visio_Utils.ControllerShapes.TryGetValue(filerPort.FilerRow.Hostname, out connectToShape);
                                Visio_Utils.DrawFCLineFMC(connectFromShape, "Connections.Port" + port.Name,
                                                               connectToShape, "Connections.Port_" + filerPort.PortName,
                                                               "Blue");
                            }
                            break;

                        // These port types get no line on this diagram.
                        case (Int16)Visio_Utils.VolumeObjectTypes.IOML1Port:
                        case (Int16)Visio_Utils.VolumeObjectTypes.IOL2Port:
                        case (Int16)Visio_Utils.VolumeObjectTypes.NoPort:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Places one controller, the primary at x 45 and the partner at x 130, both at y 65. The
        /// controller is drawn in one of three ways: as one half of a shared chassis, inside its
        /// own chassis with an IO expansion module, or as a plain controller shape. The result is
        /// then registered by hostname for the cabling steps.
        /// </summary>
        public override void visoutput_filers_rear(long ControllerID, bool partner = false)
        {
            Visio.Shape chassis = null;
            FilerDataSet.FilerRow row = filerDS.Filer.FindByFilerID((int)ControllerID);

            Visio.Shape controller;
            bool isStretchMetroCluster = false;

            string sClusterName = "";

            SDS_Utils.DBHelper dbh = new DBHelper(this.filerDS);
            bool isInSameEnclSC = false;
            // True when both controllers share one enclosure; in that case the chassis carries the
            // hostname label instead of the controller.
            isInSameEnclSC = SDS_Utils.ASPEN_Util.isSingleEnclosure(row.StorageSystemRow);

            // The null check comes first because reading a DBNull typed column throws.
            if (!row.StorageSystemRow.IsStrechMetroClusterNull() && row.StorageSystemRow.StrechMetroCluster)
            {
                isStretchMetroCluster = true;
            }

            double x = partner ? 130.0 : 45.0;
            double y = 65.0;

            bool hasIOExpansionModule = false;
            // A platform with no HasIOExpansionModule value counts as having none, and only "yes"
            // counts as having one, as in add_IOXM_module.
            var platform = SynergyDataManager.getInstance.getGaldaLorPlatform(row.Model);
            if (!platform.IsHasIOExpansionModuleNull())
            {
                hasIOExpansionModule = platform.HasIOExpansionModule == "yes";
            }

            if (isInSameEnclSC)
            {
                // The shared chassis is keyed by the cluster name plus " Chassis".
                sClusterName = dbh.GetClusterNameByFilerID(row.FilerID) + " Chassis";
                // The primary always draws the chassis. In a stretch MetroCluster each controller
                // draws its own, and only the first is stored under the shared key.
                if (!partner | isStretchMetroCluster)
                {
                    chassis = make_chassis_rear(x, y, row.Model);
                    if (!Visio_Utils.ControllerShapes.ContainsKey(sClusterName))
                    {
                        Visio_Utils.ControllerShapes.Add(sClusterName, chassis);
                    }
                    if (isStretchMetroCluster)
                    {
                        label_head_rear(chassis, row.Hostname, "Right");
                    }
                }
                else
                {
                    // A non-stretch partner reuses the primary's chassis, so the primary must
                    // already have been drawn on this page.
                    chassis = Visio_Utils.ControllerShapes[sClusterName];
                }

                if (isStretchMetroCluster)
                {
                    // In a stretch MetroCluster each chassis holds one controller, so the
                    // controller always takes the primary position inside it.
                    controller = make_head_rear_container(chassis, row.Model, false);
                }
                else
                {
                    // Otherwise the partner flag picks which half of the shared chassis the
                    // controller takes.
                    controller = make_head_rear_container(chassis, row.Model, partner);
                }
            }
            else if (hasIOExpansionModule)
            {
                chassis = make_chassis_rear(x, y, row.Model);
                // Keyed by hostname plus " Chassis", so each controller with an expansion module
                // has its own chassis entry.
                Visio_Utils.ControllerShapes.Add(row.Hostname + " Chassis", chassis);
                controller = make_head_rear_container(chassis, row.Model, false);
                Visio_Utils.add_IOXM_module(chassis, row.Hostname, platform);
            }
            else
            {

                // Plain controllers are drawn straight at x and y from the filer row.
                controller = make_head_rear(x, y, row);
            }


            // The label goes on the left for the primary and on the right for the partner, and
            // sits on the chassis when the pair shares one.
            if (!isInSameEnclSC)
                label_head_rear(controller, row.Hostname, (partner ? "Right" : "Left"));
            else
                label_head_rear(chassis, row.Hostname, (partner ? "Right" : "Left"));


            // A second controller with the same hostname stops here with a message box, so its PCI
            // cards are not drawn and its cables resolve to the first controller's shape.
            if (!Visio_Utils.ControllerShapes.ContainsKey(row.Hostname))
            {
                Visio_Utils.ControllerShapes.Add(row.Hostname, controller);
            }
            else
            {
                MessageBox.Show("Duplicate Controller names found in Dictionary");
                return;
            }

            // Need to draw first!!
            Visio_Utils.DrawPCICards(row, controller);


        }

        //
        // Many positions are used by this method
        // You might ask you self why are there so many variables
        // The reason is that vision can't putLine to a connector
        // that it doesn't have, so we have 2 options
        //  1. Search the shelf for the module and use it to connect
        //  2. Drop the module off and have it call here to connect
        // We opted for this because we think it will produce less cable
        // crossings in generated diagrams then a random search
        //
        public override void DrawShelf(long diskShelfID, int ShelfSequenve)
        {
            // The stack's box number and site are fixed the first time any of its shelves is seen
            // on this page. FMCLoopboxLocation turns them into a grid row and column, and shelf_x
            // and shelf_y place the shelf inside that box by ShelfID. The first shelf in a stack
            // also gets the switch cables and the loop info table.
            Visio_Utils.FMCShelfCoordinates fmcStackCoordinate = new Visio_Utils.FMCShelfCoordinates();

            DBHelper dbh = new DBHelper(this.filerDS);
            FilerDataSet.DiskShelfRow shelf = null;

            shelf = filerDS.DiskShelf.FindByDiskShelfID((int)diskShelfID);

            // Controller hostnames, IDs, ports and slots for the stack's A and B modules, and for
            // the "OutA" and "OutB" out ports, all come from DBHelper by StackID.
            string strModuleHost1 = dbh.GetShelfModuleController(shelf.StackID, "A");
            string strModuleHost2 = dbh.GetShelfModuleController(shelf.StackID, "B");

            var lModuleHost1ID = Conversions.ToLong(dbh.GetShelfModuleControllerID(shelf.StackID, "A"));
            var lModuleHost2ID = Conversions.ToLong(dbh.GetShelfModuleControllerID(shelf.StackID, "B"));

            string strModuleSlot1 = dbh.GetShelfModulePort(shelf.StackID, "A");
            string strModuleSlot2 = dbh.GetShelfModulePort(shelf.StackID, "B");

            string strModuleSlotOut1 = dbh.GetShelfModulePort(shelf.StackID, "OutA");
            string strModuleSlotOut2 = dbh.GetShelfModulePort(shelf.StackID, "OutB");

            var lModuleHost1Slot = Conversions.ToLong(dbh.GetShelfModuleControllerSlot(shelf.StackID, "A"));
            var lModuleHost2Slot = Conversions.ToLong(dbh.GetShelfModuleControllerSlot(shelf.StackID, "B"));

            var lModuleHost1OutSlot = Conversions.ToLong(dbh.GetShelfModuleControllerSlot(shelf.StackID, "OutA"));
            var lModuleHost2OutSlot = Conversions.ToLong(dbh.GetShelfModuleControllerSlot(shelf.StackID, "OutB"));

            // Extend so someone smarter than me can come up with
            // ESH capable switch in the future!!
            var strPath1 = strModuleHost1 + ":" + strModuleSlot1;       // simple [IN]
            var strPath2 = strModuleHost2 + ":" + strModuleSlot2;

            string strPath2a;
            string strPath2b;

            // With both out ports set the paths cross: host 2 pairs with out port 1 and host 1
            // with out port 2. Otherwise both paths stay null.
            if (strModuleSlotOut1 != null && strModuleSlotOut2 != null)      // esh+ [IN - OUT - IN]
            {
                strPath2a = strModuleHost2 + ":" + strModuleSlotOut1;
                strPath2b = strModuleHost1 + ":" + strModuleSlotOut2;
            }
            else
            {
                strPath2a = null;                                       // simple 
                strPath2b = null;
            }

            // The first shelf of a stack seen on this page fixes its box, and later shelves of
            // that stack reuse the stored coordinates, so all its shelves land in one box.
            // Example: the third A stack reached on a page gets BoxNumber 3, and StackCountA
            // becomes 3.
            if (!Visio_Utils.fmcStackCoordinates.TryGetValue(shelf.ShelfStackRow.StackID, out fmcStackCoordinate))
            {
                if (shelf.ShelfStackRow.LocationAB.CompareTo("A") == 0)
                {
                    fmcStackCoordinate.BoxNumber = StackCountA + 1;
                    fmcStackCoordinate.Location = "A";
                    StackCountA += 1;
                }
                else
                {
                    fmcStackCoordinate.BoxNumber = StackCountB + 1;
                    fmcStackCoordinate.Location = "B";
                    StackCountB += 1;
                }

                Visio_Utils.fmcStackCoordinates.Add(shelf.ShelfStackRow.StackID, fmcStackCoordinate);
            }

            // The box number and site give the grid row and column shared by shelf_x, shelf_y, the
            // loop info table and the loop box.
            Visio_Utils.FMCLoopBoxCoords position = Visio_Utils.FMCLoopboxLocation(fmcStackCoordinate.BoxNumber, fmcStackCoordinate.Location);

            double x = this.shelf_x(position.column);
            // ShelfID sets the shelf's vertical offset inside the box, at 5.25 units per shelf.
            double y = this.shelf_y(position.row, shelf.ShelfID);

            Visio.Shape shelfShape = make_shelf_rear(shelf.ShelfModel, shelf.ShelfID, x, y);
            // Modules A and B are the cable endpoints: A takes the loop from even-numbered
            // switches and B from odd ones.
            Visio.Shape moduleA = Visio_Utils.add_shelf_module(shelfShape, shelf.ShelfModel, "A");
            Visio.Shape moduleB = Visio_Utils.add_shelf_module(shelfShape, shelf.ShelfModel, "B");   // Careful for Y-Cable

            label_shelf_rear(shelfShape, shelf.DiskType, shelf.Cabinet, shelf.CabinetSlot, shelf.ShelfID);

            // If this the first shelf in the stack
            //      then draw the connection layers for the Switch to shelf
            //      and the loop info table.
            if (dbh.isShelfFirstInStack(shelf.DiskShelfID))
            {

                // A switch name stays null when no switch shape of that parity exists at the
                // stack's site, and the table then reads ":Port" plus the port name.
                string loop_1_switchName = null;
                string loop_2_switchName = null;
                Visio.Shape fcSwitchShape;

                FilerDataSet.FMCLusterSwitchRow fmcLSwitch = null;
                // Any exception in the switch cables or the table is caught and reported, so the
                // shelf itself stays drawn and the remaining shelves still follow.
                try
                {
                    // Only switches at the stack's own site are cabled to it, and every one of
                    // them uses the stack's single SwitchPortName.
                    foreach (var currLusterSwitch in (FilerDataSet.FMCLusterSwitchRow[])filerDS.FMCLusterSwitch.Select("ClusterID = " + shelf.ShelfStackRow.ClusterID + " AND LocationAB = '" + shelf.ShelfStackRow.LocationAB + "'"))
                    {



                        fmcLSwitch = currLusterSwitch;
                        fcSwitchShape = null;
                        Visio_Utils.FCSwitchShapes.TryGetValue(fmcLSwitch.FCSwitchRow.Name, out fcSwitchShape);

                        // Switches with no shape on this page are skipped.
                        if (fcSwitchShape != null)
                        {
                            // Even switch numbers, the lower switch at y 60, feed module A as loop
                            // 1; odd ones feed module B as loop 2. The orange colour matches the
                            // "Shelf to Switch" legend entry.
                            if (fmcLSwitch.SwitchNumber % 2 == 0)
                            {
                                loop_1_switchName = fmcLSwitch.FCSwitchRow.Name;
                                Visio_Utils.DrawFCLineFMC(moduleA, "Connections.LoopIn",
                                                               fcSwitchShape, "Connections.Port" + shelf.ShelfStackRow.SwitchPortName,
                                                               "RGB(255,153,0)");
                            }
                            else
                            {
                                loop_2_switchName = fmcLSwitch.FCSwitchRow.Name;
                                Visio_Utils.DrawFCLineFMC(moduleB, "Connections.LoopIn",
                                                               fcSwitchShape, "Connections.Port" + shelf.ShelfStackRow.SwitchPortName,
                                                               "RGB(255,153,0)");

                            }
                        }
                    }

                    // Create the loop info tables
                    double loopInfo_x = this.loopinfo_x_fmc(position.row, position.column, shelf.ShelfID);
                    // The table is placed from the box row and column and from this first shelf's
                    // ShelfID.
                    double loopInfo_y = this.loopinfo_y_fmc(position.row, position.column, shelf.ShelfID);
                    make_loopinfo_table(loop_1_switchName + ":Port" + shelf.ShelfStackRow.SwitchPortName,
                                             loop_2_switchName + ":Port" + shelf.ShelfStackRow.SwitchPortName,
                                             loopInfo_x, loopInfo_y, null, null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error drawing switch cables or loop info for stack " + shelf.StackID + ": " + ex.Message);
                }

            }

            // Draw the loopboxes
            if (dbh.isShelfFirstInStack(shelf.DiskShelfID))
            {
                // The first shelf of each stack draws that stack's loop box, using the box number
                // and site fixed for the stack on this page.
                this.make_loopbox_fmc(fmcStackCoordinate.BoxNumber, fmcStackCoordinate.Location);
            }

        }

        // Make legends for Flex Interconnect
        public void FMC_legend()
        {
            Visio.Shape vvssLegendBox;
            // Each entry is a connector master dropped at (1, 5) and then moved by rewriting its
            // 1-D begin and end cells. "Shelf to Switch" runs from 120 to 140 in at 8 in,
            // "Controller to Switch" from 120 to 140 in at 6 in, and "ISL" from 145 to 165 in at 8
            // in.
            vvssLegendBox = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("OrangeFlexi Interconn"), 1, 5);
            vvssLegendBox.Characters.Text = "Shelf to Switch";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginX).FormulaU = "120in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginY).FormulaU = "8in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndX).FormulaU = "140in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndY).FormulaU = "8in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "0 in";       //  Position the
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width/2";       // text BELOW the shape
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)Visio.VisRowIndices.visRowUser, (short)Visio.VisCellIndices.visUserValue).FormulaU = "1";


            vvssLegendBox = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Blue.Flexi Interconn"), 1, 5);
            vvssLegendBox.Characters.Text = "Controller to Switch";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginX).FormulaU = "120in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginY).FormulaU = "6in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndX).FormulaU = "140in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndY).FormulaU = "6in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "0 in";       //  Position the
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width/2";       // text BELOW the shape
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)Visio.VisRowIndices.visRowUser, (short)Visio.VisCellIndices.visUserValue).FormulaU = "1";


            vvssLegendBox = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Red.Flexi Interconn"), 1, 5);
            vvssLegendBox.Characters.Text = "ISL";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginX).FormulaU = "145in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DBeginY).FormulaU = "8in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndX).FormulaU = "165in";
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowXForm1D, (short)Visio.VisCellIndices.vis1DEndY).FormulaU = "8in";
            // The text control cells are set in the opposite order here, which gives the same
            // placement.
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width/2";       // text BELOW the shape
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "0 in";       //  Position the
            vvssLegendBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionUser, (short)Visio.VisRowIndices.visRowUser, (short)Visio.VisCellIndices.visUserValue).FormulaU = "1";

        }

        /// <summary>
        /// Puts the switch name and product description beside the switch. The text control sits to
        /// the left of site A switches (Width × -.663) and to the right of the others (Width ×
        /// 1.07), so each label faces away from the separation line.
        /// </summary>
        public void label_switch_rear(Visio.Shape SwitchShape, String SwitchName, string Location)
        {
            SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "Height*.967";
            if (Location.CompareTo("A") == 0)
            {
                SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width*-.663";
            }
            else
            {
                SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width*1.07";
            }

            // The text is unhidden and given its colour and paragraph alignment before anything is
            // written.
            SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject,
                (short)Visio.VisRowIndices.visRowMisc, (short)Visio.VisCellIndices.visHideText).FormulaU = "FALSE";

            SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionCharacter,
                                        (short)Visio.VisRowIndices.visRowCharacter, (short)Visio.VisCellIndices.visCharacterColor).FormulaU = "0";

            SwitchShape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionParagraph,
                                        (short)Visio.VisRowIndices.visRowParagraph, (short)Visio.VisCellIndices.visHorzAlign).FormulaU = "0";


            // The name, a line break and the ProductDescription property are written in that
            // order.
            Visio_Utils.label_str(SwitchShape, SwitchName, false);
            Visio_Utils.label_str(SwitchShape, "\n", true);
            Visio_Utils.label_prop(SwitchShape, "Prop.ProductDescription", true);

        }

        /// <summary>
        /// this function takes a 'column' value from frame_column and calculates an 'x' position.
        /// column value should be one of 1 through 10
        /// This function is overriden
        /// </summary>
        public override double shelf_x(long column)
        {
            double x;
            //if we are on the right hand 1/2 of the rack, we need an extra 3"
            long jogright = Conversions.ToLong(Interaction.IIf((column >= 4), 3, 0));

            // Example: column 1 gives 6 + 0 + 0 + 9.5 = 15.5 and column 4 gives 6 + 81 + 3 + 9.5 =
            // 99.5. The 9.5 keeps the shelf 9.5 units right of the loop box's left edge in
            // make_loopbox_fmc.
            x = 6 + ((column - 1) * 27) + jogright + 9.5;
            return x;

        }

        /// <summary>
        /// replaces ESShelf y function flips y on its head 
        /// </summary>
        public override double shelf_y(long row, long shelfid)
        {
            double y;
            double yoffset;
            // Rows below 4 subtract 5.25 per ShelfID, and rows 4 and up add it. Example: row 1
            // with ShelfID 1 gives 12.5 + 0 + 15.75 − 5.25 = 23, ShelfID 2 gives 17.75, and row 4
            // with ShelfID 1 gives 12.5 + 54 + 0.75 + 5.25 = 72.5.
            if (row >= 4)
            {
                yoffset = .75;
                y = 12.5 + ((row - 1) * 18) + yoffset + (shelfid * 3 * 1.75);
            }
            else
            {
                yoffset = 15.75;
                y = 12.5 + ((row - 1) * 18) + yoffset - (shelfid * 3 * 1.75);
            }

            return y;
        }

        public double loopinfo_x_fmc(long row, long column, long shelfID)
        {

            double loopinfo_x;

            //if we are on the right hand 1/2 of the rack, we need an extra
            long jogright = Conversions.ToLong(Interaction.IIf((column >= 4), 3, 0));


            // This is the box's left edge, the same as x1 in make_loopbox_fmc; row and shelfID do
            // not change it. Column 4 gives 6 + 81 + 3 = 90.
            loopinfo_x = 6 + ((column - 1) * 27) + jogright;

            return loopinfo_x;
        }

        public double loopinfo_y_fmc(long row, long col, long shelfid)
        {
            double loopinfo_y;
            double yoffset;
            // Row 1 with ShelfID 1 gives 12.5 + 5.5 − 5.25 = 12.75, which is 10.25 below that
            // shelf's y of 23. In rows 4 and up the table sits 11 above the shelf (11.75 against
            // 0.75).
            if (row >= 4)
            {
                yoffset = 11.75;
                loopinfo_y = 12.5 + ((row - 1) * 18) + yoffset + (shelfid * 3 * 1.75);
            }
            else
            {
                yoffset = 5.5;
                loopinfo_y = 12.5 + ((row - 1) * 18) + yoffset - (shelfid * 3 * 1.75);
            }

            return loopinfo_y;
        }

        /// <summary>
        /// Draws the outline of one stack box, 26 wide and 17 high, on a grid with a 27 by 18
        /// pitch, leaving one unit between neighbouring columns.
        /// </summary>
        public void make_loopbox_fmc(long boxNumber, string Location)
        {

            Visio_Utils.FMCLoopBoxCoords boxInfo = Visio_Utils.FMCLoopboxLocation(boxNumber, Location);
            Visio.Shape LoopBox;
            double x1, x2, y1, y2;

            double leftOffset = 6;  // edge of frame
            double topOffset = 12.5;   // Top of rack plus a few inches
            long jogright;

            // Columns 4 and up shift 3 right and rows 4 and up shift 5 further. Column 4, row 4
            // gives x from 90 to 116 and y from 71.5 to 88.5.
            jogright = Conversions.ToLong(Interaction.IIf((boxInfo.column >= 4), 3, 0));
            x1 = leftOffset + ((boxInfo.column - 1) * 27) + jogright;
            x2 = x1 + 26;

            long jogdown;
            jogdown = Conversions.ToLong(Interaction.IIf((boxInfo.row >= 4), 5, 0));
            y1 = topOffset + ((boxInfo.row - 1) * 18) + jogdown;
            y2 = y1 + 17;

            LoopBox = VisioEngine.currentPageObj.DrawRectangle(x1, y1, x2, y2);

            // With no fill, the rectangle drawn over the shelves leaves them visible; the line
            // colour index and corner rounding are written straight into their cells.
            LoopBox.FillStyle = "None";
            LoopBox.LineStyle = "Normal";
            LoopBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowLine, (short)Visio.VisCellIndices.visLineColor).FormulaU = "19";
            LoopBox.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowLine, (short)Visio.VisCellIndices.visLineRounding).FormulaU = "0.0625ft";
        }
    }
}
