/*
 * Draws a network switch's front-view shape in a rack cabinet. The model name captured at
 * construction selects the stencil master, and the switch name becomes a shape property shown in
 * the label. The base class then moves the shape into its rack slot. Text placement and colour
 * depend on the model and on the rack height.
 */
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.Util;
using System;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class SwitchFrontViewDrawer : FrontViewDrawer
    {
        readonly Switch swtch;
        readonly string switchModel;

        public SwitchFrontViewDrawer(Switch swtch, Shape cabinet) : base (swtch, cabinet)
        {
            this.swtch = swtch;
            // The model name is read once here and reused for the stencil lookup and for label
            // styling.
            switchModel = this.swtch.SwitchModel.SDS_ModelName;
        }

        public override void DrawShape(int positionInRack)
        {
            var stencilName = VisioUtils.ConvertToVisioStencilFrontSwitch(switchModel);
            // A model with no stencil mapping aborts drawing with an exception. RunVisioOutput
            // catches it and shows it in a message box, so no diagram is saved.
            if (string.IsNullOrEmpty(stencilName))
            {
                throw new Exception("Cannot find visio stencil for switch model: "+switchModel);
            }

            MyShape = CabinetShape.Drop(VisioEngine.SwitchesStencil.Masters.ItemU[stencilName], 0, 0);
            LabelShape(swtch.Name);
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string switchName)
        {
            // The 9134, 9124 and 5600 models use Height*900 whatever their size. Otherwise a 1U
            // switch gets Height*1800 and taller ones get Height*2700.
            var height = "9134".Equals(switchModel) || "9124".Equals(switchModel) || "5600".Equals(switchModel) ? "Height*900" :
                         swtch.RackHeight == 1 ? "Height*1800" : "Height*2700";
            SetVisCtlY(height);
            SetVisCtlX("Width*0.5");
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText].FormulaU = "FALSE";
            // The character colour formula is "1" for 9134, 9124 and any model starting with 9148,
            // and "0" for all other models.
            SetCharacterColor("9134".Equals(switchModel) || "9124".Equals(switchModel) || switchModel.StartsWith("9148") ? "1" : "0");
            SetCharacterSize("5 pt");
            // The name is stored in Prop.NetworkDescription first because the second part of the
            // label displays that property rather than a literal string.
            MyShape.Cells["Prop.NetworkDescription.Value"].FormulaU = "\"" + switchName + "\"";
            LabelStr("Switch:", false);
            LabelProp("Prop.NetworkDescription", true);
        }

        private void SetCharacterSize(string size)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize].FormulaU = size;
        }

        private void SetCharacterColor(string color)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterColor].FormulaU = color;
        }

        private void SetVisCtlY(string hight)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowFirst, (short)VisCellIndices.visCtlY].FormulaU = hight;
        }

        private void SetVisCtlX(string width)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowFirst, (short)VisCellIndices.visCtlX].FormulaU = width;
        }
    }
}
