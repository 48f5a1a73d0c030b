/*
 * Draws the rear view of a storage system onto Visio pages: the controllers, the disk shelves
 * grouped by stack, the cables between them, and a cabling table. DoRearView resets the per-run
 * flags, opens the first page, then runs the system, shelf and cabling-table output steps in that
 * order. DrawShelf places each stack (a "loop") in a grid cell kept in LoopAddress, then draws the
 * shelf, its IO modules, optional bridges and colored connector lines. Those lines end on shapes
 * looked up in ControllerShapes and PCICardShapes, which VisioOutputFilersRear fills. The
 * shelf-model flags are set per shelf by DrawShelf and read by ShelfY and MakeLoopBox, so geometry
 * follows the most recently drawn shelf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using Microsoft.Office.Interop.Visio;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    /// <summary>
    /// Fills in the VisioRearView hooks for page setup, shelf placement, filer drawing and
    /// per-shelf drawing. Layout constants such as StartX, ColSpace, ShelfRow1Y, ShelfRow2Y and
    /// MaxColumns come from the base class.
    /// </summary>
    public class VisioRearViewGenerator : VisioRearView
    {
        #region Constructor

        public VisioRearViewGenerator(StorageSystem system)
            : base(system)
		{
        }

		#endregion

		#region Overrides

        public override void DoRearView()
        {
            // With no system or no controllers, nothing is drawn and no page is created.
            if (System == null || System.Controllers.Count == 0)
            {
                return;
            }

            // Resets the flags so the previous run's last shelf model does not shape this run's
            // geometry. DrawShelf sets the four model flags again for each shelf.
            Is10Shelves = false;
            IsDS4243Shelve = false;
            IsDS2246Shelve = false;
            IsDS4246Shelve = false;
            IsDS4486Shelve = false;

            // LoopCount first holds the stack count for StartNewPage. It is then reset to 0 and
            // reused by DrawShelf as the count of loops already given a grid cell.
            LoopCount = System.Stacks.Count;

            ClusterName = System.GetStorageSystemName();
            System.Stacks.ToList().ForEach(stack =>
            {
                // A stack with more than four shelves of a 24-drive, one-drive-per-carrier model
                // sets Is10Shelves. For example, five such shelves set it and four do not. The
                // flag widens row-1 shelf spacing and makes the loop box taller.
                if (stack.Shelves.Where(s => s.ShelfModelIfKnown.TotalDriveCount == 24 && s.ShelfModelIfKnown.DrivesPerCarrier == 1).Count() > 4)
                {
                    Is10Shelves = true;
                }
            });

            PageCount = 0;
            StartNewPage(ClusterName, Project.Name, LoopCount);
            LoopCount = 0;

            // The cabling table is made last, after shelf drawing has recorded its CablingInfoMap
            // entries.
            OutputSystemRear();
            VisioOutputShelvesRear();
            MakeCablingInfoTable();
        }

        /// <summary>Returns X-Position of Shelf</summary>
        public override double ShelfX(long col)
        {
            // Each column is ColSpace wide. Column 2 gives StartX + 2 * ColSpace.
            double result = StartX + (col * ColSpace);
            return result;
        }
        /// <summary>Returns Y-Position of Shelf</summary>
        public override double ShelfY(long row, long shelfid)
        {
            double result = 0;
            // Row 1 stacks shelves downward from ShelfRow1Y and any other row value stacks them
            // upward from ShelfRow2Y. The pitch is 5.25 by default and 7.0 for the three flagged
            // models; row 1 also uses 7.0 when Is10Shelves is set. Example: row 1, shelfid 3,
            // default model gives ShelfRow1Y - 15.75.
            if (row == 1)
            {
                if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve && !Is10Shelves)
                {
                    result = ShelfRow1Y - (shelfid * 5.25);
                }
                else
                {
                    result = ShelfRow1Y - (shelfid * 7.0);
                }
            }
            else
            {
                if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve)
                {
                    result = ShelfRow2Y + (shelfid * 5.25);
                }
                else
                {
                    result = ShelfRow2Y + (shelfid * 7.0);
                }
            }
            return result;
        }

        #endregion

        #region Filer Drawing

        public override void VisioOutputFilersRear(Controller controller, bool partner = false)
        {
            double X = 0, Y = 0;
            // The head is moved to Head1MiddleX only when NeedSingleChassis is true, the platform
            // has no IO expansion module, and IsStretchMetroCluster is false. This overrides the
            // Head1X or Head2X choice made below.
            bool discardsAreSplit = VisioUtils.NeedSingleChassis(controller.StorageSystem);
            bool isPlatformUsedIoExpClass = false;
            // The platform field is read only when it is not null. Only the exact string "yes"
            // counts; any other value leaves the flag false.
            if (!Platform.IsHasIOExpansionModuleNull())
            {
                isPlatformUsedIoExpClass = Platform.HasIOExpansionModule == "yes";
            }

            if (!partner)
                X = Head1X;
            else
                X = Head2X;

            if (discardsAreSplit && !isPlatformUsedIoExpClass && !IsStretchMetroCluster)
            {
                X = Head1MiddleX;
            }

            Y = HeadY;

            // The drawer adds its shapes to ControllerShapes at X, Y. It keeps its own PCI card
            // shapes, which are merged into this class's map next.
            FilerRearViewDrawer drawer = new FilerRearViewDrawer(controller, partner);
            drawer.DrawFilerRearView(ControllerShapes, X, Y);

            foreach (KeyValuePair<string, Microsoft.Office.Interop.Visio.Shape> pair in drawer.PCICardShapes)
            {
                // On a duplicate key the first shape stays. DrawShelf and
                // VisioControllerToBridgeConnection look card shapes up by "controllerName:slot"
                // keys.
                if (!PCICardShapes.ContainsKey(pair.Key))
                {
                    PCICardShapes.Add(pair.Key, pair.Value);
                }
            }
        }

        #endregion

        #region Shelf Drawing

        /// <summary>
        /// Draws one shelf at 1-based position shelfSequence within its stack. In-port lines are
        /// drawn only at the stack's lowest shelf number and out-port lines only at its highest.
        /// The loop box and info table are drawn only at shelfSequence 1.
        /// </summary>
        public override void DrawShelf(Shelf shelf, int shelfSequence)
        {
            Microsoft.Office.Interop.Visio.Shape shelfShape = null, shelfIoModuleAShape = null, shelfIoModuleBShape = null;
            long IoA, IoB, outAiocardIdx, outBiocardIdx;
            Microsoft.Office.Interop.Visio.Shape PortA = null, PortB = null, shelfIOBridgeAShape = null, shelfIOBridgeBShape = null;

            string shelfIOA = string.Empty, shelfIOB = string.Empty;
            string shelfIOAName = string.Empty, shelfIOBName = string.Empty;
            string shelfIOOutA = string.Empty, shelfIOOutB = string.Empty;
            double ShelfX_Pos = 0, ShelfY_Pos = 0;
            ShelfCoordinates shelfCor;
            string shelfIOAControllerName = string.Empty, shelfIOBControllerName = string.Empty, shelfIOOutAControllerName = string.Empty, shelfIOOutBControllerName = string.Empty;
            string ioAPortName = string.Empty, ioBPortName = string.Empty, ioOutAPortName = string.Empty, ioOutBPortName = string.Empty;
            bool isInPortsUsed = false;
            string from = string.Empty, portName = string.Empty;

            bool isSASShelf = IsSASShelf(shelf);
            // Resolves the controller name, port name and card slot for the stack's A, B, OutA and
            // OutB connections. Later branches treat slot 0 as a port on the controller shape. Any
            // other slot is treated as a port on the PCI card shape keyed "controller:slot".
            shelfIOAControllerName = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "A");
            shelfIOBControllerName = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "B");
            ioAPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "A");
            ioBPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "B");

            ioOutAPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutA");
            ioOutBPortName = VisioUtils.GetShelfModulePortName(shelf.Stack, "OutB");
            shelfIOOutAControllerName = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "OutA");
            shelfIOOutBControllerName = VisioUtils.GetShelfModuleControllerName(shelf.Stack, "OutB");
            IoA = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "A");
            IoB = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "B");
            outAiocardIdx = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "OutA");
            outBiocardIdx = VisioUtils.GetShelfModuleControllerSlot(shelf.Stack, "OutB");
            // For stretch or bridged stacks, the OutB controller name is taken from the controller
            // that owns the OutB port's card. It is set to empty when there is no OutB port name.
            if (IsStretchMetroCluster || ExtendsStack.IsStackAttachedToBridge(shelf.Stack))
            {
                shelfIOOutBControllerName = (!string.IsNullOrEmpty(ioOutBPortName) ? ((PhysicalPortBase)VisioUtils.GetPort(shelf.Stack, "OutB")).Card.Controller.Name : string.Empty);
            }

            isInPortsUsed = !string.IsNullOrEmpty(ioAPortName) || !string.IsNullOrEmpty(ioBPortName);
            if (!string.IsNullOrEmpty(ioAPortName))
            {
                // Labels take the form "controller:port", for example "node1:0a". They serve both
                // as the info-table text and, for side A, as the loop key.
                shelfIOA = string.Format("{0}:{1}", shelfIOAControllerName, ioAPortName);
            }
            else
            {
                shelfIOA = string.Empty;
            }

            if (!string.IsNullOrEmpty(ioBPortName))
            {
                shelfIOB = string.Format("{0}:{1}", shelfIOBControllerName, ioBPortName);
            }
            else
            {
                shelfIOB = string.Empty;
            }
            if (!string.IsNullOrEmpty(ioOutAPortName))
            {
                shelfIOOutA = string.Format("{0}:{1}", shelfIOOutAControllerName, ioOutAPortName);
            }
            else
            {
                shelfIOOutA = string.Empty;
            }
            if (!string.IsNullOrEmpty(ioOutBPortName))
            {
                shelfIOOutB = string.Format("{0}:{1}", shelfIOOutBControllerName, ioOutBPortName);
            }
            else
            {
                shelfIOOutB = string.Empty;
            }

            // A stack with no A-side connection gets a key from its default name, so it still gets
            // a grid cell of its own.
            if (string.IsNullOrEmpty(shelfIOA))
            {
                shelfIOA = string.Format("unmapped stack ({0})", shelf.Stack.DefaultName);
            }

            // The first shelf seen for a loop key allocates the next grid cell; later shelves with
            // the same key reuse it. With MaxColumns 4, loops 0 to 3 fill row 1, columns 0 to 3,
            // and loop 4 goes to row 2, column 0.
            if (!LoopAddress.TryGetValue(shelfIOA, out shelfCor))
            {
                shelfCor = new ShelfCoordinates();
                shelfCor.Column = LoopCount % MaxColumns;
                if (LoopCount >= MaxColumns)
                {
                    shelfCor.Row = 2;
                }
                else
                {
                    shelfCor.Row = 1;
                }
                LoopAddress.Add(shelfIOA, shelfCor);
                LoopCount++;
            }

            PortA = null; PortB = null;
            // These are the default line endpoints and stay null when no controller shape exists.
            // The card branches below may replace them with PCI card shapes.
            ControllerShapes.TryGetValue(shelfIOAControllerName, out PortA);
            ControllerShapes.TryGetValue(shelfIOBControllerName, out PortB);

            // These flags must be set before ShelfY and MakeLoopBox run below, because both read
            // them.
            IsDS4243Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4243";
            IsDS2246Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS2246";
            IsDS4246Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4246";
            IsDS4486Shelve = shelf.ShelfModelIfKnown.ShelfName == "DS4486";

            ShelfX_Pos = ShelfX(shelfCor.Column);
            ShelfY_Pos = ShelfY(shelfCor.Row, shelfSequence);

            // Make shelves
            if (IsDS4486Shelve)
            {
                // Shelves of this one model are drawn one unit further right.
                shelfShape = MakeShelfRear(shelf, shelf.Number, ShelfX_Pos + 1, ShelfY_Pos);
            }
            else
            {
                shelfShape = MakeShelfRear(shelf, shelf.Number, ShelfX_Pos, ShelfY_Pos);
            }

            // Add IO Module side A
            shelfIoModuleAShape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "A");

            // Add IO Module side B
            if (!string.IsNullOrEmpty(shelfIOBControllerName) || !string.IsNullOrEmpty(shelfIOOutBControllerName))
            {
                // The B module is drawn only when the B in-side or out-side has a controller name.
                // Otherwise shelfIoModuleBShape stays null.
                shelfIoModuleBShape = AddShelfModule(shelfShape, shelf.ShelfModelIfKnown.ShelfName, "B");
            }

            // Add Shelf number text
            LabelShelfRear(shelfShape, shelf);

            // only need to make one Metaocunt connector and jumper cables before first shelf on the stack 
            if (ExtendsStack.IsStackAttachedToBridge(shelf.Stack) && shelfSequence == 1)
            {
                // Make bridge shapes
                if (isInPortsUsed)
                {
                    // For a bridged stack, the two bridge shapes are made once, at its first
                    // shelf, 15 and 10 units above it. They are stored under the A-side and OutB
                    // controller names so the out-port step at the last shelf can find the B
                    // bridge.
                    shelfIOBridgeAShape = MakeBridgeRear(ShelfX_Pos, ShelfY_Pos + 15);
                    shelfIOBridgeBShape = MakeBridgeRear(ShelfX_Pos + 2, ShelfY_Pos + 10);
                    ATTOBridgeShapes[shelfIOAControllerName] = shelfIOBridgeAShape;
                    ATTOBridgeShapes[shelfIOOutBControllerName] = shelfIOBridgeBShape;
                    //Add Bridge Text
                    LabelBridgeRear(shelfIOBridgeAShape, shelfIOAControllerName);
                    LabelBridgeRear(shelfIOBridgeBShape, shelfIOOutBControllerName);
                }
            }

            portName = string.Empty;

            ////////////////////////////////////// Connection of IN PORTS in Rear of the Shelf ////////////////////////////////////
            if (isInPortsUsed)
            {
                // Only the lowest-numbered shelf gets the in-port lines. For shelves 10, 11 and
                // 12, only shelf 10 does.
                if (shelf.Stack.Shelves.Select(s => s.Number).Min() == shelf.Number)
                {
                    portName = string.Empty;
                    // from names the in-port connection cell on the shelf module for this shelf
                    // model.
                    from = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.InPort);
                    if (!string.IsNullOrEmpty(ioAPortName))
                    {
                        // For an onboard port on a bridged stack, the line goes to bridge A.
                        // Spaces in the port name become underscores to match the bridge's
                        // connection cell names.
                        if (IoA == 0)
                        {
                            if (ExtendsStack.IsStackAttachedToBridge(shelf.Stack))
                            {
                                DrawFCLine(
                                    shelfIoModuleAShape,
                                    from,
                                    shelfIOBridgeAShape,
                                    string.Format("Connections.Port_{0}", ioAPortName.Replace(' ', '_')),
                                    "RGB(255,153,0)",
                                    shelfCor.Row, shelfCor.Column, shelfSequence, "A");
                            }
                            else
                            {
                                DrawFCLine(
                                    shelfIoModuleAShape,
                                    from,
                                    PortA,
                                    string.Format("Connections.Port_{0}", ioAPortName),
                                    "RGB(255,153,0)",
                                    shelfCor.Row, shelfCor.Column, shelfSequence, "A");
                            }
                        }
                        else
                        {
                            // For a card port, only the last character of the port name is used as
                            // the cell suffix, so "3a" gives "Connections.Port_a". The endpoint
                            // becomes the card shape for "controller:slot".
                            portName = ioAPortName.Substring(ioAPortName.Length - 1, 1);
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", shelfIOAControllerName, IoA), out PortA);
                            DrawFCLine(
                                shelfIoModuleAShape,
                                from,
                                PortA,
                                string.Format("Connections.Port_{0}", portName),
                                "RGB(255,153,0)",
                                shelfCor.Row, shelfCor.Column, shelfSequence, "A");
                        }
                    }
                    // The B line also needs a controller shape for the B controller. If none was
                    // found, no B in-line is drawn.
                    if (PortB != null && !string.IsNullOrEmpty(ioBPortName))
                    {
                        if (IoB == 0)
                        {
                            DrawFCLine(
                                shelfIoModuleBShape,
                                from,
                                PortB,
                                string.Format("Connections.Port_{0}", ioBPortName),
                                "RGB(255,153,0)",
                                shelfCor.Row, shelfCor.Column, shelfSequence, "B");
                        }
                        else
                        {
                            portName = ioBPortName.Substring(ioBPortName.Length - 1, 1);
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", shelfIOBControllerName, IoB), out PortB);
                            DrawFCLine(
                                shelfIoModuleBShape,
                                from,
                                PortB,
                                string.Format("Connections.Port_{0}", portName),
                                "RGB(255,153,0)",
                                shelfCor.Row, shelfCor.Column, shelfSequence, "B");
                        }
                    }
                }
            }
            ////////////////////////////////////// Connection of OUT PORTS in Rear of the Shelf ////////////////////////////////////
            if (!string.IsNullOrEmpty(ioOutAPortName) || !string.IsNullOrEmpty(ioOutBPortName))
            {
                // Only the highest-numbered shelf gets the out-port lines. These use a blue color,
                // except the bridged OutB line, which uses the in-port orange.
                if (shelf.Stack.Shelves.Select(s => s.Number).Max() == shelf.Number)
                {
                    portName = string.Empty;
                    // The endpoints are looked up again for the out controllers. When a name is
                    // empty, the shape from the in-port step is kept.
                    if (!string.IsNullOrEmpty(shelfIOOutAControllerName))
                    {
                        ControllerShapes.TryGetValue(shelfIOOutAControllerName, out PortA);
                    }
                    if (!string.IsNullOrEmpty(shelfIOOutBControllerName))
                    {
                        ControllerShapes.TryGetValue(shelfIOOutBControllerName, out PortB);
                    }
                    from = VisioUtils.GetShelfModuleConnectionPointStr(shelf.ShelfModelIfKnown.ShelfName, ShelfModuleConnectionPoint.OutPort);
                    if (!string.IsNullOrEmpty(ioOutAPortName))
                    {
                        // The slot rule matches the in-port step. Onboard ports use the full port
                        // name as the cell suffix, and card ports use the last character plus the
                        // card shape.
                        if (outAiocardIdx > 0)
                        {
                            portName = ioOutAPortName.Substring(ioOutAPortName.Length - 1, 1);
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", shelfIOOutAControllerName, outAiocardIdx), out PortA);
                        }
                        else
                        {
                            portName = ioOutAPortName;
                        }

                        DrawFCLine(
                            shelfIoModuleAShape,
                            from,
                            PortA,
                            string.Format("Connections.Port_{0}", portName),
                            "RGB(108,108,255)",
                            shelfCor.Row, shelfCor.Column, shelfSequence, "A");
                    }
                    if (!string.IsNullOrEmpty(ioOutBPortName))
                    {
                        if (outBiocardIdx > 0)
                        {
                            portName = ioOutBPortName.Substring(ioOutBPortName.Length - 1, 1);
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", shelfIOOutBControllerName, outBiocardIdx), out PortB);
                        }
                        else
                        {
                            portName = ioOutBPortName;
                        }
                        if (ExtendsStack.IsStackAttachedToBridge(shelf.Stack))
                        {
                            // The B bridge shape is found under the OutB controller name, where
                            // the first shelf stored it. On a one-shelf stack, that shelf both
                            // stores and reads it.
                            ATTOBridgeShapes.TryGetValue(shelfIOOutBControllerName, out shelfIOBridgeBShape);
                            DrawFCLine(
                            shelfIoModuleBShape,
                            from,
                            shelfIOBridgeBShape,
                            string.Format("Connections.Port_{0}", ioOutBPortName.Replace(' ', '_')),
                            "RGB(255,153,0)",
                            shelfCor.Row, shelfCor.Column, shelfSequence, "B");
                        }
                        else
                        {
                            DrawFCLine(
                            shelfIoModuleBShape,
                            from,
                            PortB,
                            string.Format("Connections.Port_{0}", portName),
                            "RGB(108,108,255)",
                            shelfCor.Row, shelfCor.Column, shelfSequence, "B");
                        }
                    }
                    // Once a bridged stack's last shelf is drawn, the controller-to-bridge cables
                    // are drawn for every bridge the stack uses.
                    if (ExtendsStack.IsStackAttachedToBridge(shelf.Stack))
                    {
                        List<Bridge> bridges = shelf.Stack.FindBridgeUsedByStack().ToList();
                        bridges.ForEach(bridge => { VisioControllerToBridgeConnection(bridge); });
                    }
                }
            }

            // The loop box and info table are tied to the first shelf's position. The table sits 9
            // units to its left.
            if (shelfSequence == 1)
            {
                MakeLoopBox(ShelfX_Pos, ShelfY_Pos, shelfCor.Row);
                MakeLoopInfoTable(shelf.Stack.Name, shelfIOA, shelfIOB,
                    ShelfX_Pos - 9.0, LoopTableY(shelfCor.Row, shelfCor.Column), shelfIOOutA, shelfIOOutB);
            }
        }

        #endregion

        #region Metroocunt A and B Ports to Coccesponding Controller Fabric (SAN) Port
        /// <summary>
        /// Connection of Metroocunt Controller and FC Controller
        /// </summary>
        /// <param name="bridge">bridge the shelf is stacked</param>
        private void VisioControllerToBridgeConnection(Bridge bridge)
        {
            Microsoft.Office.Interop.Visio.Shape controllerPort = null, shelfBPort = null;
            IPort port;
            IPort destPort = null;
            Cable cable = null;
            // For each physical port on the bridge's cards, finds model cables that join a
            // controller to a bridge and end at that port. Only the first matching cable is drawn.
            foreach (PhysicalPortBase port_ in bridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalPortBase>())
            {
                IEnumerable<Cable> cables = this.System.Model.OfType<Cable>().Where(c =>
                    IsValidControllerToBridgeCable(c, port_));
                if (cables.Count() > 0)
                {
                    cable = cables.FirstOrDefault();
                    // The bridge shape is looked up by bridge name. If it is absent, the check
                    // below skips drawing and no table entry is recorded.
                    ATTOBridgeShapes.TryGetValue(bridge.Name, out shelfBPort);
                    // destPort is the cable end on the bridge. The controller is whichever end
                    // belongs to a Controller, and port is that controller's end.
                    destPort = bridge.Cards.SelectMany(c => c.Ports).Contains(cable.Head) ? cable.Head : cable.Tail;
                    Controller controller = (cable.Head.Controller) is Controller ? (Controller)cable.Head.Controller : (Controller)cable.Tail.Controller;
                    ControllerShapes.TryGetValue(controller.Name, out controllerPort);
                    port = controller.Ports.Contains(cable.Head) ? cable.Head : cable.Tail;
                    int PciCardIdx = ((PhysicalPortBase)port).Card.Slot;
                    // The card-port cell suffix is the last character of the port name, matching
                    // DrawShelf.
                    string portName = port.Name.Substring(port.Name.Length - 1, 1);
                    if (controllerPort != null && shelfBPort != null)
                    {
                        if (PciCardIdx == 0)
                        {
                            // The bridge cell is "FC0" plus the port identifier; identifier 1
                            // gives "Connections.Port_FC01". Zero row, column, sequence and a null
                            // side mark a line that is not part of a shelf loop.
                            DrawFCLine(
                                shelfBPort,
                                string.Format("Connections.Port_{0}", String.Format("FC0{0}", (destPort as PhysicalPortBase).PortIdentifier)),
                                controllerPort,
                                string.Format("Connections.Port_{0}", port.Name),
                                "Blue", 0, 0, 0, null);
                        }
                        else
                        {
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", controller.Name, PciCardIdx), out controllerPort);
                            DrawFCLine(
                                shelfBPort,
                                string.Format("Connections.Port_{0}", String.Format("FC0{0}", (destPort as PhysicalPortBase).PortIdentifier)),
                                controllerPort,
                                string.Format("Connections.Port_{0}", portName),
                                "Blue", 0, 0, 0, null);
                        }
                        // The same controller port is cabled again when the same bridge is drawn
                        // for two stacks, so its entry is set rather than added.
                        CablingInfoMap[string.Format("{0}:{1}", controller.Name, port.Name)] = string.Format("{0}:{1}", bridge.Name, destPort.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Defined for Cable from controller to Bridge
        /// </summary>
        /// <param name="cable">the cable connects the controller and metaocunt</param>
        /// <param name="port">Contains head or tail controller port</param>
        private bool IsValidControllerToBridgeCable(Cable cable, IPort port)
        {
            // Returns true only when both ends exist, one end belongs to a Controller and the
            // other to a Bridge, and port is the end opposite the controller's own port.
            bool IsValid = false;
            if (cable.Head == null || cable.Tail == null)
            {
                return IsValid;
            }
            // && binds tighter than ||, so this reads as controller-to-bridge or
            // bridge-to-controller.
            if ((cable.Head.Controller) is Controller && (cable.Tail.Controller) is Bridge || (cable.Head.Controller) is Bridge && (cable.Tail.Controller) is Controller)
            {
                Controller controller = (cable.Head.Controller) is Controller ? (Controller)cable.Head.Controller : (Controller)cable.Tail.Controller;
                if ((controller.Ports.Contains(cable.Head)) && (cable.Tail == port) || (cable.Head == port) && (controller.Ports.Contains(cable.Tail)))
                {
                    IsValid = true;
                }
            }
            return IsValid;
        }

        #endregion

        #region Shelf Type

        private bool IsSASShelf(Shelf shelf)
        {
            // A shelf counts as SAS by its stack's connection type, not by its own model.
            return shelf.Stack.Type == ShelfConnectionType.SAS;
        }

        #endregion

        #region Box around the loop on Info Table

        public void MakeLoopBox(double x, double y, long row)
        {
            Microsoft.Office.Interop.Visio.Shape loopBox = null;
            // The box is tallest when Is10Shelves is set or any stack in the system is bridged.
            // Otherwise its height follows the last drawn shelf's model. Example with the default
            // model and y = 100: the top is 105.75 and the bottom 64.5. The width is always 25.8,
            // from x - 9.5 to x + 16.3.
            if (Is10Shelves || this.System.Stacks.Any(stack => stack.IsStackAttachedToBridge()))
            {
                loopBox = VisioEngine.CurrentPageObj.DrawRectangle(x - 9.5, y + 7.0 + 0.5, x + 16.3, y - 72.25);
            }
            else if (!IsDS4243Shelve && !IsDS4246Shelve && !IsDS4486Shelve)
            {
                loopBox = VisioEngine.CurrentPageObj.DrawRectangle(x - 9.5, y + 5.25 + 0.5, x + 16.3, y - 35.5);
            }
            else if (IsDS4486Shelve)
            {
                loopBox = VisioEngine.CurrentPageObj.DrawRectangle(x - 9.5, y + 7.0 + 0.5, x + 16.3, y - 38.75);
            }
            else
            {
                loopBox = VisioEngine.CurrentPageObj.DrawRectangle(x - 9.5, y + 7.0 + 0.5, x + 16.3, y - 33.75);
            }
            loopBox.FillStyle = "None";
            loopBox.LineStyle = "Normal";
            loopBox.get_CellsSRC(1, 2, 1).FormulaU = "19";
            loopBox.get_CellsSRC(1, 2, 3).FormulaU = "0.0625ft";
        }
        #endregion
    }
}
