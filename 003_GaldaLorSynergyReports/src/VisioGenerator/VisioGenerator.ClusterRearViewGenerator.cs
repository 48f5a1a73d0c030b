/*
 * Builds a cluster cabling diagram on Visio pages in one pass started by DoRearView. Each page
 * begins by clearing the shape lookups and the port map, setting the page scale and dropping up to
 * four supported cluster switches, with links drawn between paired switches. Controllers are then
 * placed in two rows of six. Each controller is cabled to the switch shapes on its page and its
 * port pairs are recorded, and a thirteenth position starts a new page. Finally a table of the
 * recorded controller and switch ports is drawn on the current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class ClusterRearViewGenerator
    {
        private Cluster Cluster { get; set; }

        private string ClusterName { get; set; }
        /// <summary>
        /// Layout values in page drawing units, set by SetScale on every new page: Head1X is the
        /// left x of the first node and of the table, HeadY is the lower row's y and YUpper is the
        /// upper row's y.
        /// </summary>
        private double StartX { get; set; }
        private double YUpper { get; set; }
        private long HeadY { get; set; }
        private double Head1X { get; set; }
        /// <summary>
        /// Number of pages created so far in the current run. DoRearView resets it, and every page
        /// title after the first gets it as a bracketed suffix, so the second page is titled with
        /// [1].
        /// </summary>
        private int PageCount { get; set; }

        /// <summary>
        /// Shape lookups for the current page only, cleared by StartNewPage: controllers by name,
        /// PCI cards by "controller:slot" and switches by switch name. Cabling looks up both ends
        /// here, so a cable is drawn only when both shapes are on the current page.
        /// </summary>
        private Dictionary<string, Microsoft.Office.Interop.Visio.Shape> ControllerShapes { get; set; }
        private Dictionary<string, Microsoft.Office.Interop.Visio.Shape> PCICardShapes { get; set; }
        private Dictionary<string, Microsoft.Office.Interop.Visio.Shape> SwitchShapes { get; set; }

        /// <summary>
        /// Taken from VisioEngine at construction; only its Name is used, as the project text of
        /// each page.
        /// </summary>
        private Project Project { get; set; }

        // Mapping between controllerPortName and switchPortName
        private Dictionary<string, string> ControllerSwitchMap { get; set; }


        /// <summary>
        /// The lookups are created once here and afterwards only cleared, so the same instance can
        /// run DoRearView again; the cluster itself is not checked until then.
        /// </summary>
        public ClusterRearViewGenerator(Cluster cluster)
        {
            Cluster = cluster;
            Project = VisioEngine.Project;
            PageCount = 0;

            ControllerShapes = new Dictionary<string, Shape>();
            PCICardShapes = new Dictionary<string, Shape>();
            SwitchShapes = new Dictionary<string, Shape>();
            ControllerSwitchMap = new Dictionary<string, string>();
        }

        // Entry for the Cluster Rear View shows all controllers rear view
        public void DoRearView()
        {
            // Abort if we got an empty cluster
            if (Cluster == null || !Cluster.StorageSystems.Any())
                return;

            // Kept in a field because page breaks inside VisioOutputSystemRear pass it to
            // StartNewPage.
            ClusterName = Cluster.Name;
            PageCount = 0;

            // Create page 1
            StartNewPage(ClusterName, Project.Name);

            // Must run after the first page exists, because node cabling looks up the switch
            // shapes that StartNewPage dropped.
            VisioOutputSystemRear();

            // The table goes on whichever page is current at the end and reads
            // ControllerSwitchMap, which StartNewPage clears, so it lists only the controller
            // ports recorded since the last page began.
            MakeCablingInfoTable();
        }

        public void StartNewPage(string clusterName, string projectName)
        {
            // Clearing keeps cabling from gluing to shapes that belong to an earlier page.
            ControllerShapes.Clear();
            PCICardShapes.Clear();
            SwitchShapes.Clear();
            ControllerSwitchMap.Clear();

            if (PageCount == 0)
            {
                VisioEngine.CurrentPageObj =
                    VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0}", clusterName),
                                                               String.Format("Cabling Diagram for {0}", clusterName),
                                                               projectName);
            }
            else
            {
                VisioEngine.CurrentPageObj =
                    VisioUtils.MakeNewPage(String.Format("Cabling Diagram for {0} [{1}]", clusterName, PageCount),
                                                               String.Format("Cabling Diagram for {0}", clusterName),
                                                               projectName);
            }
            // Also resets Head1X, HeadY and YUpper, which node placement and the table read.
            SetScale();

            PageCount += 1;

            // Switches are redrawn on every page so that controllers on this page have switch
            // shapes to cable to.
            VisioClusterSwitchRear();
        }

        public void VisioOutputSystemRear()
        {
            // nodeCount is the 1-based position on the page: 1 to 6 form the lower row, 7 to 12
            // the upper row, and 13 means the page is full.
            var nodeCount = 1;
            foreach (var system in Cluster.StorageSystems)
            {
                var controllers = system.Controllers.ToList();
                controllers.ForEach(
                    controller =>
                        {
                            // The first controller of a system is the primary; every other one is
                            // treated as a partner.
                            var isPartner = system.Controllers.ElementAt(0) != controller;

                            // Only a primary in a single-enclosure system leaves the count alone.
                            // It is drawn at the current nodeCount without advancing it, so its
                            // partner gets that same nodeCount. Every other controller
                            // advances the count after it is drawn.
                            var isNextNodePartnerOfCurrentSystem = !system.IsSingleEnclosure() || isPartner;
                            // Example: with twelve positions filled nodeCount is 13, and the next
                            // controller opens a new page. A single-enclosure partner never
                            // reaches 13, because it shares its primary's position.
                            if (nodeCount-12 == 1)
                            {
                                // When there are more than 12 controllers in a cluster,
                                // then second page will start with partner controllers.
                                // Need to prepare new page to show partner rear view
                                MakeCablingInfoTable();
                                StartNewPage(ClusterName, Project.Name);
                                // Reset before drawing so this controller takes the first
                                // lower-row slot of the new page; the increment below, or the
                                // partner's, then moves the count to 2.
                                nodeCount = 1;
                                OutputNodeRear(controller, nodeCount, isPartner);
                                VisioClusterSwitchToNodeCabling(controller);
                            }
                            else
                            {
                                // First page
                                OutputNodeRear(controller, nodeCount, isPartner);
                                VisioClusterSwitchToNodeCabling(controller);
                            }

                            if (isNextNodePartnerOfCurrentSystem)
                            {
                                nodeCount++;
                            }
                        });
            }
        }

        /// <summary>
        /// Positions 1 to 6 and 7 to 12 both map to row index 1 to 6, each step 28 units right of
        /// Head1X. Example: nodeCount 8 gives idx 2, x = 15 + 28 = 43 and y = YUpper (110).
        /// </summary>
        private void OutputNodeRear(Controller controller, int nodeCount, bool isPartner)
        {
            double x = 0;
            double y = 0;

            // Calcualte xy coordinates
            var idx = nodeCount < 7 ? nodeCount : nodeCount - 6;
            if (idx == 1)
            {
                x = Head1X;
            }
            else
            {
                // figure out x location
                x = Head1X + (idx - 1)*28;
            }

            y = nodeCount < 7 ? HeadY : YUpper;

            // The drawer adds the controller shape to ControllerShapes itself and exposes its card
            // shapes separately.
            var fz = new FilerRearViewDrawer(controller, isPartner);
            fz.DrawFilerRearView(ControllerShapes, x, y);

            // remove duplicate pci card before adding them to dictionary
            foreach (var entry in fz.PCICardShapes)
            {
                // Card keys are the "controller:slot" strings read back during cabling; when a key
                // repeats, the shape stored first is kept.
                if (!PCICardShapes.ContainsKey(entry.Key))
                {
                    PCICardShapes.Add(entry.Key, entry.Value);
                }
            }

        }

        /// <summary>
        /// Create cable switches for cluster
        /// </summary>
        private void VisioClusterSwitchRear()
        {
            Shape shape = null;
            double ssX;
            double ssY = 0;

            var xSeed = 1;
            string sstencil = null;

            // Build a dictionary that contains the mapping between the switch that 
            // cabled on multiple ports to another switches and that another switch.
            // This dictionary is used for creating switch to switch cabling later.
            var switchPairing = new Dictionary<Switch, Switch>();

            // The query is lazy, so each Count(), loop and Contains below rereads Cluster.Model
            // and reruns the model-name filter.
            var switchesInCluster = Cluster.Model.OfType<Switch>().Where(s => IsSupportedClusterSwitch(s));

            // Support only up to 4 switches
            if (switchesInCluster.Count() > 4)
            {
                // Returning leaves SwitchShapes empty, so no cable is drawn on this page, although
                // controller port pairs are still recorded for the table.
                return;
            }

            // X-axis: Evenly distributed 140 places
            //         140 - switchesInCluster * 20 = Total space occupied by switches
            //         (140 - switchesInCluster * 20) / (switchesInCluster + 1) - Remaining space divide by (switchesInCluster + 1) evenly
            //         +20 for space between switches

            // Determine switch spcing according to number of switches available
            var spacing = ((140 - (switchesInCluster.Count() * 20)) / (switchesInCluster.Count() + 1));
            // Integer arithmetic: two switches give spacing (140 - 40) / 3 = 33, placing them at x
            // 33 and 33*2 + 20 = 86; four give spacing 12 and x 12, 44, 76 and 108, all at y 80.
            foreach (var sw in switchesInCluster)
            {
                ssX = ((spacing * xSeed) + ((xSeed - 1) * 20));
                ssY = 80;
                sstencil = VisioUtils.ConvertToVisioStencilRearSwitch(sw.SDSModelName);
                if (string.IsNullOrEmpty(sstencil))
                {
                    Interaction.MsgBox(string.Format("Cannot find visio stencil for switch model: {0}",
                                                  sw.SDSModelName));
                    // Breaking leaves this switch and any later ones undrawn, so cables to them
                    // find no shape and are skipped.
                    break;
                }

                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.SwitchesStencil.Masters[sstencil], ssX, ssY);

                // Add throws if two supported switches share a name.
                SwitchShapes.Add(sw.Name, shape);
                LabelSwitchRear(shape, sw.Name);
                xSeed++;
            }

            // handles the situation where switch is multiple cabled to another.
            // we want to avoid drawing unnecessary lines
            switchesInCluster.ToList().ForEach(swtch =>
            {
                // The partner is read from the first cable whose far end is a switch. If any cable
                // has this switch at its head, the tail side of the first cable with a switch tail
                // is used; otherwise the head side of the first cable with a switch head is used.
                if (swtch.IsSwitchCabledToSwitch())
                {
                    Switch cabledSwitch = null;

                    // if the swtch's tail cabling port is this switch, we want the Head.Controller
                    if ((swtch.Cables)
                            .Where(cable => ((cable.Head as PortBase).Controller is Switch
                                               && (cable.Head as PortBase).Controller == swtch)).Any())
                    {
                        cabledSwitch = (swtch.Cables.Where(cable => (cable.Tail as PortBase).Controller is Switch)
                               .FirstOrDefault().Tail as PortBase).Controller as Switch;
                    }
                    else
                    {
                        cabledSwitch = (swtch.Cables.Where(cable => (cable.Head as PortBase).Controller is Switch)
                               .FirstOrDefault().Head as PortBase).Controller as Switch;
                    }

                    // Check if carbledSwitch is in cluster and it is not already paired
                    if (switchesInCluster.Contains(cabledSwitch)
                        && !switchPairing.Values.ToList().Contains(swtch))
                    {
                        // Skipping a switch that is already some pair's value keeps a linked pair
                        // from being drawn from both sides. Example: for linked switches A and B,
                        // A comes first and maps to B, then B is skipped because it is already a
                        // value.
                        switchPairing.Add(swtch, cabledSwitch);
                    }
                }
            });

            switchPairing.Keys.ToList().ForEach(entry =>
            {
                // Only the key switch's own ports are walked, so each pair's links are drawn once,
                // from the key's side.
                VisioClusterSwitchToSwitchCabling(entry);
            });
        }

        /// <summary>
        /// Draw cabling between a controller and a switch
        /// </summary>
        /// <param name="controller">Controller</param>
        private void VisioClusterSwitchToNodeCabling(Controller controller)
        {
            Shape switchShape = null;
            Shape controllerShape = null;

            // Counts this controller's ports cabled to a switch, whether or not they are drawn;
            // only the first such port gets an orange cable, the rest blue.
            int onBoardPortSkipCounter = 0;

            foreach (var port in controller.Ports.OfType<PhysicalPortBase>())
            {
                var cable = port.GetCableAttachedToMe();
                // port must be cabled to a switch
                if (cable != null && (port.GetPortCabledWithMe() as PortBase).Controller is Switch)
                {
                    var switchPort = port.GetPortCabledWithMe();

                    // If the controller has no shape on this page it stays null and nothing is
                    // drawn, but the port pair is still recorded below.
                    ControllerShapes.TryGetValue(controller.Name, out controllerShape);

                    // Slot 0 marks an onboard port glued to the controller shape; other slots are
                    // glued to the card shape keyed "controller:slot".
                    var slot = port.Card.Slot;

                    // Find switch for this port
                    var containsSwitch = Cluster.Model.OfType<Switch>().Where(sw => sw.Ports.Contains(switchPort));
                    var switcho = containsSwitch.FirstOrDefault();

                    SwitchShapes.TryGetValue(switcho.Name, out switchShape);

                    if (switchShape != null && controllerShape != null)
                    {
                        if (slot == 0) // This is onboard ports
                        {
                            // Switch connection cells are numbered, so PortIdentifier must parse
                            // as an integer or Convert.ToInt32 throws. Example: identifier "5"
                            // with port e0A gives Connections.Port5 and Connections.Port_e0a.
                            DrawCabling(switchShape,
                                        string.Format("Connections.Port{0}", (Convert.ToInt32(switchPort.PortIdentifier))),
                                        controllerShape,
                                        string.Format("Connections.Port_{0}", port.Name.ToLower()),
                                        onBoardPortSkipCounter == 0 ? "Orange" : "Blue");
                        }
                        else
                        {
                            // This replaces controllerShape with the card shape, or with null if
                            // no card was stored; a null shape fails inside DrawCabling, which
                            // shows its message.
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", controller.Name, slot), out controllerShape);
                            DrawCabling(switchShape,
                                        string.Format("Connections.Port{0}", (Convert.ToInt32(switchPort.PortIdentifier))),
                                        controllerShape,
                                        string.Format("Connections.Port_{0}", port.PortIdentifier),
                                        onBoardPortSkipCounter == 0 ? "Orange" : "Blue");
                        }
                    }

                    // The recorded key "controller:port" and value "switch:port" become the two
                    // columns of the cabling table.
                    onBoardPortSkipCounter++;

                    // we are building a map from controller to switch 
                    // port connection. We will use this map to build cabling table later
                    ControllerSwitchMap.Add(string.Format("{0}:{1}", controller.Name, port.Name),
                                            string.Format("{0}:{1}", switcho.Name, switchPort.Name));
                }
            }
        }

        /// <summary>
        /// Draws a cable for every port of sw whose far end is on any switch, gluing between the
        /// two numbered switch connection cells; both switches need shapes on this page. Example:
        /// port 3 cabled to the other switch's port 4 gives Connections.Port3 to Connections.Port4.
        /// </summary>
        private void VisioClusterSwitchToSwitchCabling(Switch sw)
        {
            Shape switchShape = null;
            Shape cabledSwitchShape = null;

            int onBoardPortSkipCounter = 0;

            foreach (var port in sw.Ports.OfType<PhysicalPortBase>())
            {
                var cable = port.GetCableAttachedToMe();
                // port must be cabled to a switch
                if (cable != null && (port.GetPortCabledWithMe() as PortBase).Controller is Switch)
                {
                    var switchPort = port.GetPortCabledWithMe();

                    SwitchShapes.TryGetValue(sw.Name, out switchShape);

                    // Find switch for this port
                    var containsSwitch = Cluster.Model.OfType<Switch>().Where(swtch => swtch.Ports.Contains(switchPort));
                    var cabledTo = containsSwitch.FirstOrDefault();

                    SwitchShapes.TryGetValue(cabledTo.Name, out cabledSwitchShape);

                    if (switchShape != null && cabledSwitchShape != null)
                    {
                        // DrawCabling drops the orange master for every color but Blue, so these
                        // links use the same master as a controller's first cable.
                        DrawCabling(switchShape,
                                    string.Format("Connections.Port{0}", Convert.ToInt32(port.PortIdentifier)),
                                    cabledSwitchShape,
                                    string.Format("Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)),
                                    "Red");
                    }

                    onBoardPortSkipCounter++;
                }
            }
        }

        /// <summary>
        /// Sets fixed ShapeSheet cells on the dropped switch, then builds its label through four
        /// VisioUtils calls, with the switch name between the two product-description calls;
        /// Strings.Chr(10) is a line feed.
        /// </summary>
        public void LabelSwitchRear(Shape switchShape, string switchName)
        {
            switchShape.get_CellsSRC(9, 0, 1).FormulaU = "Height*0.967";
            switchShape.get_CellsSRC(9, 0, 0).FormulaU = "Width*1.07";
            switchShape.get_CellsSRC(1, 17, 5).FormulaU = "FALSE";
            switchShape.get_CellsSRC(3, 0, 1).FormulaU = "0";
            switchShape.get_CellsSRC(4, 0, 6).FormulaU = "0";

            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", false);
            VisioUtils.LabelString(switchShape, switchName, false);
            VisioUtils.LabelString(switchShape, Strings.Chr(10) + "", true);
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", true);
        }

        /// <summary>
        /// Drops a connector at (1, 5), then glues its begin to the source cell and its end to the
        /// destination cell, so it follows both shapes' connection points.
        /// </summary>
        public void DrawCabling(Shape sourceModuleShape, string sourceModuleConnectionPoint, Shape destModuleShape, string destModuleConnectionPoint, string color)
        {
            Shape cabling = null;
            if (color == "Blue")
            {
                cabling = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU(string.Format("{0}.Jog Interconn", color)), 1, 5);
            }
            else
            {
                // Every other color, including Red, uses the orange master.
                cabling = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("OrangeJog Interconn"), 1, 5);
            }

            try
            {
                Cell conPointBegin = null;
                Cell conPointBeginBinder = null;
                conPointBegin = cabling.get_CellsU("BeginX");
                conPointBeginBinder = sourceModuleShape.get_CellsU(sourceModuleConnectionPoint);
                conPointBegin.GlueTo(conPointBeginBinder);
                Cell conPointEnd = null;
                Cell conPointEndBinder = null;
                conPointEnd = cabling.get_CellsU("EndX");
                conPointEndBinder = destModuleShape.get_CellsU(destModuleConnectionPoint);

                conPointEnd.GlueTo(conPointEndBinder);

            }
            catch
            {
                // Any failure in either glue lands here, including a missing connection cell or a
                // null shape; the connector is still kept on the page and brought to front.
                Interaction.MsgBox("Unable to draw line because " + "connection points are missing in the Visio Stencil.");
            }

            cabling.BringToFront();
        }

        /// <summary>
        /// Helper method to get PlatformModelRow from a controller
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public PlatformModelRow GetPlatform(Controller controller)
        {
            return controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
        }

        /// <summary>
        /// A null model name is rejected. Otherwise the name must start with one of these prefixes,
        /// compared case-sensitively with the current culture, so longer names with the same prefix
        /// also match.
        /// </summary>
        private bool IsSupportedClusterSwitch(Switch sw)
        {
            return sw.SDSModelName != null &&
                (sw.SDSModelName.StartsWith("CN1601") || sw.SDSModelName.StartsWith("CN1610") ||
                sw.SDSModelName.StartsWith("Nexus5010") || sw.SDSModelName.StartsWith("Nexus5020") || sw.SDSModelName.StartsWith("Nexus5596"));
        }

        /// <summary>
        /// Sets the page size and scale cells and the layout origins: node rows sit at y 40 and 110
        /// starting at x 15, and the cabling table hangs below the lower row.
        /// </summary>
        public void SetScale()
        {
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC(1, 10, 1).FormulaU = "11 ft 4 in";
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC(1, 10, 0).FormulaU = "14 ft 8 in";
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC(1, 10, 4).FormulaU = "0.75 in"; //label scale
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC(1, 10, 5).FormulaU = "1 ft"; //drawing scale
            YUpper = 110;
            HeadY = 40;
            StartX = 15;
            Head1X = StartX;
        }

        public void MakeCablingInfoTable()
        {
            Shape header = null;
            Shape cable = null;
            double labelX = 0;
            var style = "Superfine";
            int index = 1;
            var count = 0;
            // The header spans (15, 28.5) to (39, 30): y starts at HeadY - 10 = 30 and each row
            // steps down 1.5, with the controller port in the left 12 units and the switch port in
            // the right 12.
            long width = 24;
            var x = Head1X;
            double y = HeadY - 10;
            var y1 = y;
            labelX = 12;
            y -= 1.5;
            header = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + width, y1);
            ConfigureCablingInfoTableData(header, string.Format("Cabling Info: {0}", Cluster.Name), style, "6 pt", true);

            ControllerSwitchMap.Keys.ToList().ForEach(entry =>
            {
                count++;
                var controllerPortName = entry;
                var switchPortName = ControllerSwitchMap[entry];

                y1 = y;
                y -= 1.5;
                cable = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + labelX, y1);
                ConfigureCablingInfoTableData(cable, controllerPortName, style, "4 pt");

                cable = VisioEngine.CurrentPageObj.DrawRectangle(x + labelX, y, x + width, y1);
                ConfigureCablingInfoTableData(cable, switchPortName, style, "4 pt");

                // After every tenth row a new column with its own header starts 28 units right.
                // Example: entry 11 begins column 2 at x = 15 + 28 = 43. When the entry count is a
                // multiple of ten, the last header has no rows.
                if (count % 10 == 0)
                {
                    index++;
                    x = Head1X + (index - 1) * 28;
                    y = HeadY - 10;
                    y1 = y;
                    y -= 1.5;
                    header = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + width, y1);
                    ConfigureCablingInfoTableData(header, string.Format("Cabling Info: {0}", Cluster.Name), style, "6 pt", true);
                }
            });
        }

        /// <summary>
        /// Headers skip the three cell overrides applied to data cells and keep what the style
        /// gives.
        /// </summary>
        private void ConfigureCablingInfoTableData(Shape shape, string labelText, string style, string charSize, bool isHeader = false)
        {
            shape.Text = labelText;
            shape.TextStyle = "Normal";
            shape.LineStyle = style;
            shape.FillStyle = style;
            shape.get_CellsSRC(3, 0, 7).FormulaU = charSize; // font size

            if (!isHeader)
            {
                shape.get_CellsSRC(4, 0, 6).FormulaU = "0"; // non-bold
                shape.get_CellsSRC(1, 11, 0).FormulaU = "1 pt";
                shape.get_CellsSRC(1, 11, 1).FormulaU = "1 pt";
            }
        }
    }
}
