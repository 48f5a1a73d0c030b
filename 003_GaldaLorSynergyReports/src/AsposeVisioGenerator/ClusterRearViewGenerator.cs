/*
 * Draws a cluster's rear-view cabling diagram onto one or more pages. DoRearView resets the page
 * counter and opens the first page. Each StartNewPage clears the three shape dictionaries, resets
 * the layout fields and places up to two cluster switches into SwitchShapes. VisioOutputSystemRear
 * then walks every controller, draws it through FilerRearViewDrawer (which fills ControllerShapes
 * and PCICardShapes) and right after draws its cables to the switches. The dictionaries are
 * emptied per page, so cable lookups only see shapes on the current page; a controller must be
 * drawn after its page's switches and before its own cabling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class ClusterRearViewGenerator
    {
        private Cluster Cluster { get; set; }
        private string ClusterName { get; set; }
        /// <summary>
        /// Layout origin in diagram units, set by SetScale whenever a page starts: HeadY is the y
        /// of the lower node row, YUpper the y of the upper row, Head1X the x of the first slot in
        /// either row.
        /// </summary>
        private double StartX { get; set; }
        private double YUpper { get; set; }
        private long HeadY { get; set; }
        private double Head1X { get; set; }

        /// <summary>
        /// Pages already created for this cluster; it decides the page-name suffix and is reset by
        /// DoRearView.
        /// </summary>
        private int PageCount { get; set; }
        /// <summary>
        /// Shapes on the current page, keyed by controller name, by "controller:slot" for PCI cards
        /// and by switch name; StartNewPage empties all three.
        /// </summary>
        private Dictionary<string, Aspose.Diagram.Shape> ControllerShapes { get; set; }
        private Dictionary<string, Aspose.Diagram.Shape> PCICardShapes { get; set; }
        private Dictionary<string, Aspose.Diagram.Shape> SwitchShapes { get; set; }
        private MyPortfolio.Model.Project Project { get; set; }

        public ClusterRearViewGenerator(Cluster cluster)
        {
            Cluster = cluster;
            // The project is read from VisioEngine once, so its name is whatever the engine held
            // when this generator was built.
            Project = VisioEngine.Project;
            PageCount = 0;

            ControllerShapes = new Dictionary<string, Aspose.Diagram.Shape>();
            PCICardShapes = new Dictionary<string, Aspose.Diagram.Shape>();
            SwitchShapes = new Dictionary<string, Aspose.Diagram.Shape>();
        }

        public void DoRearView()
        {
            // A missing cluster, or one with no storage systems, produces no page at all.
            if (Cluster == null || !Cluster.StorageSystems.Any())
            {
                return;
            }

            ClusterName = Cluster.Name;
            PageCount = 0;

            StartNewPage(ClusterName, Project.Name);
            VisioOutputSystemRear();
        }

        //创建新的页面
        public void StartNewPage(string clusterName, string projectName)
        {
            ControllerShapes.Clear();
            PCICardShapes.Clear();
            SwitchShapes.Clear();

            // The first page has no suffix. Later pages carry the count of pages made before them,
            // because PageCount is incremented only after naming, so the second page is "Cabling
            // Diagram for X [1]".
            if (PageCount == 0)
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0}", clusterName),
                    string.Format("Cabling Diagram for {0}", clusterName), projectName);
            }
            else
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0} [{1}]", clusterName, PageCount),
                    string.Format("Cabling Diagram for {0}", clusterName), projectName);
            }

            // SetScale must run before the switches are placed and before any node is drawn, since
            // both read the layout fields.
            SetScale();

            PageCount++;

            VisioClusterSwitchRear();
        }

        //输出整体机器配线图
        public void VisioOutputSystemRear()
        {
            // nodeCount is the 1-based slot on the current page: slots 1 to 6 fill the lower row
            // and 7 to 12 the upper row.
            var nodeCount = 1;

            foreach (var system in Cluster.StorageSystems)
            {
                var controllers = system.Controllers.ToList();
                controllers.ForEach(controller =>
                {
                    // Only the first controller of a system counts as the non-partner.
                    var isPartner = system.Controllers.ElementAt(0) != controller;
                    // In a single-enclosure system the first controller does not advance the slot,
                    // so both controllers share one slot; in any other system each controller
                    // takes its own slot.
                    var skip = system.IsSingleEnclosure() && !isPartner;
                    // Slot 13 means the page is full. A new page with fresh switches is started
                    // and the controller goes to slot 1, so the thirteenth slotted controller
                    // opens page two.
                    if (nodeCount - 12 == 1)
                    {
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

                    if (skip == false)
                        nodeCount++;
                });
            }
        }

        private void OutputNodeRear(Controller controller, int nodeCount, bool isPartner)
        {
            double headX = 0;
            double headY = 0;

            // Slots 7 to 12 reuse the column positions of 1 to 6. Example: nodeCount 8 gives
            // nodeIdx 2, headX 15 + 28 = 43 and headY YUpper = 110; nodeCount 3 gives headX 71 and
            // headY 40.
            var nodeIdx = nodeCount < 7 ? nodeCount : nodeCount - 6;
            if (nodeIdx == 1)
            {
                headX = Head1X;                    
            }
            else
            {
                headX = Head1X + (nodeIdx - 1) * 28;
            }

            headY = nodeCount < 7 ? HeadY : YUpper;

            // The drawer adds the controller shape to ControllerShapes and exposes its card
            // shapes, which are merged below; when a key already exists the earlier shape is kept.
            var drawer = new FilerRearViewDrawer(controller, isPartner);
            drawer.DrawFilerRearView(ControllerShapes, headX, headY);

            foreach (var item in drawer.PCICardShapes)
            {
                if (!PCICardShapes.ContainsKey(item.Key))
                    PCICardShapes.Add(item.Key, item.Value);
            }
        }

        //定位cluster switch位置
        private void VisioClusterSwitchRear()
        {
            Aspose.Diagram.Shape tmpSwitchShape = null;
            double switchX;
            var switchY = 0d;
            string switchShapeName = null;
            var switchIdx = 1;

            // Only switches with no Site and a supported model are drawn, sorted by name. Distinct
            // compares switch objects, so two different objects with the same name would make
            // SwitchShapes.Add throw.
            var clusterSwitches = Cluster.StorageSystems
                        .SelectMany(system => system.Switches)
                        .Where(sw => sw.Site == null && IsSupportedClusterSwitch(sw))
                        .OrderBy(sw => sw.Name)
                        .Distinct()
                        .ToList();

            foreach (var clusterSwitch in clusterSwitches)
            {
                #region Step1: Output Cluster Switch

                if (switchIdx > 2) //一个rear view 只支持两个交换机
                {
                    break;
                }

                //交换机定位
                switchX = switchIdx == 1 ? 58 : 108;
                // The first switch sits at x 58 and the second at x 108, both at y 80, between the
                // lower node row at 40 and the upper row at 110.
                switchY = 80;

                //查找交换机外形Stemcil
                switchShapeName = VisioUtils.ConvertToVisioStencilRearSwitch(clusterSwitch.SDSModelName);
                // With no stencil name, a message box is shown and no further switch is placed on
                // this page. Cables to that switch are then skipped, because its shape is never
                // added to SwitchShapes.
                if (string.IsNullOrEmpty(switchShapeName))
                {
                    Microsoft.VisualBasic.Interaction.MsgBox(
                        string.Format("Cannot find visio stencil for switch model: {0}", clusterSwitch.SDSModelName),
                        Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                    break;
                }

                var masterCs = new Aspose.Diagram.Master();
                long shapeIDCs = 0;

                foreach (Aspose.Diagram.Master m in VisioEngine.SwitchesStencil.Masters)
                {
                    if (m.Name != switchShapeName)
                    {
                        continue;
                    }

                    masterCs = m;
                    break;
                }

                // The master is copied into the document only when the document holds none of that
                // name, so later switches and pages reuse one copy.
                var masterExistCs = false;
                foreach (Aspose.Diagram.Master m in VisioEngine.DocObj.Masters)
                {
                    if (m.Name != switchShapeName)
                    {
                        continue;
                    }

                    masterExistCs = true;
                    break;
                }

                var masterDocCs = new Aspose.Diagram.Master();

                if (!masterExistCs)
                {
                    masterDocCs = VisioEngine.SwitchesStencil.Masters.GetMaster(masterCs.ID);
                    VisioEngine.DocObj.Masters.Add(masterDocCs);
                }

                // AddShape places the shape by master name and returns its ID, which is then used
                // to fetch the shape object for labelling and lookup.
                shapeIDCs = VisioEngine.CurrentPageObj.AddShape(switchX, switchY, masterCs.Name);
                tmpSwitchShape = VisioEngine.CurrentPageObj.Shapes.GetShape(shapeIDCs);

                SwitchShapes.Add(clusterSwitch.Name, tmpSwitchShape);

                LabelSwitchRear(tmpSwitchShape, clusterSwitch.Name);
                
                switchIdx++;
                #endregion
            }
        }

        //输出Node中port和交换机port之间的线
        private void VisioClusterSwitchToNodeCabling(Controller controller)
        {
            Aspose.Diagram.Shape tmpSwitchShape = null;
            Aspose.Diagram.Shape tmpControllerShape = null;
            // cableSeen counts this controller's switch-cabled ports in port order: the first gets
            // an orange cable and every later one blue. It rises even when a shape is missing, so
            // colours stay tied to port order.
            var cableSeen = 0;

            foreach (var nodePort in controller.Ports.OfType<PhysicalPortBase>())
            {
                #region Step2: Cabling Switch and Node
                var cableToNodePort = nodePort.GetCableAttachedToMe();

                // An RDMA port is skipped; the controller's remaining ports are still cabled.
                if (nodePort.Type.HasFlag(PortType.FCVI))
                    continue;

                // Only ports whose cable ends on a switch are drawn; ports with no cable or cabled
                // elsewhere are passed over.
                if (cableToNodePort != null && nodePort.GetPortCabledWithMe().Controller is Switch)
                {
                    var switchPort = nodePort.GetPortCabledWithMe();

                    ControllerShapes.TryGetValue(controller.Name, out tmpControllerShape);

                    var portNum = nodePort.Card.Slot;
                    // The switch that owns the far port is found in the cluster model by port
                    // membership, and its shape is then looked up by name.
                    var sw = Cluster.Model.OfType<Switch>().Where(s => s.Ports.Contains(switchPort)).FirstOrDefault();
                    
                    SwitchShapes.TryGetValue(sw.Name, out tmpSwitchShape);

                    // Nothing is drawn unless both the switch shape and the controller shape are
                    // on this page. The switch side always uses the numeric port identifier, so
                    // identifier "3" becomes Connections.Port3.
                    if (tmpSwitchShape != null && tmpControllerShape != null)
                    {                        
                        // An onboard port is joined on the controller shape by its lower-cased
                        // name: a port named e0A uses Connections.Port_e0a.
                        if (portNum == 0) //onboard port
                        {
                            DrawCabling(tmpSwitchShape, 
                                string.Format("Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)), 
                                tmpControllerShape,
                                string.Format("Connections.Port_{0}", nodePort.Name.ToLower()), cableSeen == 0 ? "Orange" : "Blue");
                        }
                        else
                        {
                            // A card port is joined on its card shape, found under
                            // "controller:slot" (for example "node1:2"), by PortIdentifier rather
                            // than by name.
                            PCICardShapes.TryGetValue(string.Format("{0}:{1}", controller.Name, portNum), out tmpControllerShape);
                            DrawCabling(tmpSwitchShape,
                                string.Format("Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)),
                                tmpControllerShape,
                                string.Format("Connections.Port_{0}", nodePort.PortIdentifier), cableSeen == 0 ? "Orange" : "Blue");
                        }
                    }

                    cableSeen++;
                }

                #endregion
            }
        }

        /// <summary>
        /// The four calls build the label text in this order: product description, switch name, a
        /// line feed (Chr(10)), then the product description again.
        /// </summary>
        public void LabelSwitchRear(Aspose.Diagram.Shape switchShape, string switchName)
        {
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", false);
            VisioUtils.LabelString(switchShape, switchName, false);
            VisioUtils.LabelString(switchShape, string.Empty + Microsoft.VisualBasic.Strings.Chr(10), true);
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", true);
        }

        /// <summary>
        /// Only "Blue" selects the Blue.Jog Interconn master; any other colour, Orange included,
        /// selects OrangeJog Interconn. In both branches the master is copied into the document
        /// once, the shape is dropped at page point (1, 5) and brought to the front.
        /// </summary>
        public void DrawCabling(Aspose.Diagram.Shape sourceModuleShape, string sourceModuleConnectionPoint, Aspose.Diagram.Shape destModuleShape, string destModuleConnectionPoint, string color)
        {
            Aspose.Diagram.Shape tmpCabling = null;
            var btoCabling = new Aspose.Diagram.Master();
            long shapeIDCs1 = 0;
            var masterExist = false;

            if (color == "Blue")
            {
                foreach (Aspose.Diagram.Master m in VisioEngine.EssStencil.Masters)
                {
                    if (m.Name == string.Format("{0}.Jog Interconn", color))
                    {
                        btoCabling = m;
                        break;
                    }
                }

                foreach (Aspose.Diagram.Master m in VisioEngine.DocObj.Masters)
                {
                    if (m.Name == string.Format("{0}.Jog Interconn", color))
                    {
                        masterExist = true;
                        break;
                    }
                }

                var masterDoc = new Aspose.Diagram.Master();
                if (!masterExist)
                {
                    masterDoc = VisioEngine.EssStencil.Masters.GetMaster(btoCabling.ID);
                    VisioEngine.DocObj.Masters.Add(masterDoc);
                }

                shapeIDCs1 = VisioEngine.CurrentPageObj.AddShape(1, 5, btoCabling.Name);
                tmpCabling = VisioEngine.CurrentPageObj.Shapes.GetShape(shapeIDCs1);
            }
            else
            {
                foreach (Aspose.Diagram.Master m in VisioEngine.EssStencil.Masters)
                {
                    if (m.Name == "OrangeJog Interconn")
                    {
                        btoCabling = m;
                        break;
                    }
                }

                foreach (Aspose.Diagram.Master m in VisioEngine.DocObj.Masters)
                {
                    if (m.Name == "OrangeJog Interconn")
                    {
                        masterExist = true;
                        break;
                    }
                }

                var masterDoc = new Aspose.Diagram.Master();
                if (!masterExist)
                {
                    masterDoc = VisioEngine.EssStencil.Masters.GetMaster(btoCabling.ID);
                    VisioEngine.DocObj.Masters.Add(masterDoc);
                }

                shapeIDCs1 = VisioEngine.CurrentPageObj.AddShape(1, 5, btoCabling.Name);
                tmpCabling = VisioEngine.CurrentPageObj.Shapes.GetShape(shapeIDCs1);
            }

            tmpCabling.BringToFront();
        }

        public Data.DM.PlatformModelRow GetPlatform(Controller controller)
        {
            return controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
        }

        /// <summary>
        /// Model names are matched by prefix, so any variant of the listed families qualifies. A
        /// null model name is rejected before any prefix test.
        /// </summary>
        private bool IsSupportedClusterSwitch(Switch sw)
        {
            return sw.SDSModelName != null &&
                (sw.SDSModelName.StartsWith("CN1601") ||
                    sw.SDSModelName.StartsWith("CN1610") ||
                    sw.SDSModelName.StartsWith("Nexus5010") ||
                    sw.SDSModelName.StartsWith("Nexus5020") ||
                    sw.SDSModelName.StartsWith("Nexus5596"));
        }

        /// <summary>
        /// Runs for every new page, so all pages share the same node and switch layout.
        /// </summary>
        public void SetScale() {
            YUpper = 110;
            HeadY = 40;
            StartX = 15;            
            Head1X = StartX;
        }
    }
}
