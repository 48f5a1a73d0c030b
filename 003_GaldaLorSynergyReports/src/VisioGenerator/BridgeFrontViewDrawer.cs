/*
 * Draws one bridge in front view. The bridge's switch model name selects a master in the bridge
 * stencil, which is dropped into the cabinet. The shape is labelled "Bridge:" followed by a field
 * showing the bridge name, then glued to the given rack slot. The private setters each write one
 * formula into row 0 of the controls or character section.
 */
using GaldaLor.Synergy.Model.Things;
using System;
using Microsoft.Office.Interop.Visio;

namespace GaldaLor.Synergy.Reports.VisioGenerator {
    public class BridgeFrontViewDrawer : FrontViewDrawer {

        private readonly Bridge bridge;

        public BridgeFrontViewDrawer(Bridge bridge, Microsoft.Office.Interop.Visio.Shape cabinet) : base(bridge, cabinet) {
            this.bridge = bridge;
        }

        public override void DrawShape(int positionInRack) {
            string modelName = bridge.SwitchModelIfKnown.SDS_ModelName;
            string stencilFile = VisioUtils.ConvertToVisioStencilFrontATTOBridge(modelName);
            // An empty stencil name throws, naming the model, before anything is dropped.
            if (string.IsNullOrEmpty(stencilFile)) throw new Exception("Cannot find visio stencil for bridge model: " + modelName);
            // Dropped at the cabinet's origin; MoveShapeToCabinet then glues it to its slot.
            MyShape = CabinetShape.Drop(VisioEngine.BridgesStencil.Masters.ItemU[stencilFile], 0, 0);
            LabelShape(bridge.Name);
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string switchName) {
            // Position and size the text box.
            this.SetVisCtlY("Height*1800");
            this.SetVisCtlX("Width*0.5");
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionObject, 17, 5].FormulaU = "FALSE";

            // Specify default formatting for all text in the box: set the text color.
            this.SetCharacterColor("1");

            // Make the text letters smaller
            this.SetCharacterSize("5 pt");

            // Specify the contents of custom property in shape
            MyShape.Cells["Prop.NetworkDescription.Value"].FormulaU = $"\"{switchName}\"";
            // Writes "Bridge:" over the start of the text, then appends a field for
            // Prop.NetworkDescription, which was just set to the bridge name; no space separates
            // the two.
            LabelStr("Bridge:", false);
            LabelProp("Prop.NetworkDescription", true);
        }

        private void SetCharacterSize(string size) {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, 0, (short)VisCellIndices.visCharacterSize].FormulaU = size;
        }

        private void SetCharacterColor(string size) {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, 0, (short)VisCellIndices.visCharacterColor].FormulaU = size;
        }

        private void SetVisCtlY(string hight) {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlY].FormulaU = hight;
        }
        private void SetVisCtlX(string width) {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, 0, (short)VisCellIndices.visCtlX].FormulaU = width;
        }


    }
}
