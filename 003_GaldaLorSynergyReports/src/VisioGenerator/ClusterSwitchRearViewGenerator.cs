/*
 * Draws rear-view cabling pages for a cluster's supported switches. DoRearView checks the cluster,
 * opens the first page and calls VisioOutputClusterSwitchRear. That method pairs switches cabled
 * to each other, places each pair side by side and cables it in red, then places the unpaired
 * switches. Placement fills a grid of two rows of six per page, and reaching the thirteenth
 * position starts a new page through StartNewPage, which also resets the layout origins in
 * SetScale. SwitchShapes holds only the shapes on the current page, so cabling can only join
 * switches drawn on the same page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;


namespace GaldaLor.Synergy.Reports.VisioGenerator {

    public class ClusterSwitchRearViewGenerator {

        private Cluster Cluster { get; set; }
        private string ClusterName { get; set; }
        /// <summary>
        /// Layout origins filled by SetScale on every new page: HeadY is the y of the lower row
        /// (positions 1-6), YUpper the y of the upper row (positions 7-12), and Head1X the x of
        /// each row's first switch; StartX only seeds Head1X.
        /// </summary>
        private double StartX { get; set; }
        private double YUpper { get; set; }
        private long HeadY { get; set; }
        private double Head1X { get; set; }
        private int PageCount { get; set; }
        /// <summary>
        /// Shapes dropped on the current page, keyed by switch name; the map is cleared per page,
        /// and Add throws if two switches placed on one page share a name.
        /// </summary>
        private Dictionary<string, Shape> SwitchShapes { get; set; }
        /// <summary>
        /// Each key is a switch paired with the switch it is cabled to, stored in the direction
        /// first seen.
        /// </summary>
        private Dictionary<Switch, Switch> SwitchMapping { get; set; }
        private Project Project { get; set; }

        public ClusterSwitchRearViewGenerator(Cluster cluster) {
            Cluster = cluster;
            Project = VisioEngine.Project;
            PageCount = 0;
            SwitchShapes = new Dictionary<string, Shape>();
            SwitchMapping = new Dictionary<Switch, Switch>();
        }

        public void DoRearView() {
            // Returns without creating any page when there is no cluster, no storage system, or no
            // switch with a supported model name.
            if (Cluster == null) return;
            if (!Cluster.StorageSystems.Any()) return;
            if (!Cluster.Model.OfType<Switch>().Where(s => IsSupportedClusterSwitch(s)).Any()) return;
            ClusterName = Cluster.Name;
            PageCount = 0;
            StartNewPage(ClusterName, Project.Name);
            VisioOutputClusterSwitchRear();
        }

        public void StartNewPage(string clusterName, string projectName) {
            // Clearing the map means cable lookups only find switches dropped on the page being
            // started.
            SwitchShapes.Clear();
            // The first page name carries no index; later ones get the number of pages made so
            // far, so the second page is suffixed [1] while the second argument stays the same for
            // every page.
            if (PageCount == 0) VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cluster Switch Cabling Diagram for {0}", clusterName), string.Format("Cluster Switch Cabling Diagram for {0}", clusterName), projectName);
            else VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cluster Switch Cabling Diagram for {0} [{1}]", clusterName, PageCount), string.Format("Cluster Switch Cabling Diagram for {0}", clusterName), projectName);
            // SetScale must follow MakeNewPage because it writes to the new current page and
            // resets the layout origins.
            SetScale();
            PageCount++;
        }

        // Called to build the output

        public void VisioOutputClusterSwitchRear() {
            // Build the bidirectional mapping of switches that interconnect, and then remove any dependent relationships
            int switchCount = 1;
            // The query is lazy, so every use below re-runs the supported-model check over the
            // model.
            IEnumerable<Switch> switches = Cluster.Model.OfType<Switch>().Where(s => IsSupportedClusterSwitch(s));
            foreach (Switch swtch in switches) {
                if (swtch.IsSwitchCabledToSwitch()) {
                    Switch otherSwitch = null;
                    // If this switch is the head of any switch-to-switch cable, its partner is the
                    // tail of the first such cable whose tail is another switch; otherwise it is
                    // the head of the first switch-to-switch cable.
                    if (swtch.Cables.Where(cable => cable.Head.Controller is Switch && cable.Tail.Controller is Switch && cable.Head.Controller == swtch).Any()) {
                        otherSwitch = swtch.Cables.Where(cable => cable.Head.Controller is Switch && cable.Tail.Controller is Switch && !(cable.Tail.Controller == swtch)).FirstOrDefault().Tail.Controller as Switch;
                    }  else {
                        otherSwitch = swtch.Cables.Where(cable => cable.Head.Controller is Switch && cable.Tail.Controller is Switch).FirstOrDefault().Head.Controller as Switch;
                    }
                    // Only supported partners are kept, and a switch already recorded as a partner
                    // is skipped, so a pair A-B seen first from A is stored once as A to B and not
                    // again as B to A.
                    if (switches.Contains(otherSwitch) && !SwitchMapping.Values.ToList().Contains(swtch)) {
                        SwitchMapping.Add(swtch, otherSwitch);
                    }
                }
            }

            // Roll out the two pairs of switches connected to each other
            SwitchMapping.Keys.ToList().ForEach(entry => {
                // Position 13 starts a new page at position 1. Pairs start at odd positions 1, 3
                // ... 11, so a pair never splits across pages.
                if (switchCount - 12 == 1) {
                    StartNewPage(ClusterName, Project.Name);
                    switchCount = 1;
                }
                OutputClusterSwitchRear(entry, switchCount);
                switchCount++;
                OutputClusterSwitchRear(SwitchMapping[entry], switchCount);
                switchCount++;
                // Cabling runs only after both shapes of the pair are dropped, because it draws
                // only between shapes already in SwitchShapes.
                VisioClusterSwitchToSwitchCabling(entry);
            });

            // Spell out the rest of the switches
            IEnumerable<Switch> remainingSwitches = switches.Where(s => !SwitchMapping.Keys.ToList().Contains(s) && !SwitchMapping.Values.ToList().Contains(s));
            // Leftovers are supported switches on neither side of a pair, placed one per position
            // after the last pair.
            foreach (Switch swtch in remainingSwitches) {
                if ((switchCount - 12) == 1) {
                    StartNewPage(ClusterName, Project.Name);
                    switchCount = 1;
                    OutputClusterSwitchRear(swtch, switchCount);
                } else {
                    OutputClusterSwitchRear(swtch, switchCount);
                }
                switchCount++;
            }
        }

        private void OutputClusterSwitchRear(Switch swtch, int switchCount) {
            Shape switchShape = null;
            double boxX;
            double boxY = 0.0;
            // Positions 1-6 form the lower row and 7-12 the upper row, with columns 28 units
            // apart: position 3 gives x = 15 + 2*28 = 71 at y 40, and position 9 gives modVal 3,
            // the same x, at y 110.
            int modVal = (switchCount < 7) ? switchCount : switchCount - 6;

            if (modVal == 1) {
                boxX = Head1X;
            } else {
                boxX = Head1X + (modVal - 1) * 28;
            }

            boxY = (switchCount < 7) ? HeadY : YUpper;

            // Retrieve the corresponding visio stencil file
            string stencilFile = VisioUtils.ConvertToVisioStencilRearSwitch(swtch.SDSModelName);
            // With no stencil for the model, a message box reports it and no shape is added; the
            // caller still advances the position, so that slot stays empty and no cable reaches
            // this switch.
            if (string.IsNullOrEmpty(stencilFile)) {
                Interaction.MsgBox(string.Format("Cannot find visio stencil for switch model: {0}", swtch.SDSModelName));
                return;
            }

            switchShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.SwitchesStencil.Masters[stencilFile], boxX, boxY);
            SwitchShapes.Add(swtch.Name, switchShape);
            LabelSwitchRear(switchShape, swtch.Name);
        }

        private void VisioClusterSwitchToSwitchCabling(Switch sw) {
            Shape switchAShape = null, switchBShape = null;
            int switchPortCount = 0;
            // Walks every physical port of the switch, not only those facing its partner, so a
            // cable is also drawn to any other switch whose shape is already on this page.
            foreach (PhysicalPortBase port in sw.Ports.OfType<PhysicalPortBase>()) {
                Cable cable = port.GetCableAttachedToMe();
                // There may not be a cable/pair of switches
                if (cable != null && port.GetPortCabledWithMe().Controller is Switch) {
                    var switchPort = port.GetPortCabledWithMe();
                    SwitchShapes.TryGetValue(sw.Name, out switchAShape);
                    // The far switch is found by searching the whole model for the switch that
                    // owns the far port.
                    Switch switchB = Cluster.Model.OfType<Switch>().Where(swtch => swtch.Ports.Contains(switchPort)).FirstOrDefault();
                    SwitchShapes.TryGetValue(switchB.Name, out switchBShape);
                    if (switchAShape != null && switchBShape != null) {
                        // Connection cells are named Port plus the port identifier as an integer;
                        // an identifier of "3" gives Connections.Port3.
                        DrawCabling(switchAShape, string.Format("Connections.Port{0}", System.Convert.ToInt32(port.PortIdentifier)), switchBShape, string.Format("Connections.Port{0}", System.Convert.ToInt32(switchPort.PortIdentifier)), "Red");
                    }
                    switchPortCount++;
                }
            }
        }

        public void LabelSwitchRear(Shape switchShape, string switchName) {
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlY].FormulaU = "Height*0.967"; // This resizes the box that holds the text
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlX].FormulaU = "Width*1.07";
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionObject, 17, 5].FormulaU = "FALSE";
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, 0, 1].FormulaU = "0";
            switchShape.CellsSRC[(short)VisSectionIndices.visSectionParagraph, 0, 6].FormulaU = "0";
            // The label calls run in this order; the last two pass true to append a line feed
            // (character 10) and the product description field after the switch name.
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", false);
            VisioUtils.LabelString(switchShape, switchName, false);
            VisioUtils.LabelString(switchShape, $"{string.Empty}{Strings.Chr(10)}", true);
            VisioUtils.LabelProperty(switchShape, "Prop.ProductDescription", true);
        }

        public void DrawCabling(Shape sourceModuleShape, string sourceModuleConnectionPoint, Shape destModuleShape, string destModuleConnectionPoint, string color) {
            Shape cablingShapeObj = null;
            // The colour picks the connector master, and any colour other than Blue or Red uses
            // the orange one. The drop point (1, 5) is temporary, because gluing both ends moves
            // the connector.
            if (color == "Blue") {
                cablingShapeObj = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.ItemU[color + ".Jog Interconn"], 1, 5);
            } else if (color == "Red") {
                cablingShapeObj = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.ItemU["Red.Flexi Interconn"], 1, 5);
                // Only the red connector gets its control handle set, to the shape's width and 1.5
                // inches.
                cablingShapeObj.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlX].FormulaU = "Width";
                cablingShapeObj.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlY].FormulaU = "1.5in";
            } else {
                cablingShapeObj = VisioEngine.CurrentPageObj.Drop(VisioEngine.EssStencil.Masters.ItemU["OrangeJog Interconn"], 1, 5);
            }
            // Any failure while looking up or gluing either end, such as a connection cell the
            // switch master lacks, shows a message box and leaves the connector on the page partly
            // or wholly unglued.
            try {
                Cell beginPointOnJog = null;
                Cell connectionPointOnSourceModule = null;
                beginPointOnJog = cablingShapeObj.CellsU["BeginX"];
                connectionPointOnSourceModule = sourceModuleShape.CellsU[sourceModuleConnectionPoint];
                beginPointOnJog.GlueTo(connectionPointOnSourceModule);
                Cell endPointOnJog = null;
                Cell connectionPointOnDestModule = null;
                endPointOnJog = cablingShapeObj.CellsU["EndX"];
                connectionPointOnDestModule = destModuleShape.CellsU[destModuleConnectionPoint];
                endPointOnJog.GlueTo(connectionPointOnDestModule);
            } catch {
                Interaction.MsgBox("Unable to draw line because connection points are missing in the Visio Stencil.");
            }
            // Brought to front so the cable shows over the switch shapes.
            cablingShapeObj.BringToFront();
        }

        private bool IsSupportedClusterSwitch(Switch sw) {
            // A null model name is unsupported; otherwise the name must begin with one of five
            // fixed prefixes, compared case-sensitively.
            return (sw.SDSModelName != null &&
                (sw.SDSModelName.StartsWith("CN1601") ||
                sw.SDSModelName.StartsWith("CN1610") ||
                sw.SDSModelName.StartsWith("Nexus5010") ||
                sw.SDSModelName.StartsWith("Nexus5020") ||
                sw.SDSModelName.StartsWith("Nexus5596")));
        }

        public void SetScale() {
            // Fixes each page at 11 ft 4 in by 14 ft 8 in, with 0.75 in on paper per foot of
            // drawing; the row and column coordinates below are set for this page size.
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageHeight].FormulaU = "11 ft 4 in"; //Height
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageWidth].FormulaU = "14 ft 8 in"; //Width
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageScale].FormulaU = "0.75 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageDrawingScale].FormulaU = "1 ft";
            YUpper = 110;
            HeadY = 40;
            StartX = 15;
            Head1X = StartX;
        }


    }
}
