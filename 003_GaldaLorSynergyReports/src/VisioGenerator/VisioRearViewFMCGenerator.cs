/*
 * Draws a two-site storage system's rear-view cabling diagram in Visio: switches, disk-shelf
 * stacks with their modules, bridges for SAS stacks, colored connection lines, per-stack info
 * tables and loop boxes, a divider and a legend. DoRearView takes site A and site B from the first
 * and last controller, builds a stack list for each site, and starts page 0. Each page clears the
 * shared shape dictionaries and calls OutputSystemRear. It then draws the switches, the
 * switch-to-controller and inter-site switch lines, and up to 8 pairs of stacks (3 when SAS stacks
 * exist). When stacks remain, VisioOutputShelvesRear finishes the page and recurses into a new
 * one, and the per-site cursors carry over between pages. Lines are found by looking up shapes by
 * device name in dictionaries filled earlier on the same page, so the drawing order is fixed;
 * switch-to-controller, inter-switch and switch-to-bridge connections are also recorded in
 * CablingInfoMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Data;
using System.Windows;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    /// <summary>
    /// VisioRearViewFMCGen for Storage System
    /// </summary>
    public class VisioRearViewFMCGenerator : VisioRearView
    {
        /// <summary>
        /// Per-site count of stacks already given a loop box on the current page; DrawShelf gives
        /// the next stack box count + 1 and then increments the count. CreateNewCablingDiagramPage
        /// resets both counters to 0 before any shelf is drawn, so the initial value of 1 never
        /// reaches a box number.
        /// </summary>
        private long stackCountA = 1;
        private long stackCountB = 1;
        /// <summary>
        /// Page counter for the whole run: 0 for the first page, incremented just before each extra
        /// page is created. It is separate from the parameter of the same name in
        /// CreateNewCablingDiagramPage, and comparing the two there is how the last page is
        /// recognised.
        /// </summary>
        private int currentPageNumber;
        /// <summary>
        /// Sites of the first and last controller in System.Controllers. With a single controller,
        /// or both controllers on one site, the two are the same object: every siteA test then
        /// succeeds first, and every stack lands in both per-site lists.
        /// </summary>
        private Site siteA;
        private Site siteB;
        /// <summary>
        /// Deferred queries over a snapshot list of the stacks. A stack belongs to a site's list if
        /// any of its shelves is at that site, so a stack spanning both sites appears in both. Each
        /// Count() and ElementAt() call re-runs the filter.
        /// </summary>
        private IEnumerable<Stack> locationAShelfStackRows;
        private IEnumerable<Stack> locationBShelfStackRows;
        /// <summary>
        /// Cursors into the two per-site lists. They are never reset, so they carry over from one
        /// page to the next, and each position in a list is drawn once.
        /// </summary>
        private int currentALocationItemIndex;
        private int currentBLocationItemIndex;

        /// <summary>
        /// Initializes a new instance of the VisioRearViewGen class.
        /// </summary>
        /// <param name="system"></param>
        public VisioRearViewFMCGenerator(StorageSystem system)
            : base(system)
        {
        }

        /// <summary>
        /// Initialize, Do, and Finish the Rear View
        /// </summary>
        public override void DoRearView()
        {
            // The order is required: the sites must be known before the per-site lists are built,
            // and the lists must exist before page 0 is drawn, because page drawing reads both.
            // The page counter is still 0 here, so the first page gets the unnumbered title.
            ClusterName = System.GetStorageSystemName();
            siteA = System.Controllers.First().GetSite();
            siteB = System.Controllers.Last().GetSite();
            CreateListItemsBasedOnLocation();
            CreateNewCablingDiagramPage(currentPageNumber);
        }

        private void CreateNewCablingDiagramPage(int currentPageNumber)
        {
            // Each page starts with empty shape lookups, so connection lines can only join shapes
            // drawn on this page; a device drawn on an earlier page is not found here.
            ControllerShapes.Clear();
            FMCStackCoordinates.Clear();
            PCICardShapes.Clear();
            FCSwitchShapes.Clear();
            ATTOBridgeShapes.Clear();
            CablingInfoMap.Clear();
            // Box numbering restarts on each page: the first stack of each site on this page gets
            // box 1.
            stackCountA = 0;
            stackCountB = 0;

            // Page 0 is titled 'Cabling Diagram for <cluster>'; later pages append the number in
            // brackets, e.g. '[1]', so the page names differ.
            if (currentPageNumber > 0)
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0} [{1}]", ClusterName, currentPageNumber), string.Format("Cabling Diagram for {0}", ClusterName), Project.Name);
            }
            else
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0}", ClusterName), string.Format("Cabling Diagram for {0}", ClusterName), Project.Name);
            }
            
            VisioUtils.ChangeScaleTo34inchPerFoot();
            // SetScale(0.75) matches the 3/4 inch per foot scale chosen by the preceding call.
            SetScale(0.75);

            OutputSystemRear();

            // Switch shapes must be in FCSwitchShapes before the two line steps look them up.
            // Shelves come last because DrawShelf both reads switch shapes and creates the bridge
            // shapes its lines use.
            VisioFCSwitchRearViewOutput();
            VisioFCSwitchToControllerConnection();
            VisioFCSwitchToSwitchConnection();

            // VisioOutputShelvesRear may start the next page itself and recurse back into this
            // method, so when it returns every remaining page has already been drawn.
            VisioOutputShelvesRear();
            // This compares the field with the parameter. After recursion the field holds the last
            // page's number, so only the deepest call (the last page) draws legends here; earlier
            // pages had theirs drawn in VisioOutputShelvesRear before the page switched. Example
            // with two pages: the page-1 call sees 1 == 1 and draws, then the page-0 call sees 1
            // != 0 and skips.
            if (this.currentPageNumber == currentPageNumber)
            {
                CreateSeparationLineAndLegends();
            }
        }

        // Determines shelfstackrows according to site a or b
        private void CreateListItemsBasedOnLocation()
        {
            locationAShelfStackRows = System.Stacks.ToList().Where(stack => stack.Shelves.Any(s => s.Site == siteA));

            locationBShelfStackRows = System.Stacks.ToList().Where(stack => stack.Shelves.Any(s => s.Site == siteB));
        }

        /// <summary>
        /// The legend is dropped on whatever page VisioEngine.CurrentPageObj points at, so this
        /// must run before the current page is switched to a new one.
        /// </summary>
        private void CreateSeparationLineAndLegends()
        {
            // Seperation line between Cabling page and Legend page
            Shape separationLine = VisioEngine.CurrentPageObj.DrawLine(87.6, 126, 87.6, 12);
            // The divider is a vertical line at x 87.6 running from y 126 down to y 12, set to a
            // 2.16 pt weight through its line-weight cell formula.
            separationLine.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLine, (short)VisCellIndices.visLineWeight].FormulaU = "2.16 pt";

            FMCLegend();
        }

        public override void VisioOutputShelvesRear()
        {
            int loopCountBeforeLineBreak = 0;
            // At most 8 stack pairs fit on a page, or 3 when the system has any SAS stack; SAS
            // loop boxes are also drawn 65 units tall instead of 17.
            int maximumShelvesPerStack = 8;
            if (ContainsSASStack)
            {
                maximumShelvesPerStack = 3;
            }
            // Each pass draws the next site-A stack and the next site-B stack. Example without
            // SAS: with 10 site-A stacks and 3 site-B stacks, page 0 gets A stacks 0-7 and B
            // stacks 0-2, and page 1 gets A stacks 8-9.
            for (loopCountBeforeLineBreak = 1; loopCountBeforeLineBreak <= maximumShelvesPerStack; loopCountBeforeLineBreak++)
            {
                // The shelf sequence restarts at 1 for each stack. DrawShelf uses it for vertical
                // placement and treats sequence 1 as the stack's first shelf.
                long currentShelfYA = 1;
                long currentShelfYB = 1;

                // Stop early once both lists are used up, so a short final page does not run empty
                // passes.
                if (currentALocationItemIndex >= locationAShelfStackRows.Count() && currentBLocationItemIndex >= locationBShelfStackRows.Count())
                {
                    break;
                }

                if (currentALocationItemIndex < locationAShelfStackRows.Count())
                {
                    // Rebuild data to order shelf 
                    foreach (var shelf in (from s in locationAShelfStackRows.ElementAt(currentALocationItemIndex).Shelves
                                           orderby s.Number
                                           select s))
                    {
                        // Shelves are drawn in ascending Number, so sequence 1 is always the
                        // lowest-numbered shelf. DrawShelf relies on this when it compares a shelf
                        // with the stack's minimum number and expects the bridges made at sequence
                        // 1 to exist.
                        DrawShelf(shelf, (int)currentShelfYA);
                        currentShelfYA++;
                    }
                }
                // The cursor advances even when this list is already exhausted; the < checks keep
                // the extra increments harmless.
                currentALocationItemIndex++;

                if (currentBLocationItemIndex < locationBShelfStackRows.Count())
                {
                    // Rebuild data to order shelf 
                    foreach (var shelf in (from s in locationBShelfStackRows.ElementAt(currentBLocationItemIndex).Shelves
                                           orderby s.Number
                                           select s))
                    {
                        DrawShelf(shelf, (int)currentShelfYB);
                        currentShelfYB++;
                    }
                }

                currentBLocationItemIndex++;
            }

            // Runs after every shelf of this page, while CablingInfoMap still holds this page's
            // entries; the next page clears the map.
            MakeCablingInfoTable();

            // Before switching pages, the current page gets its divider and legend, because all
            // later drawing goes to the new current page. The field is incremented before the
            // call, so the new page's title carries the next number.
            if (currentALocationItemIndex < locationAShelfStackRows.Count() || currentBLocationItemIndex < locationBShelfStackRows.Count())
            {
                // Create new diagram page if stacks remain to be drawn
                CreateSeparationLineAndLegends();
                currentPageNumber++;
                CreateNewCablingDiagramPage(currentPageNumber);
            }
        }

        /// <summary>
        /// Puts the Shelf on the Page at the X Coord 
        /// </summary>
        /// <param name="column">X Coordinate of FMC Grid Box</param>
        /// <returns></returns>
        public override double ShelfX(long column)
        {
            // Shelf X is the loop box's left edge (6 + (column - 1) * 27, plus a 3-unit gap from
            // column 4 on) moved 9.5 units in. Example: column 1 gives 15.5; column 4 gives 6 + 81
            // + 3 + 9.5 = 99.5. LoopInfoXFMC and MakeLoopBoxFMC use the same gap rule, so all
            // three must change together.
            double shelfXCoord = 0;
            long boxGap = 0;

            //Add Extra space between the Box
            if (column >= 4)
            {
                boxGap = 3;
            }

            shelfXCoord = 6 + (column - 1) * 27 + boxGap + 9.5;
            return shelfXCoord;
        }

        /// <summary>
        /// Puts the Shelf on teh Page at the Y Coord
        /// </summary>
        /// <param name="row">Y Coordinate of FMC Grid Box</param>
        /// <returns></returns>
        public override double ShelfY(long row, long shelfid)
        {
            // Rows 1-3 stack shelves downward from an offset near the top of the box, and rows 4
            // and up stack them upward, 5.25 units (3 * 1.75) per shelf. Example without SAS: row
            // 1 shelf 1 is 12.5 + 15.75 - 5.25 = 23; row 4 shelf 1 is 12.5 + 54 + 0.75 + 5.25 =
            // 72.5. The offset here depends on ContainsSASStack for the whole system.
            double shelfYCoord = 0;
            double offset = 0;

            if (row >= 4)
            {
                offset = .75;
                shelfYCoord = 12.5 + (row - 1) * 18 + offset + shelfid * 3 * 1.75;
            }
            else
            {
                offset = ContainsSASStack ? 63 : 15.75;
                shelfYCoord = 12.5 + (row - 1) * 18 + offset - shelfid * 3 * 1.75;
            }

            return shelfYCoord;
        }

        /// <summary>
        /// Same formula as ShelfY, but the offset follows whether this shelf's own stack is SAS;
        /// DrawShelf uses this version. Example for SAS: row 1 shelf 1 is 12.5 + 63 - 5.25 = 70.25,
        /// near the top of the 65-unit SAS box that starts at 12.5.
        /// </summary>
        private double FMCShelfY(long row, long shelfid, bool isSASShelf)
        {
            double shelfY = 0;
            double offset = 0;

            if (row >= 4)
            {
                offset = .75;
                shelfY = 12.5 + (row - 1) * 18 + offset + shelfid * 3 * 1.75;
            }
            else
            {
                offset = isSASShelf ? 63 : 15.75;
                shelfY = 12.5 + (row - 1) * 18 + offset - shelfid * 3 * 1.75;
            }

            return shelfY;
        }

        public double LoopInfoXFMC(long row, long column, long shelfID)
        {
            // Returns the loop box's left edge, the same value MakeLoopBoxFMC computes for box_x1;
            // row and shelfID do not affect the result. Example: column 2 gives 6 + 27 = 33.
            double x = 0;
            long boxGap = 0;

            //Add Extra space between the Box
            boxGap = column >= 4 ? 3 : 0;
            x = 6 + (column - 1) * 27 + boxGap;
            return x;
        }

        /// <summary>
        /// Y coordinate for Loop Info Table
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public double LoopInfoYFMC(long row, long col, long shelfid, bool isSASShelf = false)
        {
            // Base Y of the info table; MakeLoopInfoTableFMC draws its rows above this point.
            // DrawShelf always passes shelfid 1, and col is not used. Example: row 1 without SAS
            // gives 12.5 + 5.5 - 5.25 = 12.75, so the default table spans 12.75 to 17.25; row 4
            // gives 12.5 + 54 + 11.75 + 5.25 = 83.5.
            double y = 0;
            double offset = 0;

            if (row >= 4)
            {
                offset = 11.75;
                y = 12.5 + (row - 1) * 18 + offset + shelfid * 3 * 1.75;
            }
            else
            {
                offset = isSASShelf ? 9 : 5.5;
                y = 12.5 + (row - 1) * 18 + offset - shelfid * 3 * 1.75;
            }

            return y;
        }

        /// <summary>
        /// Draw the Controller On Rear View Page
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="partner"></param>
        public override void VisioOutputFilersRear(Controller controller, bool partner = false)
        {
            // The partner controller is placed at x 130 and the other at x 45. Both sit at y 105
            // when any SAS stack exists and at 65 otherwise.
            double shapeX = 0;
            double shapeY = 0;

            if (!partner)
            {
                shapeX = 45;
            }
            else
            {
                shapeX = 130; //PartnerOffsetX
            }

            shapeY = ContainsSASStack ? 105 : 65;

            // The drawer adds its controller shapes to the shared ControllerShapes. Its PCI card
            // shapes are merged into PCICardShapes, keeping the first shape for a key already
            // present. The switch-to-controller step looks them up as '<controller>:<slot>'.
            FilerRearViewDrawer cfDrawer = new FilerRearViewDrawer(controller, partner);
            cfDrawer.DrawFilerRearView(ControllerShapes, shapeX, shapeY);

            foreach (KeyValuePair<string, Shape> dictionaryItem in cfDrawer.PCICardShapes)
            {
                if (!PCICardShapes.ContainsKey(dictionaryItem.Key))
                {
                    PCICardShapes.Add(dictionaryItem.Key, dictionaryItem.Value);
                }
            }
        }

        private void VisioFCSwitchRearViewOutput()
        {
            Shape shape = null;
            double switchXCoord;
            double switchYCoord = 0;
            int switchCountA = 0;
            int switchCountB = 0;

            // Only switches with a site and at least one controller cable are drawn, in name
            // order. Switches left out get no shape, so the later line steps find nothing for
            // them.
            foreach (Switch tSwitch in (from sw in System.Switches
                                        where sw.Site != null && sw.IsSwitchCabledToAnyController() 
                                        orderby sw.Name
                                        select sw ))
            {
                // Site-A switches go in the column at x 72 and all others at x 107 (63 or 98, plus
                // the 9 added below). Each site keeps its own count, and the count is incremented
                // before the model checks, so a skipped switch still uses up a position.
                if (tSwitch.Site == siteA)
                {
                    switchCountA++;
                    switchXCoord = 63;
                }
                else
                {
                    switchCountB++;
                    switchXCoord = 98;
                }

                // Odd counts take the higher slot (80, or 120 with SAS) and even counts the lower
                // one (60 or 100). Example: the first and second site-A switches by name land at y
                // 80 and y 60, and a third would land at y 80 again. A switch at neither site
                // takes the B column and, since its site is not siteB, always the higher slot.
                if (tSwitch.Site == siteA && switchCountA % 2 == 0 || tSwitch.Site == siteB && switchCountB % 2 == 0)
                {
                    switchYCoord = ContainsSASStack ? 100 : 60;
                }
                else
                {
                    switchYCoord = ContainsSASStack ? 120 : 80;
                }

                string visioStencilName;

                string shelfRearSwitch;

                switchXCoord += 9;

                // Check the switch model
                if (tSwitch.SwitchModel == null)
                {
                    Microsoft.VisualBasic.Interaction.MsgBox(String.Format("Unknown switch model for switch: {0}",tSwitch.Name), Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                    // continue skips only this switch, so later switches are still drawn. Its
                    // lines are then skipped because its shape is missing.
                    continue;
                }

                // An empty stencil name means no rear-view master is known for this model, so the
                // switch is reported and skipped in the same way as one without a model.
                shelfRearSwitch = VisioUtils.ConvertToVisioStencilRearSwitch(tSwitch.SwitchModel.SDS_ModelName);
                if (String.IsNullOrEmpty(shelfRearSwitch))
                {
                    Microsoft.VisualBasic.Interaction.MsgBox(String.Format("Cannot find visio stencil for switch model: {0}", tSwitch.SwitchModel.SDS_ModelName), Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                    continue;
                }
                visioStencilName = shelfRearSwitch;
                // The master is looked up by the converted name in the switches stencil. The shape
                // is registered under the switch name, which the line steps and DrawShelf use as
                // the lookup key.
                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.SwitchesStencil.Masters[visioStencilName], switchXCoord, switchYCoord);
                FCSwitchShapes.Add(tSwitch.Name, shape);
                LabelSwitchRear(shape, tSwitch.Name, tSwitch.Site);
            }
        }

        /// <summary>
        /// Finds cables between FC Switch and Controller Port, and draws FC Line
        /// </summary>
        private void VisioFCSwitchToControllerConnection()
        {
            // The outer query takes every switch with a site, including ones that were not drawn;
            // for those, TryGetValue leaves switchShape null and no line is drawn. Every cable in
            // the model is tested for each physical port, so the work grows with ports times
            // cables.
            IPort controllerPort;
            IPort switchPort;
            Shape switchShape = null;
            Shape controllerShape = null;
            Cable cable = null;
            string controllerName = null;

            (from sw in System.Switches
             where sw.Site != null
             select sw).ToList().ForEach(sw =>
             {
                 FCSwitchShapes.TryGetValue(sw.Name, out switchShape);

                 // For each port in switch
                 foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
                 {
                     // Find cables that connects between switch and conteroller
                     IEnumerable<Cable> cables = from c in System.Model.OfType<Cable>()
                                                 where IsValidSwitchToControllerCable(c, port)
                                                 select c;

                     // Only the first matching cable per switch port is drawn; any further match
                     // for the same port is ignored.
                     if (cables.Count() > 0)
                     {
                         cable = cables.FirstOrDefault();

                         string cableColor = GetCableColor(cable);

                         // The controller end is whichever end belongs to a Controller.
                         // IsValidSwitchToControllerCable has already ensured that the other end
                         // is the current switch port.
                         if (cable.Head.Controller is Controller)
                         {
                             controllerName = cable.Head.Controller.Name;
                             controllerPort = cable.Head;
                             switchPort = cable.Tail;
                         }
                         else
                         {
                             controllerName = cable.Tail.Controller.Name;
                             controllerPort = cable.Tail;
                             switchPort = cable.Head;
                         }

                         ControllerShapes.TryGetValue(controllerName, out controllerShape);

                         int cardSlot = ((PhysicalPortBase)controllerPort).Card.Slot;
                         // The last character of the controller port name becomes the PCI card's
                         // connection point suffix; for example, a port named '2a' gives
                         // 'Connections.Port_a'. Onboard ports use the full port name instead.
                         string controllerPortNumber = controllerPort.Name.Substring(controllerPort.Name.Length - 1, 1);
                         // The switch end's identifier is converted to an int to form the switch
                         // connection point; for example, 5 gives 'Connections.Port5'.
                         int portId = Convert.ToInt32((switchPort as PhysicalPortBase).PortIdentifier);

                         if (switchShape != null && controllerShape != null)
                         {
                             // Slot 0 means a port on the controller body, drawn to the controller
                             // shape. Any other slot is drawn to the card shape stored as
                             // '<controller>:<slot>'. If that card shape is absent,
                             // controllerShape becomes null and DrawFCLineFMC ends in its message
                             // box.
                             if (cardSlot == 0)
                             {
                                 DrawFCLineFMC(switchShape, String.Format("Connections.Port{0}", portId), controllerShape, String.Format("Connections.Port_{0}", controllerPort.Name), cableColor);
                             }
                             else //pci card port
                             {
                                 PCICardShapes.TryGetValue(String.Format("{0}:{1}", controllerName, cardSlot), out controllerShape);
                                 DrawFCLineFMC(switchShape, String.Format("Connections.Port{0}", portId), controllerShape, String.Format("Connections.Port_{0}", controllerPortNumber), cableColor);
                             }

                             // The entry maps '<controller>:<port>' to '<switch>:<port>' and is
                             // added only when a line was drawn.
                             CablingInfoMap.Add(String.Format("{0}:{1}", controllerName, controllerPort.Name), String.Format("{0}:{1}", sw.Name, switchPort.Name));
                         }
                     }
                 }
             });
        }

        /// <summary>
        /// Finds cables between FC Switches and draws FC Line
        /// </summary>
        private void VisioFCSwitchToSwitchConnection()
        {
            IPort sourcePort;
            IPort destinationPort = null;
            Shape sourceShape = null;
            Shape destinationShape = null;

            // Inter-switch lines run only from site-A switches to site-B switches, so a cable
            // between two switches at the same site is never drawn or recorded.
            IEnumerable<Switch> remoteSwitches = from swtch in System.Switches where swtch.Site == siteB select swtch;

            (from sw in System.Switches where sw.Site == siteA select sw).ToList().ForEach(sw =>
            {
                FCSwitchShapes.TryGetValue(sw.Name, out sourceShape);
                Cable cable = null;

                // For each port in switch
                foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
                {
                    // Find cables that connects between switch and switch
                    IEnumerable<Cable> cables = from c in System.Model.OfType<Cable>()
                                                where IsValidSwitchToSwitchCable(c, port)
                                                select c;

                    if (cables.Count() > 0)
                    {
                        cable = cables.FirstOrDefault();
                        // The source end is whichever cable end belongs to this site-A switch; the
                        // destination is the end on the remote switch found next.
                        sourcePort = sw.Ports.Contains(cable.Head) ? cable.Head: cable.Tail;

                        // The validity check already required a site-B switch to own the other
                        // end, so tSwitch is found here. destinationShape and destinationPort are
                        // declared outside the loop and would otherwise keep their last values.
                        Switch tSwitch = remoteSwitches.Where(s => s.Ports.Contains(cable.Head) || s.Ports.Contains(cable.Tail)).FirstOrDefault();
                        if (tSwitch != null)
                        {
                            FCSwitchShapes.TryGetValue(tSwitch.Name, out destinationShape);
                            destinationPort = tSwitch.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                        }

                        int sourcePortId = Convert.ToInt32((sourcePort as PhysicalPortBase).PortIdentifier);
                        int destinationPortId = Convert.ToInt32((destinationPort as PhysicalPortBase).PortIdentifier);

                        // Inter-switch links are always red and are recorded as '<site-A
                        // switch>:<port>' to '<site-B switch>:<port>'.
                        if (sourceShape != null && destinationShape != null)
                        {
                            DrawFCLineFMC(sourceShape, String.Format("Connections.Port{0}", sourcePortId), destinationShape, String.Format("Connections.Port{0}", destinationPortId), "Red");

                                CablingInfoMap.Add(String.Format("{0}:{1}", sw.Name, sourcePort.Name), String.Format("{0}:{1}", tSwitch.Name, destinationPort.Name));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Finds cables between FC Switch and Bridge, and draws FC Line
        /// </summary>
        private void VisioFCSwitchToBridgeConnection(Switch sw)
        {
            Shape switchShape = null;
            Shape bridgeShape = null;
            Cable cable = null;
            IPort switchPort;
            IPort bridgePort = null;

            // Called from DrawShelf for each switch at a SAS stack's site once that stack's
            // bridges exist. Only bridges already in ATTOBridgeShapes qualify, and
            // IsValidSwitchToBridgeCable checks this.
            FCSwitchShapes.TryGetValue(sw.Name, out switchShape);

            // For each port in switch
            foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
            {
                // Find cables that connects between switch and bridge
                IEnumerable<Cable> cables = from c in System.Model.OfType<Cable>()
                                            where IsValidSwitchToBridgeCable(c, port)
                                            select c;

                if (cables.Count() > 0)
                {
                    cable = cables.FirstOrDefault();
                    // The bridge is whichever end's device is a Bridge; the bridge port is the
                    // cable end found among the ports of that bridge's cards.
                    Bridge bridge = (cable.Tail.Controller is Bridge) ? (Bridge)cable.Tail.Controller : (Bridge)cable.Head.Controller;
                    switchPort = sw.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                    bridgePort = bridge.Cards.SelectMany<Card, PhysicalPortBase>(c => c.Ports).Contains(cable.Head) ? cable.Head : cable.Tail;

                    ATTOBridgeShapes.TryGetValue(bridge.Name, out bridgeShape);

                    int portId = Convert.ToInt32((switchPort as PhysicalPortBase).PortIdentifier);

                    if (switchShape != null && bridgeShape != null)
                    {
                        // Several stacks at one site call this for the same switches. The
                        // '<switch>:<port>' key in CablingInfoMap ensures each switch port's
                        // bridge line is drawn and recorded only once per page.
                        if (!CablingInfoMap.ContainsKey(String.Format("{0}:{1}", sw.Name, switchPort.Name)))
                        {
                            // The bridge connection point is built from the port identifier
                            // prefixed with 'FC0'; for example, identifier 1 gives
                            // 'Connections.Port_FC01'. These lines are purple.
                            DrawFCLineFMC(switchShape, String.Format("Connections.Port{0}", portId), bridgeShape, String.Format("Connections.Port_{0}", String.Format("FC0{0}", (bridgePort as PhysicalPortBase).PortIdentifier)), "Purple");
                            CablingInfoMap.Add(String.Format("{0}:{1}", sw.Name, switchPort.Name), String.Format("{0}:{1}", bridge.Name, bridgePort.Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check if cable connects to switch and controller
        /// </summary>
        /// <param name="cable"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool IsValidSwitchToControllerCable(Cable cable, IPort port)
        {
            bool isValidCable = false;

            // True only when one end is on a Switch, the other is on a Controller, and the
            // controller end pairs with the given port. The caller passes switch ports, so the
            // given port is the switch end.
            if ((cable.Head.Controller is Switch && cable.Tail.Controller is Controller) ||
                (cable.Head.Controller is Controller && cable.Tail.Controller is Switch))
            {
                IPort controllerPort = cable.Head.Controller is Switch ? cable.Tail : cable.Head;

                isValidCable = ((cable.Head == controllerPort && cable.Tail == port) ||
                                (cable.Head == port && cable.Tail == controllerPort));
            }
            
            return isValidCable;
        }

        /// <summary>
        /// Check if cable connects to switch and switch
        /// </summary>
        /// <param name="cable"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool IsValidSwitchToSwitchCable(Cable cable, IPort port)
        {
            bool isValidCable = false;
            // The site-B switch list is rebuilt on every call, that is, for each cable and port
            // tested. The loop does not stop at a match, but the result can only change from false
            // to true.
            IEnumerable<Switch> remoteSwitches = from swtch in System.Switches where swtch.Site == siteB select swtch;

            if (cable.Head.Controller is Switch && cable.Tail.Controller is Switch)
            {
                foreach (Switch remoteSW in remoteSwitches)
                {
                    if ((remoteSW.Ports.Contains(cable.Head) && cable.Tail == port) ||
                        (cable.Head == port && remoteSW.Ports.Contains(cable.Tail)))
                    {
                        isValidCable = true;
                    }
                }
            }

            return isValidCable;
        }

        /// <summary>
        /// Check if cable connects to bridge and switch
        /// </summary>
        /// <param name="cable"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool IsValidSwitchToBridgeCable(Cable cable, IPort port)
        {
            bool isValidCable = false;

            if ((cable.Head.Controller is Switch && cable.Tail.Controller is Bridge) ||
                (cable.Head.Controller is Bridge && cable.Tail.Controller is Switch))
            {
                Bridge bridge = (cable.Tail.Controller is Bridge) ? (Bridge)cable.Tail.Controller : (Bridge)cable.Head.Controller;

                // Bridges without a shape on this page are rejected here, so cables to them are
                // neither drawn nor recorded.
                if (ATTOBridgeShapes.Keys.Contains(bridge.Name))
                {
                    isValidCable = ((bridge.Cards.SelectMany<Card, PhysicalPortBase>(c => c.Ports).Contains(cable.Head) && cable.Tail == port) ||
                                        (cable.Head == port && bridge.Cards.SelectMany<Card, PhysicalPortBase>(c => c.Ports).Contains(cable.Tail)));
                }
            }

            return isValidCable;
        }

        private bool IsSASShelf(Shelf shelf)
        {
            // SAS is decided per stack, so every shelf of a stack gets the same answer.
            return (shelf.Stack.Type == ShelfConnectionType.SAS);
        }
        /// <summary>
        /// Draws the shelf on the rear view
        /// </summary>
        /// <param name="shelf"></param>
        public override void DrawShelf(Shelf shelf, int shelfSequence)
        {
            // Draws one shelf with its two modules and its label. Depending on the shelf's place
            // in its stack, it also draws the stack's bridges, in and out lines, info table and
            // loop box.
            Shape shelfShape;
            Shape shelfModuleAshape = null;
            Shape shelfModuleBshape = null;
            Shape switchShape = null;
            Shape bridgeAShape = null;
            Shape bridgeBShape = null;
            string switch1Name = null;
            string switch2Name = null;
            // -1 means no numeric port was taken from the stack; the line and info-table code test
            // > -1 before using it.
            int shelfModuleAPortId = -1;
            int shelfModuleBPortId = -1;

            PhysicalPortBase shelfPortA;
            PhysicalPortBase shelfPortB;
            PhysicalPortBase outPortA;
            PhysicalPortBase outPortB;
            string targetNameA = null;
            string targetNameB = null;
            string inAPortName = string.Empty;
            string inBPortName = string.Empty;
            string outAPortName = string.Empty;
            double shelfXCoord = 0;
            double shelfYCoord = 0;
            FMCShelfCoordinates stackObject = null;
            shelfPortA = null;
            shelfPortB = null;
            outPortA = null;
            outPortB = null;
            string bridgeAName = string.Empty;
            string bridgeBName = string.Empty;
            string bridgeNameA = string.Empty;
            string bridgeNameB = string.Empty;
            string moduleNameA = string.Empty;
            string moduleNameB = string.Empty;
            bool isSASShelf = IsSASShelf(shelf);

            // Get the port on Shelf module (left or A port)
            shelfPortA = VisioUtils.GetPort(shelf.Stack, "A");
            // Get the port on Shelf module (right or B port)
            shelfPortB = VisioUtils.GetPort(shelf.Stack, "B");
            // Get the inbound port name
            inAPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "A");
            // Get the inbound port name
            inBPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "B");
            // Get the outbound A port
            outPortA = VisioUtils.GetPort(shelf.Stack, "OutA");
            // Get the outbound port
            outPortB = VisioUtils.GetPort(shelf.Stack, "OutB");
            // Get the outbound port name
            outAPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutB");
            // Get the inbound controller name
            targetNameA = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "A");
            // Get the outbound controller name
            targetNameB = outPortB != null ? outPortB.Card.Controller.Name : String.Empty;

            // outAPortName holds the OutB port name, and targetNameB is the device that owns OutB.
            // Despite its name, containsSasShelves is true whenever either in-port name was found,
            // and it gates every connection line below for SAS and non-SAS stacks alike.
            bool containsSasShelves = !String.IsNullOrEmpty(inAPortName) || !String.IsNullOrEmpty(inBPortName);

            // For SAS stacks, the A port yields '<device>:<port>' text for the info table and an
            // underscore version for the bridge connection point; for example, 'FC 1' becomes
            // 'FC_1'. For other stacks, the numeric identifier is kept for the switch connection
            // point.
            if (shelfPortA != null)
            {
                if (isSASShelf)
                {
                    bridgeNameA = String.Format("{0}:{1}", targetNameA, inAPortName);
                    //Remove spaces in the string since Visio will not accept 'space' in the path hence neccessary to remove
                    bridgeAName = inAPortName.Replace(' ', '_');
                }
                else
                {
                    shelfModuleAPortId = Convert.ToInt32(shelfPortA.PortIdentifier);
                }
            }

            // The bridgeBName taken from the B in-port is replaced just below whenever an OutB
            // port name exists.
            if (shelfPortB != null)
            {
                if (isSASShelf)
                {
                    bridgeBName = inBPortName.Replace(' ', '_');
                }
                else
                {
                    shelfModuleBPortId = Convert.ToInt32(shelfPortB.PortIdentifier);
                }
            }

            // moduleNameB becomes the Out B entry of a SAS info table.
            if (!String.IsNullOrEmpty(outAPortName))
            {
                moduleNameB = String.Format("{0}:{1}", targetNameB, outAPortName);
                //Remove spaces in the string since Visio will not accept 'space' in the path hence neccessary to remove
                bridgeBName = outAPortName.Replace(' ', '_');
            }


            // A stack gets its box when its first shelf is drawn on this page, and later shelves
            // reuse that box. The site of that first shelf picks the counter: siteA uses the A
            // count, and anything else uses the B count. Example: the second site-A stack reached
            // on a page gets BoxNumber 2.
            if (!FMCStackCoordinates.TryGetValue(shelf.Stack.DefaultName, out stackObject))
            {
                stackObject = new FMCShelfCoordinates();
                if (shelf.Site == siteA) {
                    stackObject.BoxNumber = stackCountA + 1;
                    stackObject.Location = siteA;
                    stackCountA++;
                } else {
                    stackObject.BoxNumber = stackCountB + 1;
                    stackObject.Location = siteB;
                    stackCountB++;                
                }

                FMCStackCoordinates.Add(shelf.Stack.DefaultName, stackObject);
            }

            // FMCLoopboxLocation turns the box number and site into a grid row and column. The
            // shelf position follows from those, using the per-shelf SAS flag.
            FMCLoopBoxCoords box = FMCLoopboxLocation(stackObject.BoxNumber, stackObject.Location);
            shelfXCoord = ShelfX(box.Column);
            shelfYCoord = FMCShelfY(box.Row, shelfSequence, isSASShelf);
            // IsDS4486Shelve is updated for every shelf and keeps the value of the last shelf
            // drawn. DS4486 shelves are moved one unit to the right.
            IsDS4486Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4486" ? true : false;
            if (IsDS4486Shelve)
            {
                shelfShape = MakeShelfRear(shelf, shelf.Number, shelfXCoord + 1, shelfYCoord); //To adjust alignment to diskshelf in FMC
            }
            else
            {
                shelfShape = MakeShelfRear(shelf, shelf.Number, shelfXCoord, shelfYCoord);
            }

            //stores shelf module type in coord object
            shelfModuleAshape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "A");
            //stores shelf module type in coord object
            shelfModuleBshape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "B");
            // The module shapes from the two calls above are the glue targets for the stack's in
            // line (module A) and out line (module B).
            LabelShelfRear(shelfShape, shelf);

            // Determine where is the shelf connecting to
            if (shelfSequence == 1 && isSASShelf)
            {
                // Bridges are made only with the first shelf of a SAS stack: bridge A goes 20
                // units above the shelf, and bridge B goes 2 units right and 15 units above. They
                // are stored under the names of the devices owning the A and OutB ports; if those
                // names are equal, B replaces A in ATTOBridgeShapes.
                if (containsSasShelves)
                {
                    bridgeAShape = MakeBridgeRear(shelfXCoord, shelfYCoord + 20);
                    bridgeBShape = MakeBridgeRear(shelfXCoord + 2, shelfYCoord + 15);
                    ATTOBridgeShapes[targetNameA] = bridgeAShape;
                    ATTOBridgeShapes[targetNameB] = bridgeBShape;
                    LabelBridgeRear(bridgeAShape, targetNameA);
                    LabelBridgeRear(bridgeBShape, targetNameB);
                }
            }

            if (containsSasShelves)
            {
                // Only the lowest-numbered shelf, which is drawn with sequence 1, carries the in
                // connections, so the bridgeAShape set above is available here. For a one-shelf
                // stack, both this block and the out block below apply in the same call.
                if (shelf.Stack.Shelves.Select(s => s.Number).Min() == shelf.Number)
                {
                    var shelfModuleInPortStr = VisioUtils.GetShelfModuleConnectionPointStr(
                           shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.InPort);
                    if (isSASShelf && !String.IsNullOrEmpty(inAPortName))
                    {
                        // For SAS stacks, an orange line runs from module A's in port to bridge
                        // A's connection point.
                        DrawFCLineFMC(shelfModuleAshape, shelfModuleInPortStr, bridgeAShape, string.Format("Connections.Port_{0}", bridgeAName), "Orange");
                    }
                    // only first shelf involve bridge connection
                    int ix = 0;
                    // Switches at the shelf's site are walked in System.Switches order, not the
                    // name order used when they were drawn. Even positions (0, 2, ...) set
                    // switch1Name and, for non-SAS stacks, get the module A line; odd positions
                    // set switch2Name. Example with two switches: the first gets the A line and
                    // the second becomes switch2Name. A switch without a shape leaves switchShape
                    // null, and DrawFCLineFMC then shows its message.
                    System.Switches.Where(sw => sw.Site == shelf.Site).ToList().ForEach(sw =>
                    {
                        FCSwitchShapes.TryGetValue(sw.Name, out switchShape);

                        if (isSASShelf) {
                            // For SAS stacks, each switch at the site is also checked for cables
                            // to the bridges drawn on this page.
                            VisioFCSwitchToBridgeConnection(sw);
                        }

                        if (ix % 2 == 0)
                        {
                            switch1Name = sw.Name;

                              if (!isSASShelf && shelfModuleAPortId > -1)  { 
                                DrawFCLineFMC(shelfModuleAshape, shelfModuleInPortStr, switchShape, String.Format("Connections.Port{0}", shelfModuleAPortId), "Orange");
                            }
                        }
                        else
                        {
                            switch2Name = sw.Name;
                        }
                        ix++;
                    });
                }
            }

            //connect the out B port on the shelf with the highest number
            if (containsSasShelves)
            {
                // Only the highest-numbered shelf carries the out connection.
                if (shelf.Stack.Shelves.Select(s => s.Number).Max() == shelf.Number)
                {
                    var shelfModuleOutportStr = VisioUtils.GetShelfModuleConnectionPointStr(
                           shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.OutPort);
                    if (isSASShelf)
                    {
                        // Bridge B is fetched again by name because this shelf may not be the one
                        // that created it, in which case the local bridgeBShape would still be
                        // null.
                        ATTOBridgeShapes.TryGetValue(targetNameB, out bridgeBShape);
                        if (!String.IsNullOrEmpty(outAPortName))
                        {
                            DrawFCLineFMC(shelfModuleBshape, shelfModuleOutportStr, bridgeBShape, string.Format("Connections.Port_{0}", bridgeBName), "Orange");
                        }
                    }
                    else
                    {
                        int ix = 0;
                        // For non-SAS stacks, each odd-position switch at the site gets a line
                        // from module B's out port to the switch port numbered by the B
                        // identifier, when one was found.
                        System.Switches.Where(sw => sw.Site == shelf.Site).ToList().ForEach(new Action<Switch>(sw =>
                        {
                            if (ix % 2 != 0)
                            {
                                switch2Name = sw.Name;
                                FCSwitchShapes.TryGetValue(switch2Name, out switchShape);
                                    if (shelfModuleBPortId > -1) {
                                        DrawFCLineFMC(shelfModuleBshape, shelfModuleOutportStr, switchShape, String.Format("Connections.Port{0}", shelfModuleBPortId), "Orange");
                                    }
                            }
                            ix++;
                        }));
                    }
                }
            }

            // Put the information table on first shelf
            if (shelfSequence == 1)
            {
                double loopInfoX = 0;
                double loopInfoY = 0;

                // The info table and loop box are made once per stack, with its first shelf.
                // switch1Name and switch2Name are filled only in the in-connection block, so the
                // non-SAS entries stay empty when no in-port names exist.
                loopInfoX = LoopInfoXFMC(box.Row, box.Column, shelfSequence);
                loopInfoY = LoopInfoYFMC(box.Row, box.Column, shelfSequence, isSASShelf);

                if (isSASShelf)
                {
                    // bridgeNameB and moduleNameA stay empty here, and MakeLoopInfoTableFMC does
                    // not display its inbport and outaport arguments anyway.
                    MakeLoopInfoTableFMC(shelf.Stack, bridgeNameA, bridgeNameB, loopInfoX, loopInfoY, moduleNameA, moduleNameB);
                }
                else
                {
                    // Non-SAS entries read '<switch>:Port<n>'; for example, a switch named S1 with
                    // identifier 3 gives 'S1:Port3'. An entry is empty when no switch or port is
                    // known.
                    string aPorts = switch1Name != null && shelfModuleAPortId > -1
                        ? string.Format("{0}:Port{1}", switch1Name, shelfModuleAPortId)
                        : string.Empty;
                    string bPorts = switch2Name != null && shelfModuleBPortId > -1
                        ? string.Format("{0}:Port{1}", switch2Name, shelfModuleBPortId)
                        : string.Empty;

                    // bPorts is never null here, and moduleNameB on the SAS path is at least
                    // empty, so both calls get the Out B rows.
                    MakeLoopInfoTableFMC(shelf.Stack, aPorts, null, loopInfoX, loopInfoY, null, bPorts);
                }

                MakeLoopBoxFMC(stackObject.BoxNumber, shelf);
            }
        }

        /// <summary>
        /// Generates the FMC Loop Info Table
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="inaport"></param>
        /// <param name="inbport"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="outaport"></param>
        /// <param name="outbport"></param>
        public void MakeLoopInfoTableFMC(Stack stack, string inaport, string inbport, double x, double y, string outaport = null, string outbport = null)
        {
            Shape s1, s2, s3, s4, s5;
            double rectHeaderY;
            string strLoopStyle = null;
            // The table is 24 units wide with 5-unit label cells; rectHeaderY is used as that
            // label width. The inbport and outaport arguments are accepted but not shown.
            long customRectWidth = 24;
            
            strLoopStyle = "Superfine";

            x += 1;
            rectHeaderY = 5;

            // There are two layouts. Normally the header spans y+3 to y+4.5, the In A row y+1.5 to
            // y+3 and the Out B row y to y+1.5. With Is10Shelves or a stack attached to a bridge,
            // every row moves up by 7. Example: x = 6 and y = 12.75 give a header from (7, 15.75)
            // to (31, 17.25).
            if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //Added to fix design issue
            {
                s1 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 10, x + customRectWidth, y + 11.5);
            }
            else
            {
                s1 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 3, x + customRectWidth, y + 4.5);
            }
            ConfigureLoopInfoTableData(s1, String.Format("Disk Stack Info: {0}", stack.Name), strLoopStyle, "6 pt", true);

            if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //Added to fix design issue
            {
                s2 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 8.5,
                    x + rectHeaderY, y + 10);
            }
            else
            {
                s2 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 1.5, x + rectHeaderY, y + 3);
            }
            ConfigureLoopInfoTableData(s2, "In A Port:", strLoopStyle, "4 pt");

            if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //Added to fix design issue
            {
                s3 = VisioEngine.CurrentPageObj.DrawRectangle(x + rectHeaderY, y + 8.5,
                    x + customRectWidth, y + 10);
            }
            else
            {
                s3 = VisioEngine.CurrentPageObj.DrawRectangle(x + rectHeaderY, y + 1.5, x + customRectWidth, y + 3);
            }
            ConfigureLoopInfoTableData(s3, inaport, strLoopStyle, "5 pt");

            // Out B rows are drawn only when outbport is not null; an empty string still draws
            // them, with no text.
            if (outbport != null)
            {
                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //Added to fix design issue
                {
                    s4 = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 7, x + rectHeaderY, y + 8.5);  
                }
                else
                {
                    s4 = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + rectHeaderY, y + 1.5); 
                }
                ConfigureLoopInfoTableData(s4, "Out B Port:", strLoopStyle, "4 pt");

                if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //Added to fix design issue
                {
                    s5 = VisioEngine.CurrentPageObj.DrawRectangle(x + rectHeaderY, y + 7,
                        x + customRectWidth, y + 8.5);  
                }
                else
                {
                    s5 = VisioEngine.CurrentPageObj.DrawRectangle(x + rectHeaderY, y, x + customRectWidth, y + 1.5);
                }
                ConfigureLoopInfoTableData(s5, outbport, strLoopStyle, "5 pt");
            }
        }

        private void ConfigureLoopInfoTableData(Shape sh, string labelText, string style, string charSize, bool isHeader = false)
        {
            // Header cells keep the default paragraph alignment; all other cells are left-aligned
            // (visHorzAlign 0) with 1 pt side margins.
            sh.Text = labelText;
            sh.TextStyle = "Normal";
            sh.LineStyle = style;
            sh.FillStyle = style;
            sh.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize].FormulaU = charSize;

            if (!isHeader)
            {
                sh.CellsSRC[(short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign].FormulaU = "0"; //Added to fix design issue
                sh.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlockLeftMargin].FormulaU = "1 pt";
                sh.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, (short)VisCellIndices.visTxtBlockRightMargin].FormulaU = "1 pt";
            }
        }

        /// <summary>
        /// Creates an FMC Loop Box
        /// </summary>
        /// <param name="boxNumber"></param>
        /// <param name="shelf"></param>
        public void MakeLoopBoxFMC(long boxNumber, Shelf shelf)
        {
            Shape s1;
            // Declare double box constants
            double org_x = 6; // Box X origin start point
            double org_y = 12.5; // Box Y orgin start point
            
            // The box's x starts at 6 + (column - 1) * 27, plus 3 from column 4 on, and the box is
            // 26 wide. Its y starts at 12.5 + (row - 1) * 18, plus 5 from row 4 on, and it is 17
            // tall, or 65 for SAS. Example: column 2, row 1 without SAS gives (33, 12.5) to (59,
            // 29.5). The position uses shelf.Site, not the site stored with the box number.
            FMCLoopBoxCoords box = FMCLoopboxLocation(boxNumber, shelf.Site);

            // Declare double box variables
            double box_x1 = 0; //x coordinate of top left corner of box
            double box_x2 = 0; //x coordinate of bottom right corner of box
            double box_y1 = 0; //y coordinate of top left corner of box
            double box_y2 = 0; //y coordinate of bottom right corner of box

            long boxGap = 0;  //Add gap between boxes depending on box location
            long boxplacementOffset = 0; // y offset depending on which row box is located

            // Determine where to place box horizontally
            boxGap = box.Column >= 4 ? 3 : 0;
            box_x1 = org_x + (box.Column - 1) * 27 + boxGap;
            box_x2 = box_x1 + 26;

            boxplacementOffset = box.Row >= 4 ? 5 : 0;
            box_y1 = org_y + (box.Row - 1) * 18 + boxplacementOffset;
            box_y2 = IsSASShelf(shelf) ? box_y1 + 65 : box_y1 + 17;

            // Create Rectangle
            s1 = VisioEngine.CurrentPageObj.DrawRectangle(box_x1, box_y1, box_x2, box_y2);
            // Only an unfilled outline is drawn, with a fixed line color index and corners rounded
            // by 0.0625 ft.
            s1.FillStyle = "None";
            s1.LineStyle = "Normal";
            s1.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLine, (short)VisCellIndices.visLineColor].FormulaU = "19";
            s1.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLine, (short)VisCellIndices.visLineRounding].FormulaU = "0.0625ft";
        }

        /// <summary>
        /// Draws an FC Line
        /// </summary>
        /// <param name="sourceModuleShape"></param>
        /// <param name="sourceModuleConnectionPoint"></param>
        /// <param name="destModuleShape"></param>
        /// <param name="destModuleConnectionPoint"></param>
        /// <param name="color"></param>
        public void DrawFCLineFMC(Shape sourceModuleShape, string sourceModuleConnectionPoint, Shape destModuleShape, string destModuleConnectionPoint, string color)
        {
            // The connector master depends on the color. Blue, Purple and Green use '<color>.Jog
            // Interconn'. Red uses 'Red.Flexi Interconn' with its control handle moved to the
            // right edge and 1.5 in up. Any other value, such as 'Orange', uses 'OrangeJog
            // Interconn'.
            Shape s1;
            // Even though it is interconn, but the size is already larger, since I can change ends of the
            // interconn line so we will have three lines from the top, right, and bottom
            if (color == "Blue" || color == "Purple" || color == "Green")
            {
                s1 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU(String.Format("{0}.Jog Interconn", color)), 1, 5);
            }
            else if (color == "Red")
            {
                s1 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("Red.Flexi Interconn"), 1, 5);
                // Position the control handle
                s1.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width";
                s1.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "1.5in";
            }
            else
            {
                s1 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("OrangeJog Interconn"), 1, 5);
            }

            // The connector is dropped at (1, 5) and then moved by gluing BeginX and EndX to the
            // named connection cells. An unknown cell name or a null shape throws inside the try;
            // the message box is shown and the connector stays on the page, with its begin end
            // still glued if only the end failed.
            try
            {
                Cell begCell = null;
                Cell begGlue = null;
                Cell endCell = null;
                Cell endGlue = null;

                begCell = s1.get_CellsU("BeginX");
                begGlue = sourceModuleShape.get_CellsU(sourceModuleConnectionPoint);
                begCell.GlueTo(begGlue);

                endCell = s1.get_CellsU("EndX");
                endGlue = destModuleShape.get_CellsU(destModuleConnectionPoint);
                endCell.GlueTo(endGlue);
            }
            catch
            {
                Microsoft.VisualBasic.Interaction.MsgBox("Unable to draw FC line because connection points are missing in the Visio Stencil.");
            }
            // The connector is brought to the front in both outcomes, so it is not hidden behind
            // device shapes.
            s1.BringToFront();
        }

        public void FMCLegend()
        {
            Shape s2 = null;

            // Add orange line, Shelf to switch
            s2 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("OrangeFlexi Interconn"), 1, 5);
            s2.Characters.Text = "Shelf to Switch";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginX].FormulaU = "120in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginY].FormulaU = "8in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndX].FormulaU = "140in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndY].FormulaU = "8in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "0 in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width/2";
            s2.CellsSRC[(short)VisSectionIndices.visSectionUser, (short)VisRowIndices.visRowUser, (short)VisCellIndices.visUserValue].FormulaU = "1";

            // Add blue line, Controller to switch
            s2 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("Blue.Flexi Interconn"), 1, 5);
            s2.Characters.Text = "Controller to Switch";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginX].FormulaU = "120in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginY].FormulaU = "6in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndX].FormulaU = "140in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndY].FormulaU = "6in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "0 in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width/2";
            s2.CellsSRC[(short)VisSectionIndices.visSectionUser, (short)VisRowIndices.visRowUser, (short)VisCellIndices.visUserValue].FormulaU = "1";

            // Add red line, ISL
            s2 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("Red.Flexi Interconn"), 1, 5);
            s2.Characters.Text = "ISL";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginX].FormulaU = "145in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginY].FormulaU = "8in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndX].FormulaU = "165in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndY].FormulaU = "8in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width/2";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "0 in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionUser, (short)VisRowIndices.visRowUser, (short)VisCellIndices.visUserValue].FormulaU = "1";

            // Add green line, FCVI
            s2 = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("Green.Flexi Interconn"), 1, 5);
            s2.Characters.Text = "FCVI";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginX].FormulaU = "145in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DBeginY].FormulaU = "6in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndX].FormulaU = "165in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowXForm1D, (short)VisCellIndices.vis1DEndY].FormulaU = "6in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width/2";
            s2.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "0 in";
            s2.CellsSRC[(short)VisSectionIndices.visSectionUser, (short)VisRowIndices.visRowUser, (short)VisCellIndices.visUserValue].FormulaU = "1";

        }

        /// <summary>
        /// Adds a Label to the Switch
        /// </summary>
        /// <param name="switchShape"></param>
        /// <param name="switchName"></param>
        /// <param name="site"></param>
        public void LabelSwitchRear(Shape switchShape, string switchName, Site site)
        {
            // The text control handle sits near the top (96.7% of the height). Site-A switches get
            // their label to the left (-0.663 widths) and all others to the right (1.07 widths).
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlY].FormulaU = "Height*0.967";

            if (site == siteA)
            {
                switchShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width*-.663";
            }
            else
            {
                switchShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, (short)VisCellIndices.visCtlX].FormulaU = "Width*1.07";
            }
            // Text is made visible, the character color is set to index 0, and paragraph alignment
            // is set to 0 (left).
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText].FormulaU = "FALSE";

            switchShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterColor].FormulaU = "0";
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign].FormulaU = "0";

            // The label is built by four VisioUtils calls: the description property, the switch
            // name, a line feed from Chr(10), then the description property again. The flag is
            // false for the first two calls and true for the last two.
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", false);
            VisioUtils.LabelString(switchShape, switchName, false);
            VisioUtils.LabelString(switchShape, String.Empty + Microsoft.VisualBasic.Strings.Chr(10), true);
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", true);
        }

        private string GetCableColor(Cable cable)
        {
            // The checks run in order: a switch-to-switch cable is red even on an FC/VI card, an
            // FC/VI port takes priority over a bridge, and anything else is blue. Example: a
            // controller port on an FC/VI card cabled to a switch gives Green.
            if (cable.Head.Controller is Switch && cable.Tail.Controller is Switch)
            {
                return "Red";
            }
            else if (IsFCVIPort(cable.Head) || IsFCVIPort(cable.Tail))
            {
                return "Green";
            }
            else if (cable.Head.Controller is Bridge || cable.Tail.Controller is Bridge)
            {
                return "Purple";
            }
            else
            {
                return "Blue";
            }
        }

        private bool IsFCVIPort(PhysicalPortBase port)
        {
            // string.Contains is case-sensitive, so only card descriptions containing 'FC/VI' in
            // exactly that case match.
            return (port.Card.Description.Contains("FC/VI"));
        }
    }
}
