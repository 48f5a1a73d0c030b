/*
 * Draws the rear-view cabling diagram of a two-site storage cluster onto Aspose.Diagram (Visio)
 * pages, using shape dictionaries, stencils and helpers inherited from the VisioRearView base
 * class. DoRearView takes site A from the first controller and site B from the last, splits the
 * stacks by the site of their shelves, and starts page 0. Each page runs the base
 * OutputSystemRear, places the switches, draws controller-to-switch and site-to-site switch
 * cables, then draws the shelf stacks, pairing one site A stack with one site B stack per row.
 * Stacks that do not fit open a further page through mutual recursion between the page and shelf
 * methods. The stack cursors and page counter are fields shared across pages, while the shape
 * dictionaries and box counters restart for every page, so lookups only find shapes drawn on the
 * current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using Aspose.Diagram;
using State = GaldaLor.Synergy.Data.ShelfConnectionType;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class VisioRearViewFMCGenerator : VisioRearView
    {
        #region Private Variables
        /// <summary>
        /// Number of site A stacks given a loop box on the current page; DrawShelf gives the next
        /// new site A stack this value plus one, so boxes count 1, 2, 3 for each site.
        /// CreateNewCablingDiagramPage sets it to zero before any shelf is drawn.
        /// </summary>
        private long stackCountA = 1;
        /// <summary>
        /// Same counter for stacks placed as site B.
        /// </summary>
        private long stackCountB = 1;
        /// <summary>
        /// Highest page number created so far. VisioOutputShelvesRear raises it before opening a
        /// page, and CreateNewCablingDiagramPage compares it with its own argument to tell whether
        /// it is drawing the last page.
        /// </summary>
        private int currentPageNumber = 0;
        private Site siteA;
        private Site siteB;
        /// <summary>
        /// Deferred LINQ queries built by CreateListItemsBasedOnLocation, so each Count() or
        /// ElementAt() call runs the filter over System.Stacks again. A stack whose shelves sit at
        /// both sites matches both queries and is drawn once from each list.
        /// </summary>
        private IEnumerable<Stack> locationAShelfStackRows;
        private IEnumerable<Stack> locationBShelfStackRows;
        /// <summary>
        /// Index of the next stack to draw from each site's list. Unlike the shape dictionaries
        /// these survive page changes, which is how a new page continues where the previous one
        /// stopped. They may run past the end of the list, and every check compares them with
        /// Count() using &lt; or &gt;=.
        /// </summary>
        private int currentALocationItemIndex = 0;
        private int currentBLocationItemIndex = 0;
        /// <summary>
        /// Set once in DoRearView when any stack is SAS. It then switches the whole diagram to the
        /// SAS layout, with fewer rows per page and larger vertical offsets for switches and
        /// filers, even on pages that hold only FC stacks.
        /// </summary>
        private Boolean containsSASStack = false;
        #endregion

        #region VisioRearViewFMCGenerator

        public VisioRearViewFMCGenerator(StorageSystem system) : base(system)
        {
        }

        #endregion
        #region Public Methods

        /*
        **  Main entry point for generating rear view cabling diagram for the fmc cluster
        */

        public override void DoRearView()
        {
            ClusterName = this.System.GetStorageSystemName();
            // Each controller must be a BelongsToScenario, or the cast throws
            // InvalidCastException. With a single controller, or with first and last at one site,
            // both fields hold the same site.
            siteA = ((BelongsToScenario)System.Controllers.First()).GetSite();
            siteB = ((BelongsToScenario)System.Controllers.Last()).GetSite();
            containsSASStack = System.Stacks.ToList().Where(stack => stack.Type == State.SAS).Any();
            // The site lists must exist before the first page is drawn, because
            // VisioOutputShelvesRear reads them from inside CreateNewCablingDiagramPage.
            CreateListItemsBasedOnLocation();
            // Drawing starts at page 0. Further pages are opened from inside this call, so every
            // page is finished when it returns.
            CreateNewCablingDiagramPage(currentPageNumber);
        }
        
        private void CreateNewCablingDiagramPage(int currentPageNumber)
        {
            
            // Clearing these lookups per page means cables are only drawn between shapes placed on
            // the current page. Resetting the box counters makes the loop boxes on each page
            // number from 1.
            ControllerShapes.Clear();
            FMCStackCoordinates.Clear();
            PCICardShapes.Clear();
            FCSwitchShapes.Clear();
            ATTOBridgeShapes.Clear();
            stackCountA = 0;
            stackCountB = 0;
            
            // Page 0 is named without a suffix and later pages add their number, so cluster "c1"
            // gives "Cabling Diagram for c1", then "Cabling Diagram for c1 [1]".
            if (currentPageNumber > 0)
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0} [{1}]", ClusterName, currentPageNumber),
                 String.Format("Cabling Diagram for {0}", ClusterName), Project.Name);
            }
            else
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0}", ClusterName), String.Format("Cabling Diagram for {0}", ClusterName), Project.Name);
            }
            
            VisioUtils.ChangeScaleTo34inchPerFoot();
            SetScale(.75);
            
            // Order matters here. Switch shapes must be in FCSwitchShapes before the two
            // connection passes look them up. VisioOutputShelvesRear may recurse into the next
            // page, so the legend check below runs only after all later pages are finished.
            OutputSystemRear();
            VisioFCSwitchRearViewOutput();
            VisioFCSwitchToControllerConnection();
            VisioFCSwitchToSwitchConnection();
            VisioOutputShelvesRear();
            // Example with three pages: pages 0 and 1 get their legend in VisioOutputShelvesRear
            // just before the next page opens. When the recursion unwinds, only the call for page
            // 2 finds the field equal to its argument, so each page gets exactly one legend.
            if (this.currentPageNumber == currentPageNumber)
                CreateSeparationLineAndLegends();
        }

        private void CreateListItemsBasedOnLocation()
        {
            // A stack is listed for a site when any of its shelves is at that site. The queries
            // stay deferred, so they see System.Stacks as it is when they are enumerated.
            locationAShelfStackRows = System.Stacks.ToList().Where(stack => stack.Shelves.Any(s => s.Site == siteA)); 
            locationBShelfStackRows = System.Stacks.ToList().Where(stack => stack.Shelves.Any(s => s.Site == siteB));
        }

        private void CreateSeparationLineAndLegends()
        {
            FMCLegend();
        }
        
        /// <summary>
        /// Draws up to top rows. Each row takes the next unused stack from each site list, so site
        /// A and site B stacks pair up row by row. For example, with 12 FC stacks at site A and 5
        /// at site B, page 0 draws 10 from A and all 5 from B, and the 2 left at A go on page 1.
        /// </summary>
        public override void VisioOutputShelvesRear()
        {
            int a = 0;
            // Rows per page: 3 when any SAS stack exists, because SAS loop boxes are 65 tall
            // against 17 for FC, and 10 otherwise.
            int top = containsSASStack ? 3 : 10;

            for (a = 1; a <= top; a++)
            {
                // Shelf sequence restarts at 1 for each stack. DrawShelf treats sequence 1 as the
                // stack's first shelf and draws the bridges, loop table and loop box only there.
                int index1 = 1; int index2 = 1;
                // Stops once both sites have run out, even if rows remain free on this page.
                if (currentALocationItemIndex >= locationAShelfStackRows.Count() && currentBLocationItemIndex >= locationBShelfStackRows.Count())
                {
                    break;
                }
                if (currentALocationItemIndex < locationAShelfStackRows.Count())
                {
                    // Shelves go in ascending shelf number, so sequence 1 is the lowest-numbered
                    // shelf. DrawShelf relies on this when it cables the lowest-numbered shelf to
                    // the bridge A shape it created at sequence 1.
                    foreach (Shelf theShelf in locationAShelfStackRows.ElementAt(currentALocationItemIndex).Shelves.OrderBy(s => s.Number))
                    {
                        DrawShelf(theShelf, index1);
                        index1++;
                    }
                }
                // Advances even when site A is exhausted, so both cursors move in step and each
                // row uses the same position in both lists.
                currentALocationItemIndex++;
                if (currentBLocationItemIndex < locationBShelfStackRows.Count())
                {
                    foreach (Shelf theShelf in locationBShelfStackRows.ElementAt(currentBLocationItemIndex).Shelves.OrderBy(s => s.Number))
                    {
                        DrawShelf(theShelf, index2);
                        index2++;
                    }
                }
                currentBLocationItemIndex++;
            }
            // Leftover stacks on either side first finish this page with its legend. The next page
            // then runs the whole page sequence again, switches and switch cables included, and
            // continues the shelves from the saved cursors.
            if (currentALocationItemIndex < locationAShelfStackRows.Count() || currentBLocationItemIndex < locationBShelfStackRows.Count())
            {
                CreateSeparationLineAndLegends();                
                currentPageNumber++;
                CreateNewCablingDiagramPage(currentPageNumber);
            }
        }

        /// <summary>
        /// X position of a shelf in loop-box column column. Boxes are 27 apart starting at 6,
        /// columns 4 and above get 3 extra, and the shelf sits 9.5 in from the box edge. Column 1
        /// gives 6 + 0 + 0 + 9.5 = 15.5; column 4 gives 6 + 81 + 3 + 9.5 = 99.5.
        /// </summary>
        public override double ShelfX(long column)
        {
            double retval = 0;
            long r10 = 0;
            r10 = column >= 4 ? 3 : 0;
            retval = 6 + (column - 1) * 27 + r10 + 9.5;
            return retval;
        }

        /// <summary>
        /// Rows below 4 stack shelves downward from the top of the box and rows 4 and above stack
        /// them upward, each shelf 3 × 21/12 = 5.25 from the last. Row 1, FC, shelf 1 gives 12.5 +
        /// 0 + 15.75 − 5.25 = 23; row 4, shelf 1 gives 12.5 + 54 + 0.75 + 5.25 = 72.5. This
        /// override uses the diagram-wide SAS flag.
        /// </summary>
        public override double ShelfY(long row, long shelfid)
        {
            double retval = 0;
            double r12 = 0;
            if (row >= 4)
            {
                r12 = 0.75;
                retval = 12.5 + (row - 1) * 18 + r12 + shelfid * 3*(21D/12D);
            }
            else
            {
                r12 = containsSASStack ? 63 : 15.75;
                retval = 12.5 + (row - 1) * 18 + r12 - shelfid * 3 * (21D /12D);
            }
            return retval;
        }

        /// <summary>
        /// Same formula as ShelfY, but the SAS offset follows the shelf's own stack, so an FC stack
        /// on a page that also holds SAS stacks keeps the 15.75 offset. DrawShelf uses this
        /// version. SAS row 1, shelf 1 gives 12.5 + 63 − 5.25 = 70.25.
        /// </summary>
        private double FMCShelfY(long row, long shelfid, Boolean isSASShelf)
        {
            double retval = 0;
            double r12 = 0;
            if (row >= 4)
            {
                r12 = 0.75;
                retval = 12.5 + (row - 1) * 18 + r12 + shelfid * 3 * (21D / 12D);
            }
            else
            {
                r12 = isSASShelf ? 63 : 15.75;
                retval = 12.5 + (row - 1) * 18 + r12 - shelfid * 3 * (21D /12D);
            }
            return retval;
        }

        /// <summary>
        /// X of the loop information table. It is the same left edge as the loop box in
        /// MakeLoopBoxFMC and lies 9.5 left of ShelfX; column 2 gives 6 + 27 = 33.
        /// </summary>
        public double LoopInfoXFMC(long row, long column, long shelfID)
        {
            double retval = 0;
            long r11 = 0;
            r11 = column >= 4 ? 3 : 0;
            retval = 6 + (column - 1) * 27 + r11;
            return retval;
        }

        /// <summary>
        /// Y of the loop table, using the first shelf's sequence with the table's own offsets. Row
        /// 1, FC, shelf 1 gives 12.5 + 5.5 − 5.25 = 12.75; with SAS it gives 12.5 + 9 − 5.25 =
        /// 16.25; row 4 gives 12.5 + 54 + 11.75 + 5.25 = 83.5.
        /// </summary>
        public double LoopInfoYFMC(long row, long col, long shelfid, Boolean isSASShelf = false)
        {
            double retval = 0;
            double r12 = 0;
            if (row >= 4)
            {
                r12 = 11.75;
                retval = 12.5 + (row - 1) * 18 + r12 + shelfid *3 * (21D/12D);
            }
            else
            {
                r12 = isSASShelf ? 9 : 5.5;
                retval = 12.5 + (row - 1) * 18 + r12 - shelfid * 3 * (21D / 12D);
            }
            return retval;
        }
        
        /// <summary>
        /// Places one filer's rear view through FilerRearViewDrawer. The first filer uses spacing
        /// 45 and its partner 130, and the vertical offset is 105 with SAS stacks or 65 without.
        /// The drawer receives ControllerShapes and reports its card shapes.
        /// VisioFCSwitchToControllerConnection later looks those card shapes up by a
        /// "controller:slot" key.
        /// </summary>
        public override void VisioOutputFilersRear(Controller controller, Boolean partner = false)
        {
            double spaceMultiplier = 0;
	        double vpOffSet = 0;
	        if (!partner)
	        {
	            spaceMultiplier = 45;
	        }
	        else
	        {
	            spaceMultiplier = 130;
	        }
            vpOffSet = containsSASStack ? 105 : 65;
            FilerRearViewDrawer draw = new FilerRearViewDrawer(controller, partner);
            draw.DrawFilerRearView(ControllerShapes, spaceMultiplier, vpOffSet);
            // A key that is already present keeps its first shape, so a second filer reporting the
            // same key is not added again.
            foreach (KeyValuePair<string,Shape> pair in draw.PCICardShapes)
            {
                if (!PCICardShapes.ContainsKey(pair.Key))
                {
                    PCICardShapes.Add(pair.Key, pair.Value);
                }
            }
        }
        
        /// <summary>
        /// Places each switch that has a site, in name order. Site A switches go at x 63 + 9 = 72
        /// and all others at 98 + 9 = 107. Within a site, the 1st, 3rd and later odd switches go to
        /// y 80 (120 with SAS) and even ones to 60 (100). So sorted switches sw1, sw2 and sw3 land
        /// at 80, 60 and 80, and the third overlaps the first.
        /// </summary>
        private void VisioFCSwitchRearViewOutput()
        {
	        Shape switchShape = null;
            
	        double x = 0;
	        double y = 0;
            
	        int siteACtr = 0;
	        int siteBCtr = 0;
            
            foreach (Switch sw in System.Switches.Where(sw1 => sw1.Site != null).OrderBy(s => s.Name))
	        {
		        if (sw.Site == siteA)
		        {
			        siteACtr++;
			        x = 63;
		        }
		        else
		        {
			        siteBCtr++;
			        x = 98;
		        }

                // Code to overlap two switches
		        if ((sw.Site == siteA && siteACtr%2 == 0)||(sw.Site == siteB && siteBCtr%2 == 0))
		        {
		            y = containsSASStack ? 100 : 60;
		        }
		        else
		        {
		            y = containsSASStack ? 120 : 80;
		        }
		        String switchVisioStencilShapeName = null;
                x += 9;
                if (sw.SwitchModel == null)
                {
                    Interaction.MsgBox(String.Format("Unknown switch model for switch: {0}", sw.Name),
                                       MsgBoxStyle.OkOnly, null);
                    // A switch with no model, or no stencil, is not placed, and later switches still
                    // are. Its cables are then skipped later, because its shape lookup fails.
                    continue;
                }
                else
                {
                    switchVisioStencilShapeName = VisioUtils.ConvertToVisioStencilRearSwitch(sw.SwitchModel.SDS_ModelName);
                    if (String.IsNullOrEmpty(switchVisioStencilShapeName))
                    {
                        Interaction.MsgBox(String.Format("Cannot find visio stencil for switch model: {0}",
                                                         sw.SwitchModel.SDS_ModelName), MsgBoxStyle.OkOnly, null);
                        continue;
                    }
                }

                // Stencil master whose name matches the converted shape name; the loop stops at
                // the first match.
                Master aMasterObj = new Master();
                foreach (Master mastObj in VisioEngine.SwitchesStencil.Masters)
                {
                    if (mastObj.Name == switchVisioStencilShapeName)
                    {
                        aMasterObj = mastObj;
                        break;
                    }
                }

                // The document check runs for every switch, so a model shared by several switches
                // is copied into the document masters once.
                Boolean masterExists = false;
                foreach (Master mastObj in VisioEngine.DocObj.Masters) //ADDED TO MAKE SURE MASTER OBJECT EXISTS BEFORE ADDING IT.  OTHERWISE CAUSES EXCEPTION
                {
                    if (mastObj.Name == switchVisioStencilShapeName)
                    {
                        masterExists = true;
                        break;
                    }
                }

                Master masterObj2 = new Master();

                if (masterExists == false)
                {
                    masterObj2 = VisioEngine.SwitchesStencil.Masters.GetMaster(aMasterObj.ID);
                    VisioEngine.DocObj.Masters.Add(masterObj2);
                }

                // The shape is added by master name at (x, y), then fetched by the returned id so
                // it can be stored and labelled.
                long idShape = VisioEngine.CurrentPageObj.AddShape(x, y, aMasterObj.Name);
                switchShape = VisioEngine.CurrentPageObj.Shapes.GetShape(idShape);

                // Keyed by switch name. The connection passes and DrawShelf find switches only
                // through sw.Name.
                FCSwitchShapes.Add(sw.Name, switchShape);
                LabelSwitchRear(switchShape, sw.Name, sw.Site);
	        }
        }

        /// <summary>
        /// For every port of every sited switch, draws the first model cable that joins that port
        /// to a controller port. On slot 0 the line goes to the filer shape at "Connections.Port_"
        /// plus the full port name. On any other slot it goes to the card shape keyed
        /// "controller:slot", using only the last character of the port name. The switch end always
        /// uses "Connections.Port" plus its numeric id, with no underscore.
        /// </summary>
        private void VisioFCSwitchToControllerConnection()
        {
	        Shape switchShape = null, controllerShape = null;
	        Cable cable = null;
	        string controllerName = null;
            IPort controllerPort = null;
            IPort switchPort = null;
            
            // switchShape, controllerShape and the port variables are shared by every run of the
            // lambda. TryGetValue assigns its out argument on every lookup, so each switch starts
            // from a fresh lookup.
            this.System.Switches.Where(sw => sw.Site != null).ToList().ForEach(sw =>
            {
                FCSwitchShapes.TryGetValue(sw.Name, out switchShape);
                foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
                {
                    // Scans every Cable in the model for each switch port, so the cost grows with
                    // ports times cables. Only the first match is drawn, so a port with several
                    // controller cables shows one line.
                    IEnumerable<Cable> cables = ((GaldaLor.Synergy.Core.ModelSupport.BelongsToModel)this.System).Model.OfType<Cable>().Where(c => IsValidSwitchToControllerCable(c, port));
                    if (cables.Count() > 0)
                    {
                        cable = cables.FirstOrDefault();
                        string cableColor = GetCableColor(cable);
                        // IsValidSwitchToControllerCable has already ensured one end is a switch
                        // and the other a Controller. This test only decides which end is which.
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
                        // The card slot chooses the drawing target below. Convert.ToInt32 on the
                        // switch port id requires that id to convert to an integer.
                        int cardSlot = ((PhysicalPortBase)controllerPort).Card.Slot;
                        // Last character of the controller port name. For example, a port named
                        // "2b" yields "b" and the point "Connections.Port_b" on its card shape.
                        string controllerTargetPort = controllerPort.Name.Substring(controllerPort.Name.Length - 1, 1);
                        int switchTargetPort = Convert.ToInt32((switchPort as PhysicalPortBase).PortIdentifier);
                        // A switch or controller without a shape on this page skips the cable
                        // without notice.
                        if ((switchShape != null) && (controllerShape != null))
                        {
                            if (cardSlot == 0)
                            {
                                DrawFCLineFMC(
                                 switchShape,
                                 String.Format("Connections.Port{0}", switchTargetPort),
                                 controllerShape,
                                 String.Format("Connections.Port_{0}", controllerPort.Name), cableColor);
                            }
                            else
                            {
                                // The card shape for this controller and slot replaces the filer
                                // shape as the line's target.
                                PCICardShapes.TryGetValue(String.Format("{0}:{1}", controllerName, cardSlot), out controllerShape);
                                DrawFCLineFMC(
                                 switchShape,
                                 String.Format("Connections.Port{0}", switchTargetPort),
                                 controllerShape,
                                 String.Format("Connections.Port_{0}", controllerTargetPort), cableColor);
                            }   
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Draws at most one red inter-switch line per site A switch. It uses the first of that
        /// switch's ports, in port order, that has a cable to any site B switch. Site B switches
        /// are never sources, so each link appears once, from its site A end.
        /// </summary>
        private void VisioFCSwitchToSwitchConnection()
        {
    	    Shape sourceShape = null, destinationShape = null;
            
            IPort sourcePort = null;
            IPort destinationPort = null;

            // A switch whose Site is neither site A nor site B is never a source or a destination
            // here.
            IEnumerable<Switch> remoteSwitches = this.System.Switches.Where(swtch => swtch.Site == siteB);
            this.System.Switches.Where(sw => sw.Site == siteA).ToList().ForEach(sw =>
                {
                    FCSwitchShapes.TryGetValue(sw.Name, out sourceShape);
                    Cable cable = null;
                    foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
                    {
                        IEnumerable<Cable> cables = ((GaldaLor.Synergy.Core.ModelSupport.BelongsToModel)this.System).Model.OfType<Cable>().Where(c => IsValidSwitchToSwitchCable(c, port));
                        if (cables.Count() > 0)
                        {
                            cable = cables.FirstOrDefault();
                            break;
                        }
                    }
                    // A site A switch with no such cable is skipped. return leaves only this
                    // lambda call, and the next switch is still processed.
                    if (cable == null)
                        return;
                    // The source port is the cable end that belongs to this switch. The
                    // destination is the end on the site B switch that owns the other port.
                    sourcePort = sw.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                    Switch destinationSwitch = remoteSwitches.Where(s => s.Ports.Contains(cable.Head) || s.Ports.Contains(cable.Tail)).FirstOrDefault();
                    if (destinationSwitch != null)
                    {
                        FCSwitchShapes.TryGetValue(destinationSwitch.Name, out destinationShape);
                        destinationPort = destinationSwitch.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                    }
                    int sourcePortAsInteger = Convert.ToInt32((sourcePort as PhysicalPortBase).PortIdentifier);
                    int destPortAsInteger = Convert.ToInt32((destinationPort as PhysicalPortBase).PortIdentifier);
                    if ((sourceShape != null) && (destinationShape != null))
                    {
                        DrawFCLineFMC(
                         sourceShape,
                         String.Format("Connections.Port{0}", sourcePortAsInteger),
                         destinationShape,
                         String.Format("Connections.Port{0}", destPortAsInteger), "Red");
                    }                    
                });
            
        }

        /// <summary>
        /// Draws purple lines from one switch to bridge shapes already placed on the page. It draws
        /// one line for each switch port that has a qualifying cable, using the first such cable
        /// per port. The bridge connection point is built from the port id, so id 1 gives
        /// "Connections.Port_FC01".
        /// </summary>
        private void VisioFCSwitchToBridgeConnection(Switch sw)
        {
	        Shape switchShape = null, destinationShape = null;
            
            IPort sourcePort = null;
            IPort destinationPort = null;
            
            FCSwitchShapes.TryGetValue(sw.Name, out switchShape);
            Cable cable = null;
            foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>())
            {
                // Each port is checked on its own, so a switch with two bridge cables draws two
                // lines.
                IEnumerable<Cable> cables = this.System.Model.OfType<GaldaLor.Synergy.Model.Things.Cable>().Where<GaldaLor.Synergy.Model.Things.Cable>(c => IsValidSwitchToBridgeCable(c, port));
                if (cables.Count() > 0)
                {
                    cable = cables.FirstOrDefault();
                    // The cable end that belongs to a Bridge names the bridge, and the bridge's
                    // card ports tell which cable end is the destination.
                    Bridge bridge = (cable.Tail.Controller is Bridge) ? (Bridge) cable.Tail.Controller : (Bridge) cable.Head.Controller;
                    sourcePort = sw.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                    destinationPort = bridge.Cards.SelectMany(c=> c.Ports).Contains(cable.Head) ? cable.Head : cable.Tail;
                    ATTOBridgeShapes.TryGetValue(bridge.Name, out destinationShape);
                    int sourcePortAsInteger = Convert.ToInt32((sourcePort as PhysicalPortBase).PortIdentifier);
                    if ((switchShape != null) && (destinationShape != null))
                    {
                        DrawFCLineFMC(
                         switchShape,
                         String.Format("Connections.Port{0}", sourcePortAsInteger),
                         destinationShape,
                         String.Format("Connections.Port_{0}", string.Format("FC0{0}", (destinationPort as PhysicalPortBase).PortIdentifier)), "Purple");
                    }
                }
            }
        }

        /// <summary>
        /// True when the cable joins one switch and one Controller and its switch end is port. For
        /// a cable from controller port c to switch port p, asking with p returns true. Asking with
        /// c returns false, because c is itself the controller end.
        /// </summary>
        private Boolean IsValidSwitchToControllerCable(Cable cable, IPort port)
        {
            Boolean returnValue = false;
            
            IPort controllerPort = null;
            
            if (((cable.Head.Controller is Switch) && (cable.Tail.Controller is Controller))
                    || ((cable.Head.Controller is Controller) && (cable.Tail.Controller is Switch)))
            {
                controllerPort = (cable.Head.Controller is Switch) ? cable.Tail : cable.Head;
                returnValue = (cable.Head == controllerPort && cable.Tail == port)
                                    || (cable.Head == port && cable.Tail == controllerPort);
            }
            
            return returnValue;
        }
        
        /// <summary>
        /// True when both ends are switch ports, port is one end, and the other end belongs to a
        /// site B switch. A cable between two site A switches does not qualify.
        /// </summary>
        private Boolean IsValidSwitchToSwitchCable(Cable cable, IPort port)
        {
            Boolean returnValue = false;
            IEnumerable<Switch> remoteSwitches = this.System.Switches.Where(swtch => swtch.Site == siteB);
            // Sanity check
            if ((cable.Head.Controller is Switch) && (cable.Tail.Controller is Switch))
            {
                foreach (var sw in remoteSwitches)
                {
                    if ((sw.Ports.Contains(cable.Head) && cable.Tail == port)
                        || (cable.Head == port && sw.Ports.Contains(cable.Tail)))
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// True when the cable joins a switch and a Bridge, the bridge already has a shape in
        /// ATTOBridgeShapes, and port is the end opposite the bridge's card port. The shape check
        /// makes the result depend on drawing order. DrawShelf places the bridges at a stack's
        /// first shelf, before it calls VisioFCSwitchToBridgeConnection.
        /// </summary>
        private Boolean IsValidSwitchToBridgeCable(Cable cable, IPort port)
        {
            Boolean returnValue = false;
            Bridge bridge = null;
            
            // Sanity check
            if (((cable.Head.Controller is Switch) && (cable.Tail.Controller is Bridge))
                   || ((cable.Head.Controller is Bridge) && (cable.Tail.Controller is Switch)))
            {
                bridge = (cable.Tail.Controller is Bridge) ? (Bridge) cable.Tail.Controller : (Bridge) cable.Head.Controller;
               
                if (ATTOBridgeShapes.Keys.Contains(bridge.Name))
                {
                    returnValue = (bridge.Cards.SelectMany(c=> c.Ports).Contains(cable.Head) && cable.Tail == port) 
                                    || (cable.Head == port && bridge.Cards.SelectMany(c=> c.Ports).Contains(cable.Tail));
                }
            }

            return returnValue;
        }
        
        /// <summary>
        /// A shelf counts as SAS by its stack's connection type, so every shelf of a stack gets the
        /// same answer.
        /// </summary>
        private bool IsSASShelf(Shelf shelf)
        {
            return shelf.Stack.Type == ShelfConnectionType.SAS;
        }

        /// <summary>
        /// Draws one shelf of a stack, with shelfSequence counting from 1 in shelf-number order.
        /// Every shelf gets its shape, two shelf modules and a label. The first shelf also gets the
        /// stack's SAS bridges, loop table and loop box. The lowest-numbered shelf carries the
        /// inbound cables and the highest-numbered one the outbound SAS cable to bridge B. A
        /// single-shelf stack is both, so it gets all of them.
        /// </summary>
        public override void DrawShelf(Shelf shelf, int shelfSequence)
        {
	        Shape shelfShape = null, bridgeA = null, bridgeB = null;
            Shape switchShape = null;
            
	        String switch1Name = null, switch2Name = null;
	        int shelfModuleAPortId = -1, shelfModuleBPortId = -1;
            
            string shelfModulePortA = null;
            string shelfModulePortB = null;
            string shelfModuleOutBPortName = null;
	        string shelfModuleAConnPt = String.Empty;
	        string shelfModuleBConnPt = String.Empty;
	        string shelfModuleOutAConnPt = String.Empty;
	        string shelfModuleOutBConnPt = String.Empty;
	        string shelfModuleAAugment = String.Empty;
	        string shelfModuleBAugment = String.Empty;
            
	        double xLoc = 0, yLoc = 0;
            string bridgeAControllerName = null;
            string bridgeBControllerName = null;
            
            FMCShelfCoordinates stackCoordinates = null;
            
            Boolean isSASShelf = IsSASShelf(shelf);
            
            // Port and name lookups for the stack's A, B, OutA and OutB module ends. Later steps
            // test modulePortA, modulePortB and outPortB for null, and the names for empty, before
            // using them.
            var modulePortA = VisioUtils.GetPort(shelf.Stack, "A");
            var modulePortB = VisioUtils.GetPort(shelf.Stack, "B");
            shelfModulePortA = VisioUtils.GetShelfModulePortName(shelf.Stack, "A");
            shelfModulePortB = VisioUtils.GetShelfModulePortName(shelf.Stack, "B");
            var outPortA = VisioUtils.GetPort(shelf.Stack, "OutA");
            var outPortB = VisioUtils.GetPort(shelf.Stack, "OutB");
            shelfModuleOutBPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutB");
            bridgeAControllerName = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "A");
            // Bridge B is the controller that owns the OutB port's card, or an empty name when the
            // stack has no OutB port.
            bridgeBControllerName = outPortB != null ? ((PhysicalPortBase)  outPortB).Card.Controller.Name : String.Empty;

            // Gates all bridge drawing and shelf cabling below. A stack with neither name still
            // gets its shelf shapes, label, loop table and loop box.
            var bridgeAvailable = (!String.IsNullOrEmpty(shelfModulePortA) || !String.IsNullOrEmpty(shelfModulePortB));
            
	        if (modulePortA != null)
	        {
                if (isSASShelf)
                {
                    // SAS shelves are cabled by name. The loop table shows "controller:port", and
                    // the Visio connection point uses the port name with spaces turned into
                    // underscores, so "P 1" becomes "P_1". FC shelves use the numeric switch port
                    // id instead.
                    shelfModuleAConnPt = string.Format("{0}:{1}", bridgeAControllerName, shelfModulePortA);
                    shelfModuleAAugment = shelfModulePortA.Replace(' ', '_');
                }
                else
                {
                    shelfModuleAPortId = Convert.ToInt32(modulePortA.PortIdentifier);
                }
	        }
	        if (modulePortB != null)
	        {
                if (isSASShelf)
                {
                    shelfModuleBAugment = shelfModulePortB.Replace(' ', '_');
                }
                else
                {
                    shelfModuleBPortId = Convert.ToInt32(modulePortB.PortIdentifier);
                }
	        }
            
	        if (!String.IsNullOrEmpty(shelfModuleOutBPortName))
	        {
		        // When an OutB port name exists, it replaces module B's augment. The bridge B
		        // connection point below is then named after OutB rather than module B's in port.
		        shelfModuleOutBConnPt = String.Format("{0}:{1}", bridgeBControllerName, shelfModuleOutBPortName);
		        shelfModuleBAugment = shelfModuleOutBPortName.Replace(' ', '_');
	        }

	        // A stack gets its loop box number at its first shelf drawn on this page, counting 1,
	        // 2, 3 per site in drawing order; any site other than site A is counted as site B.
	        // Later shelves of the stack reuse the stored coordinates, keyed by the stack's
	        // DefaultName.
	        if (!FMCStackCoordinates.TryGetValue(shelf.Stack.DefaultName, out stackCoordinates))
	        {
		        stackCoordinates = new FMCShelfCoordinates();
		        if (shelf.Site == this.siteA)
		        {
			        stackCoordinates.BoxNumber = stackCountA + 1;
                    stackCoordinates.Location = this.siteA;
			        stackCountA++;
		        }
		        else
		        {
			        stackCoordinates.BoxNumber = stackCountB + 1;
                    stackCoordinates.Location = this.siteB;
			        stackCountB++;
		        }
                FMCStackCoordinates.Add(shelf.Stack.DefaultName, stackCoordinates);
	        }

            // FMCLoopboxLocation turns the box number and site into a row and column. The shelf's
            // x depends on the column only, and its y on the row, the shelf's sequence and its SAS
            // type.
            var fmcLoc = FMCLoopboxLocation(stackCoordinates.BoxNumber, stackCoordinates.Location);
	        xLoc = ShelfX(fmcLoc.Column);
            yLoc = FMCShelfY(fmcLoc.Row, shelfSequence, isSASShelf);
            // DS4486 shelves are placed one unit further right. The flag is a base-class field, so
            // it keeps the value for the shelf drawn last.
            IsDS4486Shelve = (shelf.ShelfModelIfKnown.ShelfName == "DS4486") ? true : false;
            if (IsDS4486Shelve)
            {
               shelfShape = MakeShelfRear(shelf, shelf.Number, xLoc+1, yLoc);
            }
            else
            {
               shelfShape = MakeShelfRear(shelf, shelf.Number, xLoc, yLoc);
            }
	        var shelfModuleAshape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "A");
            var shelfModuleBshape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "B");
	        LabelShelfRear(shelfShape, shelf);
	        // The two bridges are drawn once per SAS stack, at the first shelf. They are keyed by
	        // controller name, so a later stack on the same bridges keeps its own shapes.
	        if (shelfSequence == 1 && isSASShelf)
	        {
                if (bridgeAvailable)
                {
                    // Bridge A sits 20 above the first shelf, and bridge B 15 above it and 2 to
                    // the right.
                    bridgeA = MakeBridgeRear(xLoc, yLoc + 20);
                    bridgeB = MakeBridgeRear(xLoc + 2, yLoc + 15);
                    ATTOBridgeShapes[bridgeAControllerName] = bridgeA;
                    ATTOBridgeShapes[bridgeBControllerName] = bridgeB;
                    LabelBridgeRear(bridgeA, bridgeAControllerName);
                    LabelBridgeRear(bridgeB, bridgeBControllerName);
                }
	        }
            if (bridgeAvailable)
	        {
                // Only the lowest-numbered shelf of the stack runs the inbound cabling. Shelves
                // arrive in number order, so this is the sequence 1 call, the one that set bridgeA
                // above.
                if (shelf.Stack.Shelves.Select(s => s.Number).Min() == shelf.Number)
                {
               
                    int index = 0;
                    var shelfModuleConnectionPointIn = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.InPort);
                    if (isSASShelf && !String.IsNullOrEmpty(shelfModulePortA))
                    {
                        DrawFCLineFMC(
                        shelfModuleAshape,
                        shelfModuleConnectionPointIn,
                        bridgeA,
                        String.Format("Connections.Port_{0}", shelfModuleAAugment), "Orange");
                    }
            
                    // Switches at the shelf's site, in System.Switches order rather than the name
                    // order used for placement. For SAS shelves each switch is first cabled to the
                    // bridges. For FC shelves, even positions (0, 2, ...) take module A and odd
                    // positions module B. With two switches, the first gets module A at
                    // shelfModuleAPortId and the second gets module B at shelfModuleBPortId.
                    foreach (var sw in this.System.Switches.Where(sw => sw.Site == shelf.Site).ToList())
                    {
                        FCSwitchShapes.TryGetValue(sw.Name, out switchShape);
                        if (isSASShelf)
                        {
                            VisioFCSwitchToBridgeConnection(sw);
                        }
                        // switch1Name and switch2Name end up naming the last even and the last odd
                        // switch. With four switches they name the third and fourth, and those are
                        // what the FC loop table shows.
                        if (index%2 == 0)
                        {
                            switch1Name = sw.Name;
                            if (!isSASShelf && shelfModuleAPortId > -1)
                            {
                                DrawFCLineFMC(
                                 shelfModuleAshape,
                                 shelfModuleConnectionPointIn,
                                 switchShape,
                                 String.Format("Connections.Port{0}", shelfModuleAPortId), "Orange");
                            }
                        }
                        else
                        {
                            switch2Name = sw.Name;
                            if (!isSASShelf && shelfModuleBPortId > -1)
                            {
                                DrawFCLineFMC(
                                 shelfModuleBshape,
                                 shelfModuleConnectionPointIn,
                                 switchShape,
                                 String.Format("Connections.Port{0}", shelfModuleBPortId), "Orange");
                            }
                        }
                        index++;
                    }
                }                
	        }

            if (bridgeAvailable)
            {
                // The highest-numbered shelf carries the SAS out cable to bridge B. bridgeB is
                // read back from the dictionary because this shelf is usually drawn in a later
                // call than the sequence 1 call that created it.
                if (shelf.Stack.Shelves.Select(s => s.Number).Max() == shelf.Number)
                {
                    var shelfModuleConnectionPointOut = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.OutPort);
                    
                    if (isSASShelf)
                    {
                        ATTOBridgeShapes.TryGetValue(bridgeBControllerName, out bridgeB);
                        if (!String.IsNullOrEmpty(shelfModuleOutBPortName))
                        {
                            DrawFCLineFMC(
                            shelfModuleBshape,
                            shelfModuleConnectionPointOut,
                            bridgeB,
                            String.Format("Connections.Port_{0}", shelfModuleBAugment), "Orange");
                        }
                    }
                } 
            }
            
            // The loop table and loop box are made once per stack, at its first shelf, using that
            // shelf's row and column.
            if (shelfSequence == 1)
	        {
                double loopInfoX = 0, loopInfoY = 0;
                loopInfoX = LoopInfoXFMC(fmcLoc.Row, fmcLoc.Column, shelfSequence);
                loopInfoY = LoopInfoYFMC(fmcLoc.Row, fmcLoc.Column, shelfSequence, isSASShelf);
                if (isSASShelf)
                {
                    MakeLoopInfoTable(
                        shelf.Stack.Name,
                        shelfModuleAConnPt,
                        shelfModuleBConnPt,
                        loopInfoX,
                        loopInfoY,
                        shelfModuleOutAConnPt,
                        shelfModuleOutBConnPt);
                }
                else
                {
                    // FC loop table entries read "switch:Port" plus the id, so switch "s1" with id
                    // 5 gives "s1:Port5". An entry stays empty when its switch name or port id was
                    // not set, which includes every stack whose bridgeAvailable was false.
                    var shelfModuleAConnPt1 = (switch1Name != null && shelfModuleAPortId > -1) ? string.Format("{0}:Port{1}", switch1Name, shelfModuleAPortId) : string.Empty;
                    var shelfModuleBConnPt2 = (switch2Name != null && shelfModuleBPortId > -1) ? string.Format("{0}:Port{1}", switch2Name, shelfModuleBPortId) : string.Empty;
                    MakeLoopInfoTable(
                        shelf.Stack.Name,
                        shelfModuleAConnPt1,
                        shelfModuleBConnPt2,
                        loopInfoX,
                        loopInfoY);
                }
	            MakeLoopBoxFMC(stackCoordinates.BoxNumber, shelf);
	        }  
        }
        
        /// <summary>
        /// Draws the rectangle that frames a stack. Its x starts at 6 + (column − 1) × 27, plus 3
        /// from column 4, with the second x 26 further on. Its y starts at 12.5 + (row − 1) × 18,
        /// plus 5 from row 4, with the second y 65 further for SAS and 17 for FC. Column 1, row 1,
        /// FC gives 6 and 32 for x, and 12.5 and 29.5 for y.
        /// </summary>
        public void MakeLoopBoxFMC(long boxNumber, Shelf shelf)
        {
	        Shape shpOb = null;
	        double x1 = 6;
	        double y1 = 12.5;
	        FMCLoopBoxCoords cList = null;
	        cList = FMCLoopboxLocation(boxNumber, shelf.Site);

	        double x2, y2;
	        long r11; long r12;
	        r11 = 0; r12 = 0;
	        r11 = cList.Column >= 4 ? 3 : 0;
	        x1 = x1 + (cList.Column - 1) * 27 + r11;
	        x2 = x1 + 26;
	        r12 = cList.Row >= 4 ? 5 : 0;
	        y1 = y1 + (cList.Row - 1) * 18 + r12;
	        y2 = IsSASShelf(shelf) ? (y1 + 65) : (y1 + 17);

	        Master aMasterObj = new Master();
	        // The Rectangle master comes from the basic stencil and is copied to the document
	        // masters only if no master of that name is there yet.
	        foreach (Master mastObj in VisioEngine.BasicStencil.Masters)
	        {
		        if (mastObj.Name == "Rectangle")
		        {
			        aMasterObj = mastObj;
			        break;
		        }
	        }
	        Boolean masterExists = false;
	        foreach (Master mastObj in VisioEngine.DocObj.Masters) //ADDED TO MAKE SURE MASTER OBJECT EXISTS BEFORE ADDING IT.  OTHERWISE CAUSES EXCEPTION             
	        {
		        if (mastObj.Name == "Rectangle")
		        {
			        masterExists = true;
			        break;
		        }
	        }
	        Master aMastObj = new Master();

	        if (masterExists == false)
	        {
                aMastObj = VisioEngine.BasicStencil.Masters.GetMaster(aMasterObj.ID);
		        VisioEngine.DocObj.Masters.Add(aMastObj);
	        }

            // The new box is given no fill and the Normal line style, so the shelves drawn inside
            // stay visible.
            long ii = VisioEngine.CurrentPageObj.AddShape(x1, y1, x2, y2, aMasterObj.Name);
            shpOb = VisioEngine.CurrentPageObj.Shapes.GetShape(ii);
            shpOb.FillStyle.Name = "None";
            shpOb.LineStyle.Name = "Normal";
        }

        #region Helper functions
        /// <summary>
        /// Draw fibre-channel line on the Visio page
        /// </summary>
        public void DrawFCLineFMC(Shape sourceModuleShape, String sourceModuleConnectionPoint, Shape destModuleShape, String destModuleConnectionPoint, String color)
        {
            // Chooses the stencil master by color. Blue, Purple and Green use the color name
            // followed by ".Jog Interconn", Red uses "Red.Flexi Interconn", and any other value,
            // such as the "Orange" passed for shelf cables, uses "OrangeJog Interconn". The first
            // matching master is added to the current page at (1, 5). With no match no shape is
            // added, and the final BringToFront is skipped.
            Shape fcr2JogObj = null;

            Master aMasterObj = new Master();
            foreach (Master m in VisioEngine.EssStencil.Masters)
            {
                if (color == "Blue" || color == "Purple" || color == "Green")
                {
                    if (m.Name == String.Format("{0}.Jog Interconn", color))
                    {
                        aMasterObj = m;
                        fcr2JogObj = VisioEngine.CurrentPageObj.Shapes.GetShape(VisioEngine.CurrentPageObj.AddShape(1, 5, aMasterObj.Name));
                        break;
                    }
                }
                else if (color == "Red")
                {
                    if (m.Name == "Red.Flexi Interconn")
                    {
                        aMasterObj = m;
                        fcr2JogObj = VisioEngine.CurrentPageObj.Shapes.GetShape(VisioEngine.CurrentPageObj.AddShape(1, 5, aMasterObj.Name));
                        break;
                    }                        
                }
                else if (m.Name == "OrangeJog Interconn")
                {
                    aMasterObj = m;
                    fcr2JogObj = VisioEngine.CurrentPageObj.Shapes.GetShape(VisioEngine.CurrentPageObj.AddShape(1, 5, aMasterObj.Name));
                    break;
                }
            }
            Boolean masterExistsBlue = false;
            Boolean masterExistsRed = false;
            Boolean masterExistsOrange = false;
            foreach (Master mastObj in VisioEngine.DocObj.Masters) //ADDED TO MAKE SURE MASTER OBJECT EXISTS BEFORE ADDING IT.  OTHERWISE CAUSES EXCEPTION
            {
                if (color == "Blue" || color == "Purple" || color == "Green")
                {
                    if (mastObj.Name == String.Format("{0}.Jog Interconn", color))
                    {
                        masterExistsBlue = true;
                        break;
                    }
                }
                else if (color == "Red")
                {
                    if (mastObj.Name == "Red.Flexi Interconn")
                    {
                        masterExistsRed = true;
                        break;
                    }
                }
                else if (mastObj.Name == "OrangeJob Interconn")
                {
                    masterExistsOrange = true;
                    break;
                }
            }

            Master masterObj2 = new Master();

            if (masterExistsBlue == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(aMasterObj.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }
            masterObj2 = new Master();
            if (masterExistsRed == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(aMasterObj.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }
            masterObj2 = new Master();
            if (masterExistsOrange == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(aMasterObj.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }

            // Brings the new line in front of the shelf, switch and bridge shapes added before it.
            if (fcr2JogObj != null)
            {
                fcr2JogObj.BringToFront();
            }
        }

        /// <summary>
        /// Adds four sample lines, each from a master found by name. Orange "Shelf to Switch" and
        /// blue "Controller to Switch" span 120in to 140in at heights 8in and 6in. Red "ISL" and
        /// green "FCVI" span 145in to 165in at the same heights. It runs once per page, while that
        /// page is current.
        /// </summary>
        public void FMCLegend()
        {
            Master flexiOrange = new Master();
            Master flexiBlue = new Master();
            Master flexiRed = new Master();
            Master flexiGreen = new Master();
            foreach (Master m in VisioEngine.EssStencil.Masters)
            {
                if (m.Name == "OrangeFlexi Interconn")
                {
                    flexiOrange = m;
                }
                if (m.Name == "Blue.Flexi Interconn")
                {
                    flexiBlue = m;
                }
                if (m.Name == "Red.Flexi Interconn")
                {
                    flexiRed = m;
                }
                if (m.Name == "Green.Flexi Interconn")
                {
                    flexiGreen = m;
                }
            }
            // Each color's master is copied to the document only when no document master has its
            // name, checked separately for each color.
            Boolean masterExistsOrange = false;
            Boolean masterExistsBlue = false;
            Boolean masterExistsRed = false;
            Boolean masterExistsGreen = false;

            foreach (Master mastObj in VisioEngine.DocObj.Masters) //ADDED TO MAKE SURE MASTER OBJECT EXISTS BEFORE ADDING IT.  OTHERWISE CAUSES EXCEPTION
            {
                if (mastObj.Name == "OrangeFlexi Interconn")
                {
                    masterExistsOrange = true;
                }
                if (mastObj.Name == "Blue.Flexi Interconn")
                {
                    masterExistsBlue = true;
                }
                if (mastObj.Name == "Red.Flexi Interconn")
                {
                    masterExistsRed = true;
                }
                if (mastObj.Name == "Green.Flexi Interconn")
                {
                    masterExistsGreen = true;
                }
            }

            Master masterObj2 = new Master();

            if (masterExistsOrange == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(flexiOrange.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }
            masterObj2 = new Master();
            if (masterExistsBlue == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(flexiBlue.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }
            masterObj2 = new Master();
            if (masterExistsRed == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(flexiRed.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }
            masterObj2 = new Master();
            if (masterExistsGreen == false)
            {
                masterObj2 = VisioEngine.EssStencil.Masters.GetMaster(flexiGreen.ID);
                VisioEngine.DocObj.Masters.Add(masterObj2);
            }

            Shape textObj = null;

           
            long ii = VisioEngine.CurrentPageObj.AddShape(1, 5, flexiOrange.Name);
            textObj = VisioEngine.CurrentPageObj.Shapes.GetShape(ii);
            textObj.Text.Value.Add(new Txt("Shelf to Switch"));
            textObj.XForm1D.BeginX.Ufe.F = "120in";
            textObj.XForm1D.BeginY.Ufe.F = "8in";

            textObj.XForm1D.EndX.Ufe.F = "140in";
            textObj.XForm1D.EndY.Ufe.F = "8in";
            // Line Properties
            textObj.XForm1D.BeginX.Value = 0;
            textObj.XForm1D.BeginY.Value = 1;
            textObj.XForm1D.EndX.Value = 2;
            textObj.XForm1D.EndY.Value = 3;

            ii = VisioEngine.CurrentPageObj.AddShape(1, 5, flexiBlue.Name);
            textObj = VisioEngine.CurrentPageObj.Shapes.GetShape(ii);
            textObj.Text.Value.Add(new Txt("Controller to Switch"));
            textObj.XForm1D.BeginX.Ufe.F = "120in";
            textObj.XForm1D.BeginY.Ufe.F = "6in";

            textObj.XForm1D.EndX.Ufe.F = "140in";
            textObj.XForm1D.EndY.Ufe.F = "6in";
            // Line Properties
            textObj.XForm1D.BeginX.Value = 0;
            textObj.XForm1D.BeginY.Value = 1;
            textObj.XForm1D.EndX.Value = 2;
            textObj.XForm1D.EndY.Value = 3;
            
            ii = VisioEngine.CurrentPageObj.AddShape(1, 5, flexiRed.Name);
            textObj = VisioEngine.CurrentPageObj.Shapes.GetShape(ii);
            textObj.Text.Value.Add(new Txt("ISL"));
            textObj.XForm1D.BeginX.Ufe.F = "145in";
            textObj.XForm1D.BeginY.Ufe.F = "8in";

            textObj.XForm1D.EndX.Ufe.F = "165in";
            textObj.XForm1D.EndY.Ufe.F = "8in";
            // Line Properties
            textObj.XForm1D.BeginX.Value = 0;
            textObj.XForm1D.BeginY.Value = 1;
            textObj.XForm1D.EndX.Value = 2;
            textObj.XForm1D.EndY.Value = 3;

            ii = VisioEngine.CurrentPageObj.AddShape(1, 5, flexiGreen.Name);
            textObj = VisioEngine.CurrentPageObj.Shapes.GetShape(ii);
            textObj.Text.Value.Add(new Txt("FCVI"));
            textObj.XForm1D.BeginX.Ufe.F = "145in";
            textObj.XForm1D.BeginY.Ufe.F = "6in";

            textObj.XForm1D.EndX.Ufe.F = "165in";
            textObj.XForm1D.EndY.Ufe.F = "6in";
            // Line Properties
            textObj.XForm1D.BeginX.Value = 0;
            textObj.XForm1D.BeginY.Value = 1;
            textObj.XForm1D.EndX.Value = 2;
            textObj.XForm1D.EndY.Value = 3;
        }

        public void LabelSwitchRear(Shape switchShape, String switchName, Site site)
        {
        }

        /// <summary>
        /// Priority matters here. A switch-to-switch cable is red even if an FC/VI card is
        /// involved, then an FC/VI card on either end makes it green, then any bridge end makes it
        /// purple, and everything else is blue. A controller FC/VI port cabled to a switch is
        /// therefore green, not blue.
        /// </summary>
        private string GetCableColor(Cable cable)
        {
            if ((cable.Head.Controller is Switch) && (cable.Tail.Controller is Switch))
            {
                return "Red";
            }
            else if (IsFCVIPort(cable.Head) || IsFCVIPort(cable.Tail))
            {
                return "Green";
            }
            else if ((cable.Head.Controller is Bridge) || (cable.Tail.Controller is Bridge))
            {
                return "Purple";
            }
            return "Blue";
        }

        /// <summary>
        /// Case-sensitive substring test on the port's card description. A port whose card
        /// description lacks "FC/VI" counts as plain FC.
        /// </summary>
        private Boolean IsFCVIPort(PhysicalPortBase port)
        {
            return port.Card.Description.Contains("FC/VI");
        }

        #endregion
        #endregion
    }
}
