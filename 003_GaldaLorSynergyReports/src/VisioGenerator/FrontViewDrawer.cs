/*
 * Base for drawers that place one rack-mounted item into a cabinet shape. A subclass's DrawShape
 * drops its master into MyShape, labels it with LabelStr and LabelProp, and then calls
 * MoveShapeToCabinet. MyShape must be set before any protected helper runs.
 */
using System;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator {
    public abstract class FrontViewDrawer {
        protected IHaveRackPosition Object { get; private set; }
        protected Shape CabinetShape { get; private set; }
        protected Shape MyShape { get; set; }

        public FrontViewDrawer(IHaveRackPosition obj, Shape cabinet) {
            this.Object = obj;
            this.CabinetShape = cabinet;
        }

        public abstract void DrawShape(int positionInRack);

        public abstract void LabelShape(string name);

        protected void LabelStr(string str, bool append) {
            int startLabel = 0;
            int endLabel = 0;
            Characters fors = MyShape.Characters;
            // Appending starts the range at the current end of the text: with 10 characters
            // present, a 4-character string gives Begin 10 and End 14. Without append, the range
            // covers the first str.Length characters.
            if (append == true) startLabel = fors.CharCount;
            else startLabel = 0;
            endLabel = str.Length;
            fors.Begin = startLabel;
            fors.End = startLabel + endLabel;
            fors.Text = str;
        }

        protected void MoveShapeToCabinet(int slot) {
            // Each slot uses two consecutive cabinet connection rows starting at row 4: slot 1
            // glues to rows 4 and 5, and slot 3 to rows 8 and 9.
            short x1 = (short)((slot - 1) * 2 + 4);
            short y1 = (short)((slot - 1) * 2 + 5);
            int undoScopeId = VisioEngine.VizApp.BeginUndoScope("Move shape to cabinet");
            Cell shapePointX = null;
            Cell cabinetPointX = null;
            shapePointX = MyShape.CellsU["BeginX"];
            cabinetPointX = CabinetShape.CellsSRC[(short)VisSectionIndices.visSectionConnectionPts, x1, 0];
            shapePointX.GlueTo(cabinetPointX);
            shapePointX = MyShape.CellsU["EndX"];
            cabinetPointX = CabinetShape.CellsSRC[(short)VisSectionIndices.visSectionConnectionPts, y1, 0];
            shapePointX.GlueTo(cabinetPointX);
            VisioEngine.VizApp.EndUndoScope(undoScopeId, true);
        }

        protected void LabelProp(string propname, bool append) {
            int startLabel = 0;
            int endLabel = 0;
            string propertyValue = null;
            Characters fors = null;
            fors = MyShape.Characters;
            if (append == true) startLabel = fors.CharCount;
            else startLabel = 0;
            // The current value only sets the range length; AddCustomFieldU then inserts a field
            // showing the named property, so the label follows later changes to it.
            propertyValue = MyShape[propname + ".Value"][string.Empty];
            endLabel = propertyValue.Length;
            fors.Begin = startLabel;
            fors.End = startLabel + endLabel;
            fors.AddCustomFieldU(propname, 0);
        }
    }
}
