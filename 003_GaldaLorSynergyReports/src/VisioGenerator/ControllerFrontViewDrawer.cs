/*
 * Draws one controller in front view. The platform model name's leading letters pick the stencil
 * document, and the matching master is dropped into the cabinet. The shape is then labelled with a
 * hostname field and glued into the given rack slot. The hostname is the storage system name when
 * a single chassis is needed, otherwise the controller's own name.
 */
using System;
using GaldaLor.Synergy.Model.Things;
using Microsoft.Office.Interop.Visio;

namespace GaldaLor.Synergy.Reports.VisioGenerator {
    public class ControllerFrontViewDrawer : FrontViewDrawer {

        private readonly Controller controller;

        public ControllerFrontViewDrawer(Controller controller, Microsoft.Office.Interop.Visio.Shape cabinet) : base(controller, cabinet) {
            this.controller = controller;
        }

        public override void DrawShape(int positionInRack) {
            string modelName = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PlatformName;
            string stencilFile = VisioUtils.ConvertModelNameToFrontViewStencilName(modelName);
            Document doc = null;
            // Three model-name prefixes select the stencil document; a name matching none leaves
            // doc null.
            if (modelName.StartsWith("FAS")) doc = VisioEngine.FASStencil;
            else if (modelName.StartsWith("V")) doc = VisioEngine.VSeriesStencil;
            else if (modelName.StartsWith("E")) doc = VisioEngine.ESeriesStencil;

            if (doc == null || doc.Masters.ItemU[stencilFile] == null) throw new Exception("Cannot find stencil for controller model: " + modelName);

            // Dropped at the cabinet's origin; MoveShapeToCabinet later glues it to its slot.
            MyShape = CabinetShape.Drop(doc.Masters.ItemU[stencilFile], 0, 0);

            // Use the chassis name if there is a single chassis
            var controllerName = VisioUtils.NeedSingleChassis(controller.StorageSystem) ? controller.StorageSystem.GetStorageSystemName() : controller.Name;

            LabelShape(controllerName);
            // Moving comes last, after the shape exists and its label is set.
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string hostname) {
            // Position and size the text box.
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlY].FormulaU = "Height*2400"; // This resizes the box that holds the text
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlX].FormulaU = "Width*0.5";
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionObject, 17, 5].FormulaU = "FALSE";

            // Specify default formatting for all text in the box: set the text color.
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, 0, (short)VisCellIndices.visCharacterColor].FormulaU = "1";

            MyShape.CellsSRC[(short)VisSectionIndices.visSectionObject, 11, 5].FormulaU = "1";
            // The hostname is written as a quoted string formula into Prop.NetworkName before
            // LabelProp reads that value's length.
            MyShape.Cells["Prop.NetworkName.Value"].FormulaU = $"\"{hostname}\"";

            // Resulting text is "Hostname: " followed by a field that shows Prop.NetworkName.
            LabelStr("Hostname: ", false);
            LabelProp("Prop.NetworkName", true);
        }

    }
}
