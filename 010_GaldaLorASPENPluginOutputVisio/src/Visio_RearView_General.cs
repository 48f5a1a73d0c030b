/*
 * Draws the rear view of one storage cluster on a Visio page. DoRearView resets the shelf-model
 * flags, checks shelf counts to choose the taller layout, starts a page, then draws each
 * controller, an optional FCVI cable pair and finally the shelves. Controller drawing stores
 * chassis, head and card shapes in Visio_Utils.ControllerShapes and PCICardShapes, and DrawShelf
 * later looks up cable ends in those dictionaries, so controllers must be drawn before shelves.
 * The model flags are shared instance state: DrawShelf sets them, and shelf_y and make_loopbox
 * then read them for the shelf just placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Visio = Microsoft.Office.Interop.Visio;
using SDS_Utils;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GaldaLor.ASPEN.Plugin_Output_Visio
{
    /// <summary>
    /// Rear-view layout for a cluster: shelf positions come from a column and row grid, with shelf
    /// spacing that depends on the shelf model.
    /// </summary>
    public class Visio_RearView_General : Visio_RearView
    {

        public Visio_RearView_General(SDSProject proj, FilerDataSet.StorageSystemRow cluster) : base(proj, cluster)
        {
        }

        /// <summary>
        /// Controllers go first and shelves last, because DrawShelf and DrawFCVICable look up
        /// shapes that the controller pass registers.
        /// </summary>
        public override void DoRearView()
        {

            // Clears the model flags so the page layout starts from the standard shelf spacing
            // until a stack or shelf sets them again.
            Is10Shelves = false;
            IsDS4243Shelve = false;
            IsDS2246Shelve = false;
            IsDS4486Shelve = false;
            IsDS4246Shelve = false;

            // LoopCount is the number of stacks in this cluster and is passed to StartNewPage.
            LoopCount = filerDS.ShelfStack.Select("ClusterID = " + ssrow.ClusterID).Length;

            ClusterName = ssrow.ClusterName;

            foreach (FilerDataSet.ShelfStackRow ShelfStackrow in filerDS.ShelfStack.Select("ClusterID = " + ssrow.ClusterID))
            {
                // If any single stack holds more than four shelves of the listed models,
                // Is10Shelves is set, and it stays set for the rest of the loop. For example,
                // stacks of 3 and 5 such shelves give true.
                if (filerDS.DiskShelf.Select("StackId = " + ShelfStackrow.StackID + " And (ShelfModel like '*DS4243*' or ShelfModel like '*DS2246*' or ShelfModel like '*DS4846*' or ShelfModel like '*DS4246*')").Length > 4)
                {
                    Is10Shelves = true;
                }
            }
            PageCount = 0;
            StartNewPage(ClusterName, project.ProjectName, (int)LoopCount, Is10Shelves);

            // display all the filers 
            // handle metrocluster per filer
            loop_count = 0;
            // The primary is drawn first. In a shared-chassis cluster the partner call reads the
            // chassis shape the primary call stored.
            visoutput_filers_rear(ssrow.PrimaryFilerID);
            if (ssrow.Clustered == true)
            {
                visoutput_filers_rear(ssrow.PartnerFilerID, true);
            }
            // Runs after both controllers are drawn, because it needs both controllers' FCVI card
            // shapes in PCICardShapes.
            if (!ssrow.IsStrechMetroClusterNull() && ssrow.StrechMetroCluster == true)
            {
                DrawFCVICable(ssrow.PrimaryFilerID , ssrow.PartnerFilerID );
            }
            // Shelves are drawn last, since every cable end is found in the shape dictionaries
            // filled above.
            visoutput_shelves_rear(ssrow.PrimaryFilerID);
        }

        public override double shelf_x(long col)
        {
            // Column is the 0-based index produced by DrawShelf, so column 2 lands at start_x + 2
            // * colspace.
            double retval = start_x + col * colspace;
            return retval;
        }

        /// <summary>
        /// Row 1 stacks grow downward from shelfrow1_y and row 2 stacks grow upward from
        /// shelfrow2_y, 5.25 apart for standard shelves or 7.0 for the taller models. For example,
        /// shelf 3 in row 1 sits at shelfrow1_y - 15.75, or at shelfrow1_y - 21.0 with a taller
        /// model.
        /// </summary>
        public override double shelf_y(long row, long shelfid)
        {
            double retval;
            if (row == 1)
            {
                if (IsDS4243Shelve == false & IsDS4486Shelve == false & IsDS4246Shelve == false & Is10Shelves == false)
                    retval = shelfrow1_y - shelfid * 5.25;
                else
                    retval = shelfrow1_y - shelfid * 7.0;
            }
            else
            {
                // Unlike row 1, this test does not read Is10Shelves, so row 2 spacing depends only
                // on the flags of the shelf being drawn.
                if (IsDS4243Shelve == false & IsDS4486Shelve == false & IsDS4246Shelve == false)
                    retval = shelfrow2_y + shelfid * 5.25;
                else
                    retval = shelfrow2_y + shelfid * 7.0;
            }
            return retval;
        }

        /// <summary>
        /// Draws one controller: its chassis, or a standalone head, plus an optional expansion
        /// module, a label and its PCI cards, and registers the head shape under its hostname.
        /// </summary>
        public override void visoutput_filers_rear(long ControllerID, bool partner = false)
        {
            Visio.Shape stackshape = null;
            FilerDataSet.FilerRow filerrow;
            object ion_exists;
            Visio.Shape head_rear_shape;
            DBHelper dh;
            bool StretchMetroCluster = false;
            object platformRow;
            bool Single_Chassis = false;

            dh = new DBHelper(filerDS);

            
            filerrow = filerDS.Filer.FindByFilerID((int)ControllerID);

            // A single enclosure means both controllers share one chassis shape, drawn once and
            // found again by cluster name.
            Single_Chassis = ASPEN_Util.isSingleEnclosure(filerrow.StorageSystemRow);

            if ( ! filerrow.StorageSystemRow.IsStrechMetroClusterNull() )
            {
                if (filerrow.StorageSystemRow.StrechMetroCluster == true)
                    StretchMetroCluster = true;
            }
            double x, y;

            // The primary uses the head1 position and the partner head2. A shared chassis is
            // centred unless the cluster is a stretch metrocluster, where each controller gets its
            // own chassis.
            if(! partner )
                x = Visio_Utils.head1_x;
            else
                x = Visio_Utils.head2_x;

            if (Single_Chassis && ! StretchMetroCluster)
                x = Visio_Utils.head1_middle_x;

            y = Visio_Utils.head_y;

            // initialize values needed more than once within scope
            ion_exists = false;
            // ion_exists becomes true only when the platform's HasIOExpansionModule is "yes", as
            // in add_IOXM_module. It stays false when that field is null.
            platformRow = SynergyDataManager.getInstance.getGaldaLorPlatform(filerrow.Model);
            if (!((GaldaLor.Synergy.Data.DM.PlatformModelRow)platformRow).IsHasIOExpansionModuleNull())
            {
                ion_exists = SynergyDataManager.getInstance.getGaldaLorPlatform(filerrow.Model).HasIOExpansionModule == "yes";
            }

            // decision tree for massive if structure
            if (Single_Chassis == true)
            {
                string strChassisName = dh.GetClusterNameByFilerID(filerrow.FilerID) + " Chassis";
                // The chassis is built by the primary call, or by every call in a stretch
                // metrocluster. The ContainsKey check stores only the first chassis under the
                // cluster name.
                if (! partner || StretchMetroCluster)
                {
                    stackshape = make_chassis_rear(x, y, filerrow.Model);
                    if (!Visio_Utils.ControllerShapes.ContainsKey(strChassisName))
                    {
                        Visio_Utils.ControllerShapes.Add(strChassisName, stackshape);
                    }

                    if (StretchMetroCluster)
                    {
                        label_head_rear(stackshape, filerrow.Hostname, "Right");
                    }
                }
                else
                {
                    // The indexer throws if the primary has not stored the chassis yet, so this
                    // branch depends on the primary being drawn first.
                    stackshape = Visio_Utils.ControllerShapes[strChassisName];
                }

                // The partner flag is passed only for a shared chassis. In a stretch metrocluster
                // each controller's container is made as a non-partner in its own chassis.
                if (StretchMetroCluster)
                {
                    head_rear_shape = make_head_rear_container(stackshape, filerrow.Model);
                }
                else
                {
                    head_rear_shape = make_head_rear_container(stackshape, filerrow.Model, partner);
                }

            }
            else if (Conversions.ToBoolean(ion_exists))
            {
                // create the enclosure AND ALSO the ION
                string strChassisName = filerrow.Hostname + " Chassis";
                // stackshape, make a rear view of filer chassis
                stackshape = make_chassis_rear(x, y, filerrow.Model);
                // Add throws on a repeated key, so two controllers with the same hostname and an
                // expansion module stop the drawing here.
                Visio_Utils.ControllerShapes.Add(strChassisName, stackshape);
                head_rear_shape = make_head_rear_container(stackshape, filerrow.Model);
                // Add ION module
                Visio_Utils.add_IOXM_module(stackshape, filerrow.Hostname,(GaldaLor.Synergy.Data.DM.PlatformModelRow) platformRow);
            }
            else
            {
                // Without a shared chassis or expansion module, the controller is drawn as a
                // standalone head at x, y.
                head_rear_shape = make_head_rear(x, y, filerrow);
            }

            string strPartnerName = "";
            if (partner)
            {
                strPartnerName = filerrow.Hostname + " fix me";
            }
            // A separate chassis is labelled with the hostname. A shared chassis is labelled once,
            // with the cluster name, by the primary call only.
            if (Single_Chassis == false)
            {
                label_head_rear(head_rear_shape, filerrow.Hostname, "Right");
            }
            else if (!partner)
            {
                label_head_rear(stackshape, dh.GetClusterNameByFilerID(filerrow.FilerID), "Right");
            }
            // A repeated hostname shows a message box and returns before any PCI cards are drawn
            // for that controller.
            if (!Visio_Utils.ControllerShapes.ContainsKey(filerrow.Hostname))
            {
                Visio_Utils.ControllerShapes.Add(filerrow.Hostname, head_rear_shape);
            }

            // waaay down here because make_head_rear might change the ID of the shape
            else
            {
                Interaction.MsgBox("Duplicate Controller names in Dictionary");
                return;
            }

            // the DrawPCICards uses the dictionary Visio_Utils.ControllerShapes, so this must execute after the above dictionary change
            Visio_Utils.DrawPCICards(filerrow, head_rear_shape);
        }

        /// <summary>
        /// Draws one shelf at position ShelfSequenve within its stack, plus its modules and label.
        /// It adds in-cables on the first shelf, out-cables on the last shelf, and the frame and
        /// port table for a stack whose ShelfSequenve is 1.
        /// </summary>
        public override void DrawShelf(long diskShelfID, int ShelfSequenve)
        {
            Visio.Shape shelf_a = null;
            Visio.Shape shelf_b = null;
            FilerDataSet.DiskShelfRow diskshelfrow = null;
            FilerDataSet.StorageSystemRow ssrow;

            // An unknown shelf ID returns with nothing drawn.
            diskshelfrow = filerDS.DiskShelf.FindByDiskShelfID((int)diskShelfID);
            if (diskshelfrow is null)
                return;
            ssrow = diskshelfrow.ShelfStackRow.StorageSystemRow;

            DBHelper dh = new DBHelper(filerDS);

            string shlf_leftcon;
            string shlf_rightcon;
            long shlf_leftslot, shlf_rightslot;
            string shlf_leftport, shlf_rightport;
            string shelf_out_leftcon, shelf_out_rightcon;
            string shelf_out_leftport, shelf_out_rightport;
            long shlf_out_leftslot, shlf_out_rightslot;
            // Every lookup is by stack, so all shelves of a stack get the same controllers and
            // ports. "A" and "B" are the in-side, "OutA" and "OutB" the out-side. A slot of 0
            // means a port on the controller head; a nonzero slot means a PCI card.
            shlf_leftcon = dh.GetShelfModuleController(diskshelfrow.StackID, "A");
            shlf_rightcon = dh.GetShelfModuleController(diskshelfrow.StackID, "B");

            shlf_leftport = dh.GetShelfModulePort(diskshelfrow.StackID, "A");
            shlf_rightport = dh.GetShelfModulePort(diskshelfrow.StackID, "B");

            shelf_out_leftcon = dh.GetShelfModuleController(diskshelfrow.StackID, "OutA");
            shelf_out_rightcon = dh.GetShelfModuleController(diskshelfrow.StackID, "OutB");

            shelf_out_leftport = dh.GetShelfModulePort(diskshelfrow.StackID, "OutA");
            shelf_out_rightport = dh.GetShelfModulePort(diskshelfrow.StackID, "OutB");

            shlf_leftslot = dh.GetShelfModuleControllerSlot(diskshelfrow.StackID, "A");
            shlf_rightslot = dh.GetShelfModuleControllerSlot(diskshelfrow.StackID, "B");

            shlf_out_leftslot = dh.GetShelfModuleControllerSlot(diskshelfrow.StackID, "OutA");
            shlf_out_rightslot = dh.GetShelfModuleControllerSlot(diskshelfrow.StackID, "OutB");

            // used in drawshelf_cablelabels
            string shlf_leftportcard, shlf_rightportcard, out_leftportcard, out_rightportcard;
            // These "controller:port" strings serve both as the stack's grid key and as text in
            // the port table.
            shlf_leftportcard = shlf_leftcon + ":" + shlf_leftport;
            shlf_rightportcard = shlf_rightcon + ":" + shlf_rightport;
            if (shelf_out_leftport is object)
                out_leftportcard = shelf_out_leftcon + ":" + shelf_out_leftport;
            else
                out_leftportcard = null;
            if (shelf_out_rightport is object)
                out_rightportcard = shelf_out_rightcon + ":" + shelf_out_rightport;
            else
                out_rightportcard = null;

            // Without an A-side controller and port, the shelf is not drawn at all.
            if ((shlf_leftcon is null | shlf_leftport is null))
                return;

            Visio_Utils.ShelfCoordinates shelf_loc;
            // The first shelf of a new stack claims the next grid cell, and later shelves of that
            // stack find the same cell by key. If max_columns were 4, a loop_count of 5 gives
            // column 1 in row 2. Every count at or above max_columns lands in row 2.
            if (!Visio_Utils.loopaddress.TryGetValue(shlf_leftportcard, out shelf_loc))
            {
                shelf_loc.Column = loop_count % Visio_Utils.max_columns;
                if (loop_count >= Visio_Utils.max_columns)
                    shelf_loc.Row = 2;
                else
                    shelf_loc.Row = 1;
                Visio_Utils.loopaddress.Add(shlf_leftportcard, shelf_loc);
                loop_count = loop_count + 1;
            }

            shelf_a = null;
            shelf_b = null;
            // The heads are the default cable ends, replaced below by card shapes when a slot is
            // set. shelf_b stays null when there is no B controller.
            Visio_Utils.ControllerShapes.TryGetValue(shlf_leftcon, out shelf_a);
            if (shlf_rightcon is object)
            {
                Visio_Utils.ControllerShapes.TryGetValue(shlf_rightcon, out shelf_b);
            }

            // Flags are recomputed from this shelf's model string before shelf_y and make_loopbox
            // read them.
            IsDS4246Shelve = false;
            IsDS4486Shelve = false;
            IsDS2246Shelve = false;
            IsDS4243Shelve = false;
            if (diskshelfrow.ShelfModel.Contains("DS4243"))
                IsDS4243Shelve = true;
            if (diskshelfrow.ShelfModel.Contains("DS2246"))
                IsDS2246Shelve = true;
            if (diskshelfrow.ShelfModel.Contains("DS4486"))
                IsDS4486Shelve = true;
            if (diskshelfrow.ShelfModel.Contains("DS4246"))
                IsDS4246Shelve = true;

            double shelf_coord_X;
            double shelf_coord_Y;
            Visio.Shape shelf_shape;
            Visio.Shape shelf_shape_a;
            Visio.Shape shelf_shape_b = null;
            string retval = string.Empty;
            // The Shelf Location row = index of loopshelf + 1
            shelf_coord_X = shelf_x(shelf_loc.Column);
            shelf_coord_Y = shelf_y(shelf_loc.Row, ShelfSequenve);

            // get shelf shape
            shelf_shape = make_shelf_rear(diskshelfrow.ShelfModel, diskshelfrow.ShelfID, shelf_coord_X, shelf_coord_Y);

            // get module shape
            shelf_shape_a = Visio_Utils.add_shelf_module(shelf_shape, diskshelfrow.ShelfModel, "A");
            // Module B is added when either the in-side or the out-side has a B controller.
            if (shlf_rightcon is object | shelf_out_rightcon is object)
            {
                shelf_shape_b = Visio_Utils.add_shelf_module(shelf_shape, diskshelfrow.ShelfModel, "B");
            }

            // Add Shelf Label, modified for the rear view to work 
            label_shelf_rear(shelf_shape, diskshelfrow.DiskType, diskshelfrow.Cabinet, diskshelfrow.CabinetSlot, diskshelfrow.ShelfID);

            // In a fabric metrocluster the method returns once the shelf and label are drawn, so
            // no cables, frame or table appear.
            if ( ! ssrow.IsFabricMetroClusterNull() )
            {
                if (ssrow.FabricMetroCluster == true)
                    return;
                // no enclosure multipathing for metrocluster and these no longer care about next bits
            }

            retval = string.Empty;

            //connection points for shelf ports
            if (dh.isShelfFirstInStack(diskshelfrow.DiskShelfID))
            {
                // retval holds the shelf module's in-port connection cell name, used as the shelf
                // end of every cable in this block.
                retval = modVisioRearViewUtil.getShelfModuleConnectionPointStr(diskshelfrow.ShelfModel, modVisioRearViewUtil.ShelfModuleConnectionPoint.InPort);

                // draw the connections and labels
                if (shlf_leftslot == 0)
                {
                    // Slot 0: the cable goes to the head's cell named by the full port.
                    Visio_Utils.DrawFCLine2(shelf_shape_a, retval, shelf_a, "Connections.Port_" + shlf_leftport, "RGB(255,153,0)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "A");

                }
                else
                {
                    // convert to use the new dictionary for Pci cards
                    string ports = shlf_leftport.Substring(shlf_leftport.Length - 1, 1);
                    // The card shape is keyed "controller:slot", and the cell is named by the
                    // port's last character. A port named 2a in slot 2 would go to card
                    // "controller:2", cell "Connections.Port_a". A missing card leaves shelf_a
                    // null.
                    Visio_Utils.PCICardShapes.TryGetValue(shlf_leftcon + ":" + shlf_leftslot, out shelf_a);
                    Visio_Utils.DrawFCLine2(shelf_shape_a, retval, shelf_a, "Connections.Port_" + ports, "RGB(255,153,0)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "A");
                }
                // The B in-cable is drawn only when a B-side controller shape was found.
                if (shelf_b is object)
                {
                    if (shlf_rightslot == 0)
                    {
                        Visio_Utils.DrawFCLine2(shelf_shape_b, retval, shelf_b, "Connections.Port_" + shlf_rightport, "RGB(255,153,0)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "B");
                    }
                    else
                    {
                        string ports = shlf_rightport.Substring(shlf_rightport.Length - 1, 1);
                        Visio_Utils.PCICardShapes.TryGetValue(shlf_rightcon + ":" + shlf_rightslot, out shelf_b);
                        Visio_Utils.DrawFCLine2(shelf_shape_b, retval, shelf_b, "Connections.Port_" + ports, "RGB(255,153,0)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "B");
                    }
                }
            }

            // check if we are last in the stack and there is an output port
            if ((shelf_out_leftport is object | shelf_out_rightport is object) && dh.isShelfLastInStack(diskshelfrow.DiskShelfID))
            {
                // Out-cables are drawn only from the last shelf of the stack, and the in-side
                // lookups are replaced by the out-side controllers.
                if (shelf_out_leftcon is object)
                    Visio_Utils.ControllerShapes.TryGetValue(shelf_out_leftcon, out shelf_a);
                if (shelf_out_rightcon is object)
                    Visio_Utils.ControllerShapes.TryGetValue(shelf_out_rightcon, out shelf_b);

                // The out-port connection cell replaces the in-port one for these cables.
                retval = modVisioRearViewUtil.getShelfModuleConnectionPointStr(diskshelfrow.ShelfModel, modVisioRearViewUtil.ShelfModuleConnectionPoint.OutPort);

                string ports;
                // The out-side cables are drawn in a different colour from the in-side ones. They
                // use the same slot rule: a card and the port's last character when the slot is
                // above 0, otherwise the full port name on the head.
                if (shelf_out_leftport is object)
                {
                    if (shlf_out_leftslot > 0)
                    {
                        ports = shelf_out_leftport.Substring(shelf_out_leftport.Length - 1, 1);
                        Visio_Utils.PCICardShapes.TryGetValue(shelf_out_leftcon + ":" + shlf_out_leftslot, out shelf_a);
                    }
                    else
                    {
                        ports = shelf_out_leftport;
                    }
                    // draw cable and label
                    Visio_Utils.DrawFCLine2(shelf_shape_a, retval, shelf_a, "Connections.Port_" + ports, "RGB(108,108,255)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "A");
                }
                // The B out-cable also needs a B-side shape, found either on the head or on a
                // card.
                if (shelf_out_rightport is object && shelf_b is object)
                {
                    if (shlf_out_rightslot > 0)
                    {
                        ports = shelf_out_rightport.Substring(shelf_out_rightport.Length - 1, 1);
                        Visio_Utils.PCICardShapes.TryGetValue(shelf_out_rightcon + ":" + shlf_out_rightslot, out shelf_b);
                    }
                    else
                    {
                        ports = shelf_out_rightport;
                    }
                    Visio_Utils.DrawFCLine2(shelf_shape_b, retval, shelf_b, "Connections.Port_" + ports, "RGB(108,108,255)", shelf_loc.Row, shelf_loc.Column, ShelfSequenve, "B");
                }
            }

            // if we're the first shelf of the stack draw the loop box around the shelf
            if (ShelfSequenve == 1)
            {
                // The frame and table are anchored on the first shelf's coordinates, taken from
                // the stack's starting y.
                make_loopbox(shelf_coord_X, shelf_coord_Y, shelf_loc.Row);

                // The table starts 9.5 left of the shelf, at the same x as the frame's left edge.
                make_loopinfo_table(shlf_leftportcard, shlf_rightportcard, shelf_coord_X - 9.5, looptable_y(shelf_loc.Row, shelf_loc.Column), out_leftportcard, out_rightportcard);
            }
        }

        /// <summary>
        /// Links the first FCVI card of each controller with two cables, port a to a and port b to
        /// b. When a controller has no such card, slot 0 is used in its lookup key.
        /// </summary>
        private void DrawFCVICable(int PrimaryId, int PartnerId)
        {
            Visio.Shape sourceobj = null;
            Visio.Shape destobj = null;

            var primarypcicardsrow = default(FilerDataSet.PCICardsRow);
            var partnerpcicardsrow = default(FilerDataSet.PCICardsRow);

            DBHelper dh = new DBHelper(filerDS);
            string primaryhostname = dh.GetHostnamebyFilerID(Convert.ToString(PrimaryId));
            string partnerhostname = dh.GetHostnamebyFilerID(Convert.ToString(PartnerId));
            int primaryslot = 0, partnerslot = 0;

            if (filerDS.PCICards.Select("FilerId = " + PrimaryId + " And CardDescription = 'FCVI'").Length > 0)
            {
                primarypcicardsrow = (FilerDataSet.PCICardsRow)(filerDS.PCICards.Select("FilerId = " + PrimaryId + " And CardDescription = 'FCVI'")[0]);
                primaryslot = primarypcicardsrow.Slot;
            }
            if (filerDS.PCICards.Select("FilerId = " + PartnerId + " And CardDescription = 'FCVI'").Length > 0)
            {
                partnerpcicardsrow = (FilerDataSet.PCICardsRow)(filerDS.PCICards.Select("FilerId = " + PartnerId + " And CardDescription = 'FCVI'")[0]);
                partnerslot = partnerpcicardsrow.Slot;
            }
            Visio_Utils.PCICardShapes.TryGetValue(primaryhostname + ":" + primaryslot, out sourceobj);
            if (!(partnerhostname is null))
                Visio_Utils.PCICardShapes.TryGetValue(partnerhostname + ":" + partnerslot, out destobj);
            // Both card shapes must be found, otherwise no cable is drawn.
            if (sourceobj is object & destobj is object)
            {
                Visio_Utils.DrawFCLine2(sourceobj, "Connections.Port_a", destobj, "Connections.Port_a", "5", 1, 1, 1, "A");
                Visio_Utils.DrawFCLine2(sourceobj, "Connections.Port_b", destobj, "Connections.Port_b", "5", 1, 2, 1, "A");
            }
        }

        /// <summary>
        /// Frames one stack with a rectangle spanning x - 9.5 to x + 16.3 (25.8 wide).
        /// </summary>
        public void make_loopbox(double x, double y, long row)
        {

            Visio.Shape group_shape;
            // In row 1 the top sits 0.5 above one shelf pitch above y. Standard spacing gives y +
            // 5.75 down to y - 35.5, and the taller spacing gives y + 7.5 down to y - 33.75; both
            // are 41.25 high. Row 2 spans y - 0.5 to y + 40.5.
            if (row == 1)
            {
                if ( ! IsDS4243Shelve & ! IsDS2246Shelve & ! IsDS4486Shelve & ! IsDS4246Shelve & ! Is10Shelves)
                    group_shape = VisioEngine.currentPageObj.DrawRectangle(x - 9.5, y + 5.25 + 0.5, x + 16.3, y - 35.5); 
                else
                    group_shape = VisioEngine.currentPageObj.DrawRectangle(x - 9.5, y + 7.0 + 0.5, x + 16.3, y - 33.75);
            }
            else
            {
                group_shape = VisioEngine.currentPageObj.DrawRectangle(x - 9.5, y - 0.5, x + 16.3, y + 40.5); 
            }

            // No fill, so the shelves inside the frame stay visible.
            group_shape.FillStyle = "None";
            group_shape.LineStyle = "Normal";
            group_shape.Cells["EndArrow"].FormulaU = "19";
            group_shape.Cells["LineWeight"].FormulaU = "0.0625ft";
        }
    }
}
