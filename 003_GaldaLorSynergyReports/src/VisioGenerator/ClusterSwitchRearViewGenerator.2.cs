/*
 * Draws rear views of a cluster's switches in Visio, with red connectors for switch-to-switch
 * cables. DoRearView checks that the cluster has storage systems and at least one supported switch
 * model, then starts the first page. StartNewPage sets the page up and, only when no output is
 * already running, runs VisioOutputClusterSwitchRear, which places supported switches cabled to
 * other switches on two rows of six slots and starts a further page after every twelve.
 * IsOutputting keeps that nested StartNewPage call from restarting the output. Cabling is drawn
 * after all switches are placed, using the SwitchShapes dictionary of the current page.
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
    public class ClusterSwitchRearViewGenerator
    {
        private Cluster Cluster { get; set; }

        private string ClusterName { get; set; }

        private double StartX { get; set; }

        private double YUpper { get; set; }

        /// <summary>
        /// Y of the first row of slots (1 to 6); YUpper holds the second row (7 to 12).
        /// </summary>
        private long HeadY { get; set; }

        private double Head1X { get; set; }

        /// <summary>
        /// Pages started so far; only page titles depend on it.
        /// </summary>
        private int PageCount { get; set; }

        /// <summary>
        /// True while VisioOutputClusterSwitchRear runs, so the page break inside it only opens a
        /// page.
        /// </summary>
        private bool IsOutputting { get; set; }

        /// <summary>
        /// Keyed by switch name and cleared on every new page, so it holds only the current page's
        /// shapes.
        /// </summary>
        private Dictionary<string, Shape> SwitchShapes { get; set; }

        private Project Project { get; set; }

        /// <summary>
        /// Project is read from VisioEngine here, so it must be set before construction.
        /// </summary>
        public ClusterSwitchRearViewGenerator(Cluster cluster)
        {
            Cluster = cluster;
            Project = VisioEngine.Project;
            PageCount = 0;
            SwitchShapes = new Dictionary<string, Shape>();
        }

        public void DoRearView()
        {
            // The check looks at any supported switch in the model, while output also needs
            // switch-to-switch cabling, so a page can be created that holds no switches.
            if (Cluster == null || !Cluster.StorageSystems.Any() || 
                Cluster.Model.OfType<Switch>().Where(s => IsSupportedClusterSwitch(s)).Any() == false)
            {
                return;
            }

            ClusterName = Cluster.Name;
            PageCount = 0;
            StartNewPage(ClusterName, Project.Name);
        }

        public void StartNewPage(string clusterName, string projectName)
        {
            SwitchShapes.Clear();

            if (PageCount == 0)
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cluster Switch Cabling Diagram for {0}", clusterName),
                           string.Format("Cluster Switch Cabling Diagram for {0}", clusterName), projectName);
            }
            else
            {
                // PageCount is incremented after the page is made, so the second page is titled
                // with [1].
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cluster Switch Cabling Diagram for {0} [{1}]", clusterName, PageCount),
                    string.Format("Cluster Switch Cabling Diagram for {0}", clusterName), projectName);
            }

            SetScale();
            PageCount++;
            // Without this guard the page break inside VisioOutputClusterSwitchRear would start
            // the whole output again from the first switch.
            if (!IsOutputting)
            {
                IsOutputting = true;
                try
                {
                    VisioOutputClusterSwitchRear();
                }
                finally
                {
                    // Reset in finally so a failed output does not leave later StartNewPage calls
                    // unable to draw.
                    IsOutputting = false;
                }
            }
        }

        /// <summary>
        /// This function visios the rear view output for the cluster switches
        /// </summary>
        public void VisioOutputClusterSwitchRear()
        {
            //Create a switch for each node in the cluster 
            int switchCount = 1;
            // The query is deferred, so each of the two loops below evaluates the filter again.
            var switches = Cluster.Model.OfType<Switch>().Where(s => s.IsSwitchCabledToSwitch() && IsSupportedClusterSwitch(s));
            foreach(var swtch in switches)
            {
                // Reached on the thirteenth switch of a page; the new page clears SwitchShapes and
                // the switch goes into slot 1.
                if (switchCount - 12 == 1)
                {
                    StartNewPage(ClusterName, Project.Name);
                    switchCount = 1;
                    OutputClusterSwitchRear(swtch, switchCount);
                }
                else
                {
                    OutputClusterSwitchRear(swtch, switchCount);
                }

                switchCount++;
            }

            //cable
            foreach (var swtch in switches)
            {
                // By now SwitchShapes holds only the last page's switches, so a link with an end
                // on an earlier page fails the null check and is not drawn.
                VisioClusterSwitchToSwitchCabling(swtch);
            }
        }

        /// <summary>
        /// This function draws the switch's rear view diagram
        /// </summary>
        /// <param name="swtch"></param>
        /// <param name="switchCount"></param>
        private void OutputClusterSwitchRear(Switch swtch, int switchCount)
        {
            Shape switchShape = null;
            double x;
            var y = 0d;

            //calculate for node location on a page.
            int modulo = (switchCount < 7 ? switchCount : switchCount - 6);
            if (modulo == 1)
            {
                x = Head1X;
            }
            else
            {
                x = Head1X + (modulo - 1) * 28;
            }
            // Example: switchCount 7 gives modulo 1, so x = Head1X = 15 and y = YUpper = 110;
            // switchCount 3 gives x = 71, y = 40.
            y = switchCount < 7 ? HeadY : YUpper;

            var visioMaster = VisioUtils.ConvertToVisioStencilRearSwitch(swtch.SDSModelName);
            if(string.IsNullOrEmpty(visioMaster))
            {
                Interaction.MsgBox(string.Format("Cannot find visio stencil for switch model: {0}",swtch.SDSModelName));
                // Only this switch is skipped; its slot stays empty and its links find no shape.
                return;
            }
            switchShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.SwitchesStencil.Masters[visioMaster], x, y);
            // Dictionary.Add throws if two switches on one page share a name.
            SwitchShapes.Add(swtch.Name, switchShape);
            LabelSwitchRear(switchShape, swtch.Name);
        }

        private void VisioClusterSwitchToSwitchCabling(Switch sw)
        {
            Shape clusterSwitch1 = null;
            Shape clusterSwitch2 = null;
            var jogOrange = 0;

            // Each link is seen from both switches, so it is drawn only from the switch whose name
            // sorts first.
            foreach (var port in sw.Ports.OfType<PhysicalPortBase>())
            {
                //dialog this port has a cable with the switch attached to it.
                var portCable = port.GetCableAttachedToMe();
                // Only ports whose cable ends on a switch port are considered; the far switch is
                // the one whose port list contains that port.
                if (portCable != null && port.GetPortCabledWithMe().Controller is Switch)
                {
                    var switchPort = port.GetPortCabledWithMe();
                
                    SwitchShapes.TryGetValue(sw.Name, out clusterSwitch1);

                    var targetSwitch = Cluster.Model.OfType<Switch>().Where(swtch => swtch.Ports.Contains(switchPort)).FirstOrDefault(); //connected switch

                    SwitchShapes.TryGetValue(targetSwitch.Name, out clusterSwitch2); //get the switch shape
                
                    // Example: for switches "A" and "B" the link is drawn only while handling "A";
                    // equal names give 0 and also pass.
                    if (clusterSwitch1 != null && clusterSwitch2 != null && string.CompareOrdinal(sw.Name, targetSwitch.Name) <= 0)
                    {
                        // Both connection points are named from the port identifier converted to
                        // an integer.
                        DrawCabling(clusterSwitch1, string.Format(@"Connections.Port{0}", Convert.ToInt32(port.PortIdentifier)), clusterSwitch2, string.Format(@"Connections.Port{0}", Convert.ToInt32(switchPort.PortIdentifier)), "Red");
                    }
                    jogOrange++; //imterleave Colored Cables
                }
            }
        }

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
        /// Drops a connector at (1, 5) and glues its begin and end to the two given cells. "Red"
        /// selects the flexible master and sets its first control row to X = Width, Y = 1.5in; any
        /// color other than "Blue" or "Red" uses the orange master.
        /// </summary>
        public void DrawCabling(Shape sourceModuleShape, string sourceModuleConnectionPoint, Shape destModuleShape, string destModuleConnectionPoint, string color)
        {
            Shape shape = null;
            if (color == "Blue")
            {
                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU(string.Format("{0}.Jog Interconn", color)), 1.0, 5.0);
            }
            else if(color == "Red")
            {
                shape = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.get_ItemU("Red.Flexi Interconn"), 1.0, 5.0);
                shape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, 0).FormulaU = "Width";
                shape.get_CellsSRC((short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowControl, 1).FormulaU = "1.5in";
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
                // A failed glue leaves the connector on the page, attached at most at its begin.
                Interaction.MsgBox("Unable to draw line because connection points are missing in the Visio Stencil.", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
            shape.BringToFront();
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

            // Layout positions are reset on every page so each page places switches in the same
            // slots.
            YUpper = 110;
            HeadY = 40;
            StartX = 15;
            Head1X = StartX;
        }
    }
}
