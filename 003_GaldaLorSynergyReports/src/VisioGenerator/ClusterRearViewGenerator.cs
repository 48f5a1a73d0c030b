/*
 * Draws a cluster's rear-view cabling diagram in Visio. Each page gets a row of cluster switches,
 * up to twelve controller slots in two rows of six, one connector per controller-to-switch cable,
 * and a cabling table of controller ports and the switch ports they reach. DoRearView opens the
 * first page, lays out every controller of every storage system, then draws the table for the last
 * page. StartNewPage clears the shared shape dictionaries and the cabling map and redraws the
 * switch row, so a full page's table must be drawn before the next page is started. Positions come
 * from the fields set by SetScale, which each new page resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Model;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using Microsoft.VisualBasic;
namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class ClusterRearViewGenerator
    {
        private Cluster Cluster { get; set; }

        /// <summary>
        /// Set in DoRearView and passed to StartNewPage for every page title.
        /// </summary>
        private string ClusterName { get; set; }

        /// <summary>
        /// Left margin set by SetScale; it is only used to seed Head1X.
        /// </summary>
        private double StartX { get; set; }

        /// <summary>
        /// Y of the second row of controller slots (slots 7 to 12), set to 110 by SetScale.
        /// </summary>
        private double YUpper { get; set; }

        /// <summary>
        /// Y of the first row of controller slots (slots 1 to 6); the cabling table starts 10 units
        /// below it.
        /// </summary>
        private long HeadY { get; set; }

        /// <summary>
        /// X of the first slot; each further slot and each further table column lies 28 units to
        /// its right.
        /// </summary>
        private double Head1X { get; set; }

        /// <summary>
        /// Pages started so far; it only affects page titles, so a page started when this is 2 is
        /// titled with the suffix [2].
        /// </summary>
        private int PageCount { get; set; }

        /// <summary>
        /// Keyed by controller name and filled by FilerRearViewDrawer; read when gluing cables to a
        /// controller's internal ports.
        /// </summary>
        private Dictionary<string, Shape> ControllerShapes { get; set; }

        /// <summary>
        /// Keyed "controller:slot"; read when gluing cables to ports on expansion cards.
        /// </summary>
        private Dictionary<string, Shape> PCICardShapes { get; set; }

        /// <summary>
        /// Keyed by switch name; filled only by VisioClusterSwitchRear for the current page.
        /// </summary>
        private Dictionary<string, Shape> SwitchShapes { get; set; }

        private Project Project { get; set; }

        /// <summary>
        /// Keyed "controller:port" with value "switch:port"; filled while cabling and read by
        /// MakeCablingInfoTable, which is drawn on each page before the next one is started.
        /// </summary>
        private Dictionary<string, string> ControllerSwitchMap { get; set; }

        /// <summary>
        /// Project is read from VisioEngine here, so it must be set before construction; nothing is
        /// drawn until DoRearView.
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

        /// <summary>
        /// Returns without creating any page when there is no cluster or it has no storage systems.
        /// </summary>
        public void DoRearView()
        {
            if (Cluster == null || !Cluster.StorageSystems.Any())
            {
                return;
            }

            ClusterName = Cluster.Name;
            // Resetting PageCount gives the first page the title without a bracketed suffix, even
            // if this instance has drawn before.
            PageCount = 0;
            StartNewPage(ClusterName, Project.Name);
            VisioOutputSystemRear();
            MakeCablingInfoTable();
        }

        public void StartNewPage(string clusterName, string projectName)
        {
            // All lookups are emptied so no connector is glued to a shape on an earlier page;
            // clearing the map here is why callers draw the old page's table first.
            ControllerShapes.Clear();
            PCICardShapes.Clear();
            SwitchShapes.Clear();
            ControllerSwitchMap.Clear();

            if (PageCount == 0)
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0}", clusterName),
                           string.Format("Cabling Diagram for {0}", clusterName),projectName);
            }
            else
            {
                // PageCount is incremented only after the page is made, so the second page carries
                // [1] and the third [2].
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0} [{1}]", clusterName, PageCount),
                    string.Format("Cabling Diagram for {0}", clusterName), projectName);
            }

            // SetScale writes to the new page's PageSheet, so it must follow MakeNewPage, and it
            // sets the coordinates VisioClusterSwitchRear uses next.
            SetScale();
            PageCount++;
            VisioClusterSwitchRear();
        }

        /// <summary>
        /// This function visios the rear view output for each node in the cluster
        /// </summary>
        public void VisioOutputSystemRear()
        {
            //Create a switch for each node in the cluster 
            int nodeCount = 1;
            foreach (var system in Cluster.StorageSystems)
            {
                    var controllers = system.Controllers.ToList();
                    controllers.ForEach(controller =>
                        {
                            // A controller counts as a partner when it is not the first one of its
                            // system; in a single-enclosure system the first controller does not
                            // advance nodeCount, so head and partner are drawn with the same slot
                            // number and the partner moves on to the next slot.
                            var isPartner = system.Controllers.ElementAt(0) != controller;
                            
                            //for single node systems, we want repeat of 24 per page
                            //for dual node systems, we want repeat of 12 per page
                            var shouldContinue = !system.IsSingleEnclosure() || isPartner;
                            // True when nodeCount reaches 13, i.e. the 12 slots of this page are
                            // used up; a partner never reaches 13, so it stays on its head's page.
                            if (nodeCount - 12 == 1)
                            {
                                // The table has to be drawn here, before StartNewPage clears
                                // ControllerSwitchMap and the shape lookups.
                                MakeCablingInfoTable();
                                StartNewPage(ClusterName, Project.Name);
                                nodeCount = 1;
                                OutputNodeRear(controller, nodeCount, isPartner);
                                VisioClusterSwitchToNodeCabling(controller);
                            }
                            else
                            {
                                OutputNodeRear(controller, nodeCount, isPartner);
                                VisioClusterSwitchToNodeCabling(controller);
                            }

                            // Example: two single-enclosure systems A and B give A head and A
                            // partner slot 1, then B head and B partner slot 2; two controllers of
                            // a system that is not single-enclosure take slots 1 and 2.
                            if (shouldContinue) nodeCount++;
                        });
            }
        }

        /// <summary>
        /// This function draws the filer's rear view diagram
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="nodeCount"></param>
        /// <param name="isPartner"></param>
        private void OutputNodeRear(Controller controller, int nodeCount, bool isPartner)
        {
            // Slot numbers 1 to 6 map to the lower row and 7 to 12 to the upper row at the same
            // six x positions.
            double thisns_x = 0;
            double thisns_y = 0;

            //calculate for node location on a page.
            int modulo = (nodeCount < 7 ? nodeCount : nodeCount - 6);
            if (modulo == 1)
            {
                thisns_x = Head1X;
            }
            else
            {
                thisns_x = Head1X + (modulo - 1) * 28;
            }
            // Example: nodeCount 9 gives modulo 3, so x = 15 + 2 * 28 = 71 and y = YUpper = 110;
            // nodeCount 1 gives x = 15, y = 40.
            thisns_y = nodeCount < 7 ? HeadY : YUpper;
            FilerRearViewDrawer ffv = new FilerRearViewDrawer(controller, isPartner);
            // The drawer adds the controller's shape to ControllerShapes, which
            // VisioClusterSwitchToNodeCabling looks up by controller name.
            ffv.DrawFilerRearView(ControllerShapes, thisns_x, thisns_y);

            foreach (var pciCardShape in ffv.PCICardShapes)
            {
                // Card shapes are merged by key, and when a key is already present the shape
                // stored first is kept.
                if(!PCICardShapes.ContainsKey(pciCardShape.Key))
                    PCICardShapes.Add(pciCardShape.Key, pciCardShape.Value);
            }
        }

        /// <summary>
        /// This function adds the cluster switches to a page 
        /// </summary>
        private void VisioClusterSwitchRear()
        {
            //Create a switch for each node in the cluster 
            Shape switchShape = null;
            double swtch_x;
            var swtch_y = 0d;
            var switchNumber = 1;
            string visioMaster = null;
            List<Switch> switches = new List<Switch>();
            // Collects each supported switch cabled to any node once, so every page shows the same
            // switch row whichever controllers it holds.
            foreach (var node in Cluster.AllNodes())
            {
                var nodeSwitches = Cluster.Model.OfType<Switch>().Where(s => s.IsSwitchCabledToController(node) && IsSupportedClusterSwitch(s));
                foreach (var swtch in nodeSwitches)
                {
                    if(!switches.Contains(swtch))
                        switches.Add(swtch);
                }
                
            }
            // With more than four switches nothing is dropped, SwitchShapes stays empty and no
            // controller cable is glued, though ControllerSwitchMap still records each link.
            if (switches.Count > 4)//can't have more than 4 switches
                return;
            // Integer arithmetic: 3 switches give (140 - 60) / 4 = 20, so they sit at x = 20, 60
            // and 100; 2 switches give 100 / 3 = 33, truncated.
            var betweenSwitchSpace = (140 - (switches.Count * 20)) / (switches.Count + 1);//calculate space between switches, dividing the free width evenly

            foreach (var swtch in switches)
            {
                swtch_x = (betweenSwitchSpace*switchNumber) + ((switchNumber-1) * 20);
                swtch_y = 80;
                visioMaster = VisioUtils.ConvertToVisioStencilRearSwitch(swtch.SDSModelName);
                if(string.IsNullOrEmpty(visioMaster))
                {
                    Interaction.MsgBox(string.Format("Cannot find visio stencil for switch model: {0}", swtch.SDSModelName));
                    // The break also skips every switch after the one whose stencil master is
                    // missing.
                    break;
                }
                switchShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.SwitchesStencil.Masters[visioMaster], swtch_x, swtch_y);
                // Dictionary.Add throws if two distinct switches share a name.
                SwitchShapes.Add(swtch.Name, switchShape);
                LabelSwitchRear(switchShape, swtch.Name);
                switchNumber++;
            }
        }

        /// <summary>
        /// This functions adds the cabling between the cluster switch and the node.
        /// </summary>
        /// <param name="controller"></param>
        private void VisioClusterSwitchToNodeCabling(Controller controller)
        {
            Shape cluster_sw = null;
            Shape filerShape = null;
            var jogOrange = 0;
           
            // Only ports whose cable ends on a switch port are drawn and recorded; each is matched
            // to the switch whose port list contains that far port.
            foreach (PhysicalPortBase port in controller.Ports.OfType<PhysicalPortBase>())
            {
                //dialog this port has a cable with the switch attached to it.
                var portCable = port.GetCableAttachedToMe();
                if (portCable != null && port.GetPortCabledWithMe().Controller is Switch)
                {
                    var switchPort = port.GetPortCabledWithMe();

                    //locate this module the dictionary
                    ControllerShapes.TryGetValue(controller.Name, out filerShape);

                    var slot = port.Card.Slot;

                    var swtch = Cluster.Model.OfType<Switch>().Where(sw => sw.Ports.Contains(switchPort)).FirstOrDefault(); //connected switch

                    SwitchShapes.TryGetValue(swtch.Name, out cluster_sw); //get the cluster switch shape

                    if (cluster_sw != null && filerShape != null)
                    {
                        // Slot 0 ports are glued to a connection point named from the lowercased
                        // port name on the controller shape; card ports use the port identifier on
                        // the card shape instead.
                        if (slot == 0)//internal port of a filer
                        {
                            // jogOrange is 0 only for the first switch-cabled port of the
                            // controller, so that cable is orange and every later one blue.
                            DrawCabling(cluster_sw, string.Format(@"Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)),filerShape, string.Format(@"Connections.Port_{0}", port.Name.ToLower()), jogOrange == 0 ? "Orange" : "Blue");
                        }
                        else //external pci card
                        {
                            // If no card shape has this key, filerShape becomes null; DrawCabling
                            // then fails inside its try block and shows its message.
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", controller.Name, slot), out filerShape);
                            DrawCabling(cluster_sw, string.Format(@"Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)), filerShape, string.Format(@"Connections.Port_{0}", port.PortIdentifier), jogOrange == 0 ? "Orange" : "Blue");
                        }
                    }
                    jogOrange++; //imterleave Colored Cables

                    //Add to the map for cabling table lookup
                    ControllerSwitchMap.Add(string.Format("{0}:{1}", controller.Name, port.Name), string.Format("{0}:{1}", swtch.Name, switchPort.Name));
                }
            }
        }

        /// <summary>
        /// Sets the switch shape's first control row to X = Width*1.07 and Y = Height*0.967, sets
        /// further object, character and paragraph cells, then writes the label through VisioUtils
        /// in the order product description, switch name, line feed, product description.
        /// </summary>
        public void LabelSwitchRear(Shape switchShape, string switchName)
        {
            switchShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, 1).FormulaU = "Height*0.967";
            switchShape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, 0).FormulaU = "Width*1.07";
            switchShape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, 5).FormulaU = "FALSE";
            switchShape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, 1).FormulaU = "0";
            switchShape.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, 6).FormulaU = "0";
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", false);
            VisioUtils.LabelString(switchShape, switchName, false);
            VisioUtils.LabelString(switchShape, string.Concat(string.Empty, Strings.Chr(10)), true);
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", true);
        }

        /// <summary>
        /// Drops a connector at the fixed point (1, 5) and glues its begin to the source cell and
        /// its end to the destination cell, which moves it onto both shapes. Only "Blue" selects
        /// the blue master; every other color string uses the orange one.
        /// </summary>
        public void DrawCabling(Shape sourceModuleShape, string sourceModuleConnectionPoint, Shape destModuleShape, string destModuleConnectionPoint, string color)
        {
            Shape shape = null;
            if (color == "Blue")
            {
                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU(string.Format("{0}.Jog Interconn", color)), 1.0, 5.0);
            }
            else
            {
                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("OrangeJog Interconn"), 1.0, 5.0);
            }

            try
            {
                Cell cell = null;
                Cell cell2 = null;
                cell = shape.get_CellsU("BeginX");
                cell2 = sourceModuleShape.get_CellsU(sourceModuleConnectionPoint);
                cell.GlueTo(cell2);

                Cell cell3 = null;
                Cell cell4 = null;
                cell3 = shape.get_CellsU("EndX");
                cell4 = destModuleShape.get_CellsU(destModuleConnectionPoint);
                cell3.GlueTo(cell4);
            }
            catch
            {
                // The connector stays on the page after a failed glue, attached at most at its
                // begin.
                Interaction.MsgBox("Unable to draw line because connection points are missing in the Visio Stencil.", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
            shape.BringToFront();
        }

        /// <summary>
        /// Returns the platform row of the storage system's bound platform.
        /// </summary>
        public PlatformModelRow GetPlatform(Controller controller)
        {
            //based on system model, find the appropriate PlatformModelRow
            return controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;

        }

        /// <summary>
        /// Matches by model-name prefix; a null model name is not supported.
        /// </summary>
        private bool IsSupportedClusterSwitch(Switch sw)
        {
            return (sw.SDSModelName != null &&
                    (sw.SDSModelName.StartsWith("CN1601") ||
                    sw.SDSModelName.StartsWith("CN1610") ||
                     sw.SDSModelName.StartsWith("Nexus5010") ||
                     sw.SDSModelName.StartsWith("Nexus5020") ||
                     sw.SDSModelName.StartsWith("Nexus5596")));
        }
        /// <summary>
        /// Sets page height and width, then a page scale of 0.75 in for every 1 ft of drawing.
        /// </summary>
        public void SetScale()
        {
            //set the page size and the drawing scale
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, 1).FormulaU = "11 ft 4 in";
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, 0).FormulaU = "14 ft 8 in";
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, 4).FormulaU = "0.75 in";
            VisioEngine.CurrentPageObj.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, 5).FormulaU = "1 ft";

            // Layout positions are reset on every page so each page places switches, slots and
            // table the same way.
            YUpper = 110;
            HeadY = 40;
            StartX = 15;
            Head1X = StartX;
        }


        /// <summary>
        /// Draws the table for the current page below the lower row. The header spans y 28.5 to 30
        /// and x 15 to 39; each entry adds a 1.5-high row split into a 12-wide key cell and a
        /// 12-wide value cell.
        /// </summary>
        public void MakeCablingInfoTable()
        {
            //**** Make Header ****//
            var x = Head1X;
            double y = HeadY - 10;
            var y1 = y;
            long width = 24;
            double labelX = 0;
            Shape header = null;
            Shape cable = null;
            var style = "Superfine";
            var labelText = "";
            int index = 1;
            int count = 0;
            #region Make Header
            labelX = 12;
            y = y - 1.5;
            header = VisioEngine.CurrentPageObj.DrawRectangle(x, y, (x + width), y1);
            ConfigureCablingInfoTableData(header, string.Format("Cabling Info: {0}", Cluster.Name), style, "6 pt", true);
            #endregion

            ControllerSwitchMap.Keys.ToList().ForEach(entry =>
                {
                    count++;
                    labelText = entry;
                    var value = ControllerSwitchMap[entry];
                    y1 = y;
                    y = y - 1.5;
                    cable = VisioEngine.CurrentPageObj.DrawRectangle(x, y, (x + labelX), y1);
                    ConfigureCablingInfoTableData(cable, labelText, style, "4 pt");
                    cable = VisioEngine.CurrentPageObj.DrawRectangle((x + labelX), y, (x + width), y1);
                    ConfigureCablingInfoTableData(cable, value, style, "4 pt");
                    // After every tenth row a new column starts 28 units to the right with its own
                    // header; 25 entries give columns at x 15, 43 and 71 holding 10, 10 and 5
                    // rows, and exactly 10 entries still open a second header with no rows.
                    if (count % 10 == 0)
                    {
                        index++;
                        x = Head1X + (index - 1) * 28;
                        y = HeadY - 10;
                        y1 = y;
                        y = y - 1.5;
                        header = VisioEngine.CurrentPageObj.DrawRectangle(x, y, (x + width), y1);
                        ConfigureCablingInfoTableData(header, string.Format("Cabling Info: {0}", Cluster.Name), style, "6 pt", true);
                    }
                });
        }

        /// <summary>
        /// Applies text, line and fill style and character size to one table cell; body cells also
        /// get paragraph and text-block cell formulas that headers leave unchanged.
        /// </summary>
        private void ConfigureCablingInfoTableData(Shape shape, string labelText, string style, string charSize,bool isHeader = false)
        {
            shape.Text = labelText;
            shape.TextStyle = "Normal";
            shape.LineStyle = style;
            shape.FillStyle = style;
            shape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, 7).FormulaU = charSize;
            if (!isHeader)
            {
                shape.get_CellsSRC((short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, 6).FormulaU = "0";
                shape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, 0).FormulaU = "1 pt";
                shape.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowText, 1).FormulaU = "1 pt";
            }
        }
    }
}
