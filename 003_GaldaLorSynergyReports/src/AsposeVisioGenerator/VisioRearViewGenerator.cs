/*
 * Draws a storage system's rear view into a Visio document through Aspose.Diagram. DoRearView
 * resets the shelf-model flags and the chain counter, starts a page, then calls OutputSystemRear
 * and VisioOutputShelvesRear. VisioOutputFilersRear places each controller and merges its card
 * shapes into PCICardShapes. DrawShelf gives each chain a grid cell, keyed in LoopAddress by its
 * A-side connection string, and draws the shelf, its modules, any bridges and its cable lines.
 * Those lines end on shapes looked up in ControllerShapes, PCICardShapes and ATTOBridgeShapes, so
 * a lookup finds a shape only if that shape was stored earlier. The first shelf of each chain also
 * gets a loop box and an info table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Aspose.Diagram;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.AsposeVisioGenerator;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class VisioRearViewGenerator : VisioRearView
    {
        /// <summary>
        /// All state comes from the base class; the constructor only hands the system to it.
        /// </summary>
        public VisioRearViewGenerator(StorageSystem system) : base(system) { }

        // create rearview frame by frame
        public override void DoRearView()
        {
            // if system is not loaded, just return
            if (this.System == null || this.System.Controllers.Count == 0) return;

            // DrawShelf overwrites the four model flags for each shelf, so ShelfY and MakeLoopBox
            // read the flags of the shelf being drawn. Is10Shelves is set only here, once per rear
            // view.
            Is10Shelves = false;
            IsDS4243Shelve = false;
            IsDS2246Shelve = false;
            IsDS4246Shelve = false;
            IsDS4486Shelve = false;
            // LoopCount holds the number of stacks only for the StartNewPage call. Afterwards it
            // is reused as the counter that hands out grid cells to chains.
            LoopCount = this.System.Stacks.Count;

            ClusterName = ExtendsStorageSystem.GetStorageSystemName(this.System);

            // The test is strictly greater than four: five matching shelves in one stack set the
            // flag, four do not. The flag is never cleared inside the loop, so one qualifying
            // stack is enough.
            this.System.Stacks.ToList().ForEach(stack => { if (stack.Shelves.Where(s => s.ShelfModelIfKnown.TotalDriveCount == 24 && s.ShelfModelIfKnown.DrivesPerCarrier == 1).Count() > 4) Is10Shelves = true; });//result will be true if any stack has more than four 24x1 shelves(24 drives, 1 drive per carrier)

            PageCount = 0;
            StartNewPage(ClusterName, Project.Name, LoopCount);
            LoopCount = 0;//initialize LoopCount as 0 so a new chain is laid out starting from a new left-up hand corner

            // The system rear is output before the shelves. DrawShelf's lookups in the shape
            // dictionaries depend on what has already been drawn.
            OutputSystemRear();
            VisioOutputShelvesRear();
        }

        #region Frame Shelf Layout

        /// <summary>
        /// calculate shelves top-left corner x-axis coordinate
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public override double ShelfX(long col)
        {
            double ret;
            // Columns are evenly spaced from StartX. For example, col 0 gives StartX and col 2
            // gives StartX + 2 * ColSpace.
            ret = StartX + col * ColSpace;
            return ret;
        }

        /// <summary>
        /// calculate shelves top-left corner y-axis coordinate
        /// </summary>
        /// <param name="row"></param>
        /// <param name="shelfid"></param>
        /// <returns></returns>
        public override double ShelfY(long row, long shelfid)
        {
            double ret = 0.0;
            // Row 1 shelves stack downward from ShelfRow1Y and row 2 shelves stack upward from
            // ShelfRow2Y. The pitch is 5.25 for the shorter model and 7.0 otherwise. For example,
            // shelfid 3 in row 1 gives ShelfRow1Y - 15.75 for DS2246 and ShelfRow1Y - 21 for
            // DS4246.
            if (row == 1)
            {
                if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve&& !Is10Shelves) //case of DS2246
                {
                    ret = ShelfRow1Y - shelfid * 5.25;

                }
                else
                {
                    ret = ShelfRow1Y - shelfid * 7.0;//case of DS4243 and DS-4246
                }
            }
            else
            {
                // In row 2, only the three model flags choose the pitch; Is10Shelves is not
                // consulted here.
                if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve) // case of DS2246
                    ret = ShelfRow2Y + shelfid * 5.25;
                else
                    ret = ShelfRow2Y + shelfid * 7.0;
            }
            return ret;
        }
        #endregion

        #region Rear View Elements Program Module


        /// <summary>
        /// Generate Filer rear view
        /// </summary>
        /// <param name="controller">controller object</param>
        /// <param name="partner">whether the controller is the partner controller</param>
        public override void VisioOutputFilersRear(Controller controller, bool partner = false)
        {
            // Picks where a controller head is drawn. The partner goes to Head2X and the other
            // head to Head1X.
            double x = 0.0, y = 0.0;
            var singleChassis = VisioUtils.NeedSingleChassis(controller.StorageSystem);
            var hasIOExpansionModule = false;
            // The value is read only after the null check. A null value leaves the flag false.
            if (!Platform.IsHasIOExpansionModuleNull())
            {
                // Only "yes" counts as having an IO expansion module, as in FilerRearViewDrawer.
                hasIOExpansionModule = Platform.HasIOExpansionModule == "yes";
            }

            if (!partner)
                x = Head1X;
            else
                x = Head2X;

            // A single chassis without an IO expansion module, outside a stretch MetroCluster,
            // moves either head to Head1MiddleX, whatever the partner flag says.
            if (singleChassis && !hasIOExpansionModule && !IsStretchMetroCluster)
                x = Head1MiddleX;

            y = HeadY;

            // The drawer draws into ControllerShapes at (x, y) and collects its own card shapes.
            FilerRearViewDrawer drawer = new FilerRearViewDrawer(controller, partner);
            drawer.DrawFilerRearView(ControllerShapes, x, y);//draw Filer rearview

            // Card shapes are merged into the shared dictionary. A key that is already present
            // keeps its first shape. DrawShelf and VisioControllerToBridgeConnection later look
            // cards up with keys built as controller name, colon, slot.
            foreach (KeyValuePair<string, Shape> item in drawer.PCICardShapes)
            {
                if (!PCICardShapes.ContainsKey(item.Key))
                    PCICardShapes.Add(item.Key, item.Value);
            }
        }



       //This function output each shelf
        public override void DrawShelf(Shelf shelf, int shelfSequence)
        {
            #region variables

            // Draws one shelf of a stack at its chain's grid cell. shelfSequence is the shelf's
            // position in the chain: 1 marks the first shelf, which gets bridges, the loop box and
            // the table. It also sets the vertical offset through ShelfY.
            Shape visioshelf = new Shape(); //a shelf visio object
            long cardIndexA = 0, cardIndexB = 0, cardIndexC = 0, cardIndexD = 0; //each shelf card index
            Shape shelfIfmAOjbect = null, ifmBObject = null, bridgeA = null, bridgeB = null; // instances of visio shape
            String fcConnectStringA = string.Empty, fcConnectStringB = string.Empty, fcConnectStringC = string.Empty, fcConnectStringD = string.Empty, fcConnection = string.Empty; //connection string 
            double x = 0.0, y = 0.0; //initialize each shelf coordination 
            ShelfCoordinates shelfAddr = null; //each shelf row, column stage instance
            String controllerName1 = String.Empty, controllerName2 = String.Empty, portName1 = String.Empty, portName2 = String.Empty, portName3 = String.Empty, portName4 = String.Empty, outControllerName1 = String.Empty, outControllerName2 = String.Empty;
            #endregion

            #region get module port and Controller info
            IsSASShelf(shelf);

            // Each lookup is made on the stack. A and B describe the input path and OutA and OutB
            // the output path, each as a controller name, a port name and a card slot. A slot of 0
            // is wired to the controller shape itself; any other slot is wired to the card shape
            // stored for that slot.
            controllerName1 = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "A");
            controllerName2 = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "B");
            portName1 = VisioUtils.GetShelfModulePortName(shelf.Stack, "A");
            portName2 = VisioUtils.GetShelfModulePortName(shelf.Stack, "B");
            portName3 = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutA");
            portName4 = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutB");
            outControllerName1 = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "OutA");
            outControllerName2 = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "OutB");
            cardIndexA = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "A");
            cardIndexB = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "B");
            cardIndexC = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "OutA");
            cardIndexD = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "OutB");

            // For these stacks, the OutB controller name is taken from the controller that owns
            // the OutB port's card. It becomes empty when there is no OutB port.
            if (IsStretchMetroCluster || shelf.Stack.IsStackAttachedToBridge())
            {
                outControllerName2 = !string.IsNullOrEmpty(portName4) ? ((PhysicalPortBase)VisioUtils.GetPort(shelf.Stack, "OutB")).Card.Controller.Name : string.Empty;
            }

            // True only when both input ports are missing. It suppresses bridges and input wires,
            // but output wires are still drawn.
            var noConnection = string.IsNullOrEmpty(portName1) && string.IsNullOrEmpty(portName2);
            
            // Each side becomes "controller:port"; for example, controller n1 and port 0a give
            // "n1:0a". A missing port gives an empty string.
            if (!String.IsNullOrEmpty(portName1))
            {
                fcConnectStringA = string.Format("{0}:{1}", controllerName1, portName1);
            }
            else
            {
                fcConnectStringA = String.Empty;
            }
            if (!String.IsNullOrEmpty(portName2))
            {
                fcConnectStringB = string.Format("{0}:{1}", controllerName2, portName2);
            }
            else
            {
                fcConnectStringB = String.Empty;
            }
            if (!String.IsNullOrEmpty(portName3))
            {
                fcConnectStringC = string.Format("{0}:{1}", outControllerName1, portName3);
            }
            else
            {
                fcConnectStringC = String.Empty;
            }
            if (!String.IsNullOrEmpty(portName4))
            {
                fcConnectStringD = string.Format("{0}:{1}", outControllerName2, portName4);
            }
            else
            {
                fcConnectStringD = String.Empty;
            }

            // String A is the LoopAddress key. A stack with no A port gets a placeholder built
            // from its default name, so such stacks still get separate cells.
            if (String.IsNullOrEmpty(fcConnectStringA))
            {
                fcConnectStringA = string.Format("unmapped stack ({0})", shelf.Stack.DefaultName);
            }

            #endregion
            // The first shelf seen for a key allocates a cell, and later shelves of the same chain
            // reuse it. For example, with MaxColumns 4, LoopCount 0 to 3 gives row 1 with columns
            // 0 to 3, and 4 to 7 gives row 2 with columns 0 to 3. Every value from MaxColumns up
            // is placed in row 2.
            if (!LoopAddress.TryGetValue(fcConnectStringA, out shelfAddr)) //If LoopAddress Dictionary don't contains this connect string
            {
                shelfAddr = new ShelfCoordinates();
                shelfAddr.Column = LoopCount % MaxColumns;

                if (LoopCount >= MaxColumns)
                    shelfAddr.Row = 2;
                else
                    shelfAddr.Row = 1;
                LoopAddress.Add(fcConnectStringA, shelfAddr);
                LoopCount++;
            }

            // A missing name leaves the shape variable null.
            ControllerShapes.TryGetValue(controllerName1, out shelfIfmAOjbect);
            ControllerShapes.TryGetValue(controllerName2, out ifmBObject);

            #region make each shelf rear icon on frame
            // These are exact name matches. A model with any other name clears all four flags.
            // They must be set before ShelfY and MakeLoopBox, which read them.
            IsDS4243Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4243" ? true : false;
            IsDS2246Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS2246" ? true : false;
            IsDS4246Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4246" ? true : false;
            IsDS4486Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4486" ? true : false;

            x = ShelfX(shelfAddr.Column);
            y = ShelfY(shelfAddr.Row, shelfSequence);

            // DS4486 shelves are drawn one unit to the right of the column origin.
            if(IsDS4486Shelve)
            {
               
                visioshelf = MakeShelfRear(shelf, shelf.Number, x + 1, y);
            }
            else
            {
                visioshelf = MakeShelfRear(shelf, shelf.Number, x, y);
            }
         
            
            // Module A is always added. Module B is added only if either B-side controller name is
            // known; otherwise ifmB stays null.
            var ifmA = AddShelfModule(visioshelf, shelf.ShelfModelIfKnown.ShelfName, "A");
            Shape ifmB = null;
            if (!String.IsNullOrEmpty(controllerName2) || !String.IsNullOrEmpty(outControllerName2))
                ifmB = AddShelfModule(visioshelf, shelf.ShelfModelIfKnown.ShelfName, "B");

            LabelShelfRear(visioshelf, shelf); //label shelf 

            // Bridges are created only once per chain, at the first shelf, and are placed above
            // it. They are keyed by controller name, and a bridge already stored under that name
            // is reused rather than drawn again.
            if (shelfSequence == 1 && shelf.Stack.IsStackAttachedToBridge()) //if the shelf is the first shelf and is attached to a bridge, then make all bridge icon
            {
                if (!noConnection)
                {
                    if (!ATTOBridgeShapes.TryGetValue(controllerName1, out bridgeA))
                    {
                        // Both bridges are placed relative to this first shelf: A at (x, y + 15)
                        // and B at (x + 2, y + 10).
                        bridgeA = MakeBridgeRear(x, y + 15);
                        ATTOBridgeShapes.Add(controllerName1, bridgeA);
                        LabelBridgeRear(bridgeA, controllerName1);
                    }
                    // For bridge stacks, outControllerName2 was replaced earlier with the OutB
                    // port's card controller, so bridge B is keyed by that name.
                    if (!ATTOBridgeShapes.TryGetValue(outControllerName2, out bridgeB))
                    {
                        bridgeB = MakeBridgeRear(x + 2, y + 10);
                        ATTOBridgeShapes.Add(outControllerName2, bridgeB);
                        LabelBridgeRear(bridgeB, outControllerName2);
                    }
                }
            }
            #endregion

            #region draw input wire
            var tempConnectString = string.Empty;

            if (!noConnection)
            {
                // Input wires leave from the lowest-numbered shelf of the stack and output wires
                // from the highest. For example, with shelves 3, 4 and 5, shelf 3 gets the input
                // wires and shelf 5 the output wires; a single shelf gets both.
                if (shelf.Stack.Shelves.Select(s => s.Number).Min() == shelf.Number)
                {

                    var shelfPortIndex = string.Empty;
                    tempConnectString = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.InPort);
                    
                    if (!string.IsNullOrEmpty(portName1))
                    {
                        // With slot 0, the whole port name forms the connection point. On the
                        // bridge path, spaces in that name are replaced with underscores.
                        if (cardIndexA == 0)
                        {
                            if (shelf.Stack.IsStackAttachedToBridge())
                            {
                                DrawFCLine(ifmA, tempConnectString, bridgeA,
                                        string.Format("Connections.Port_{0}", portName1.Replace(' ', '_')), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "A");
                            }
                            else
                            {
                                DrawFCLine(ifmA, tempConnectString, shelfIfmAOjbect,
                                        String.Format("Connections.Port_{0}", portName1), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "A");
                            }
                        }
                    else
                        {
                            // With a card slot, only the last character of the port name is used,
                            // on the card's shape. For example, port 3e in slot 3 of n1 uses shape
                            // key "n1:3" and point "Connections.Port_e".
                            shelfPortIndex = portName1.Substring(portName1.Length - 1, 1);
                            // If no card shape is stored, this overwrites the controller shape
                            // found earlier with null.
                            PCICardShapes.TryGetValue(String.Format("{0}:{1}", controllerName1, cardIndexA), out shelfIfmAOjbect);
                            DrawFCLine(ifmA, tempConnectString, shelfIfmAOjbect,
                                        String.Format("Connections.Port_{0}", shelfPortIndex), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "A");
                    }
                    }

                    // Side B needs both a controller shape and a port name. Otherwise no B input
                    // line is drawn.
                    if (ifmBObject != null && !String.IsNullOrEmpty(portName2))
                    {
                        if (cardIndexB == 0)
                        {
                            DrawFCLine(ifmB, tempConnectString, ifmBObject,
                                String.Format("Connections.Port_{0}", portName2), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "B");
                        }
                        else
                        {
                            shelfPortIndex = portName2.Substring(portName2.Length - 1, 1);
                            PCICardShapes.TryGetValue(String.Format("{0}:{1}", controllerName2, cardIndexB), out ifmBObject);
                            DrawFCLine(ifmB, tempConnectString, ifmBObject,
                                String.Format("Connections.Port_{0}", shelfPortIndex), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "B");
                        }
                    }
                }
            }
            #endregion
           
            #region draw output wire
            // Output wires are drawn in RGB(108,108,255), apart from the B line into a bridge,
            // which uses the input colour.
            if (!String.IsNullOrEmpty(portName3) || !String.IsNullOrEmpty(portName4))
            {
                if (shelf.Stack.Shelves.Select(s => s.Number).Max() == shelf.Number)
                {
                    string tempPortName = string.Empty; 
                    // The shapes are re-fetched for the output controllers. When a name is empty,
                    // the variable keeps the shape found for the input side.
                    if (!String.IsNullOrEmpty(outControllerName1))
                        ControllerShapes.TryGetValue(outControllerName1, out shelfIfmAOjbect);
                    if (!String.IsNullOrEmpty(outControllerName2))
                        ControllerShapes.TryGetValue(outControllerName2, out ifmBObject);

                    tempConnectString = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.OutPort);
                
                    if (!String.IsNullOrEmpty(portName3))
                    {
                        // This is the same slot rule as for inputs: a non-zero slot uses the card
                        // shape and the port's last character, and slot 0 uses the full port name.
                        if (cardIndexC > 0)
                        {
                            tempPortName = portName3.Substring(portName3.Length - 1, 1); //get the port name, eg.. 3e, 3f use last letter
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", outControllerName1, cardIndexC), out shelfIfmAOjbect);
                        }
                        else
                            tempPortName = portName3;

                        DrawFCLine(ifmA, tempConnectString, shelfIfmAOjbect,
                                                 String.Format("Connections.Port_{0}", tempPortName), "RGB(108,108,255)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "A");
                    }

                    if (!String.IsNullOrEmpty(portName4))
                    {
                        if (cardIndexD > 0)
                        {
                            tempPortName = portName4.Substring(portName4.Length - 1, 1);
                            PCICardShapes.TryGetValue(String.Format("{0}:{1}", outControllerName2, cardIndexD), out ifmBObject);
                        }
                        else
                            tempPortName = portName4;

                        if (shelf.Stack.IsStackAttachedToBridge())
                        {
                            // The B line ends on the bridge stored under outControllerName2 when
                            // the chain's first shelf was drawn.
                            ATTOBridgeShapes.TryGetValue(outControllerName2, out bridgeB);
                            DrawFCLine(ifmB, tempConnectString, bridgeB,
                                                String.Format("Connections.Port_{0}", portName4.Replace(' ', '_')), "RGB(255,153,0)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "B");
                        }
                        else
                        {
                            DrawFCLine(ifmB, tempConnectString, ifmBObject,
                                String.Format("Connections.Port_{0}", tempPortName), "RGB(108,108,255)", shelfAddr.Row, shelfAddr.Column, shelfSequence, "B");
                        }
                    }


                    if (shelf.Stack.IsStackAttachedToBridge())
                    {
                        // After the shelf's own wires, each bridge used by the stack gets its
                        // lines to the controllers.
                        var bridges = shelf.Stack.FindBridgeUsedByStack().ToList();
                        bridges.ForEach(bridge => { VisioControllerToBridgeConnection(bridge); });
                    }
                }
            }
            #endregion

            // The loop box and the table are drawn once per chain, at the first shelf. The table
            // goes 9 units left of the shelf, at a height from LoopTableY.
            if (shelfSequence == 1)
            {
                MakeLoopBox(x, y, shelfAddr.Row);//for each chain, the loop box covers the first shelf
                MakeLoopInfoTable(shelf.Stack.Name, fcConnectStringA, fcConnectStringB, x - 9, LoopTableY(shelfAddr.Row, shelfAddr.Column), fcConnectStringC, fcConnectStringD); //draw loop table
            }
        }

        /// <summary>
        /// Connect controller to bridge in Bridgerear view
        /// </summary>
        /// <param name="bridge">Bridge object</param>
        private void VisioControllerToBridgeConnection(Bridge bridge)
        {
            #region variable
            Shape controllerShape = null, bridgeShape = null;
            IPort controllerPort = null, otherPort = null;
            Cable cable = null;
            #endregion

            #region make the connection
            // For each physical port on the bridge's cards, every cable in the model is scanned
            // for a controller-to-bridge link ending at that port. Only the first such cable is
            // drawn.
            foreach (var port in bridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalPortBase>())
            {
                var cables = System.Model.OfType<Cable>().Where(c => IsValidControllerToBridgeCable(c, port));

                if (cables.Count() > 0)
                {
                    cable = cables.FirstOrDefault();
                    // The bridge shape is looked up by the bridge's own name. It is found only if
                    // a bridge shape was stored under that same name.
                    ATTOBridgeShapes.TryGetValue(bridge.Name, out bridgeShape);
                    // Whichever cable end belongs to the bridge's cards is the bridge port; the
                    // other end belongs to the controller.
                    otherPort = bridge.Cards.SelectMany(c => c.Ports).Contains(cable.Head) ? cable.Head : cable.Tail; //get bridge port
                    Controller controller = (cable.Head.Controller is Controller) ? (Controller)cable.Head.Controller : (Controller)cable.Tail.Controller;
                    ControllerShapes.TryGetValue(controller.Name, out controllerShape);
                    controllerPort = controller.Ports.Contains(cable.Head) ? cable.Head : cable.Tail; //get the controller Port 
                    Int32 cindex = ((PhysicalPortBase)controllerPort).Card.Slot;
                    // On a card port, only this last character names the connection point, as in
                    // DrawShelf.
                    String controllerPortString = controllerPort.Name.Substring(controllerPort.Name.Length - 1, 1);

                    // A line is drawn only when both shapes are found. A missing card shape at a
                    // non-zero slot still passes this check, because the lookup happens
                    // afterwards.
                    if (controllerShape != null && bridgeShape != null)
                    {
                        if (cindex == 0)
                        {
                            // The bridge point is "FC0" plus the port identifier; for example,
                            // identifier 1 gives "Connections.Port_FC01".
                            DrawFCLine(bridgeShape, String.Format("Connections.Port_{0}", string.Format("FC0{0}", (otherPort as PhysicalPortBase).PortIdentifier)), controllerShape, String.Format("Connections.Port_{0}", controllerPort.Name), "Blue");
                        }
                        else
                        {
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", controller.Name, cindex), out controllerShape);
                            DrawFCLine(bridgeShape, String.Format("Connections.Port_{0}", string.Format("FC0{0}", (otherPort as PhysicalPortBase).PortIdentifier)), controllerShape, String.Format("Connections.Port_{0}", controllerPortString), "Blue");
                        }
                    }
                }
            }

            #endregion 
        }

        /// <summary>
        /// Returns true only when one cable end is on a Controller, the other is on a Bridge, and
        /// the non-controller end is the given port. Because &amp;&amp; binds tighter than ||, the
        /// test reads as (controller owns Head and Tail is port) or (Head is port and controller
        /// owns Tail). A cable with a null end returns false.
        /// </summary>
        private Boolean IsValidControllerToBridgeCable(Cable cable, IPort port)
        {
            bool cableIsTobridge = false;
            if (cable.Head == null || cable.Tail == null) return cableIsTobridge;

            if ((((cable.Head.Controller is Controller && cable.Tail.Controller is Bridge) || (cable.Head.Controller is Bridge && cable.Tail.Controller is Controller))))
            {
                Controller tempController = cable.Head.Controller is Controller ? (Controller)cable.Head.Controller : (Controller)cable.Tail.Controller;
                if (tempController.Ports.Contains(cable.Head) && cable.Tail == port || cable.Head == port && tempController.Ports.Contains(cable.Tail))
                {
                    cableIsTobridge = true;
                }
            }
            return cableIsTobridge;
        }
        //Determining a shelf is SAS shelve
        private bool IsSASShelf(Shelf shelf)
        {
            // The result depends only on the stack's connection type, not on the shelf model.
            return shelf.Stack.Type == ShelfConnectionType.SAS;
        }

        #endregion

        #region Making Loop Box

        /// <summary>
        /// Draws a rounded rectangle around a chain's cell, at the first shelf's coordinates. It
        /// takes the "Rectangle" master from the basic stencil and adds it to the document's
        /// masters only when the document does not already have one with that name.
        /// </summary>
        public void MakeLoopBox(double x, double y, long row)
        {
            Master vboxMaster = new Master();

            foreach (Master master in VisioEngine.BasicStencil.Masters)
            {
                if (master.Name == "Rectangle")
                {
                    vboxMaster = master;
                    break;
                }
            }

            Boolean masterExists = false;
            foreach (Master master in VisioEngine.DocObj.Masters)
            {
                if (master.Name == "Rectangle")
                {
                    masterExists = true;
                    break;
                }
            }

            Master dstMaster = new Master();
            if (!masterExists)
            {
                dstMaster = VisioEngine.BasicStencil.Masters.GetMaster(vboxMaster.ID);
                VisioEngine.DocObj.Masters.Add(dstMaster);
            }

            Shape shape = null;
            long id = 0;
            // A row 1 box starts just above the first shelf and reaches down; a row 2 box starts
            // 0.5 below it and reaches up. Every box spans from x - 9.5 to x + 16.3. For example,
            // a row 1 DS2246 chain spans y + 5.75 down to y - 35.5.
            if (row == 1)
            {
                // This uses the tallest box. It is chosen when Is10Shelves is set or when any
                // stack in the system, not only this chain, is attached to a bridge.
                if (Is10Shelves || this.System.Stacks.Any(stack => stack.IsStackAttachedToBridge()))
                {                   
                    id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y + 7 + 0.5, x + 16.3, y - 72.25, vboxMaster.Name);                       
                }
                else
                {
                    // The model flags here are those of the first shelf, set by DrawShelf just
                    // before the call. DS4486 reaches 5 units lower than DS4243 or DS4246.
                    if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve)
                        id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y + 5.25 + 0.5, x + 16.3, y - 35.5, vboxMaster.Name);
                    else
                    {              
                        if (IsDS4486Shelve)
                        {
                            id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y + 7 + 0.5, x + 16.3, y - 38.75, vboxMaster.Name);
                        }
                        else
                        {
                            id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y + 7 + 0.5, x + 16.3, y - 33.75, vboxMaster.Name);
                        }
                    }
                }
            }
            else
            {
                if (IsDS4486Shelve)
                {
                    id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y - 0.5, x + 16.3, y + 45.5, vboxMaster.Name);
                }
                else
                {
                    id = VisioEngine.CurrentPageObj.AddShape(x - 9.5, y - 0.5, x + 16.3, y + 40.5, vboxMaster.Name);
                }
            }
            // The line colour and the corner rounding are set as formula strings on the new shape.
            shape = VisioEngine.CurrentPageObj.Shapes.GetShape(id);
            shape.Line.LineColor.Ufe.F = "19";
            shape.Line.Rounding.Ufe.F = "0.0625ft";
        }
        #endregion
    }

}
