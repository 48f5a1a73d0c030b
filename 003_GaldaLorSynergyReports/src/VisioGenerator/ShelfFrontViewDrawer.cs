/*
 * Draws a disk shelf's front-view shape into a rack cabinet. DrawShape drops the stencil master
 * for the shelf model and stores the shelf number and a drive summary as shape properties. It then
 * labels the shape and hands it to the base class to position. The drive summary comes from
 * GetShelfDescription, which groups drives by part number so that a shelf holding several drive
 * types lists each type once. LabelShape writes cells on MyShape, so it depends on DrawShape
 * having assigned the dropped shape first.
 */
using System.Text;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.Util;
using System;
using System.Linq;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class ShelfFrontViewDrawer : FrontViewDrawer
    {

        readonly Shelf shelf;

        public ShelfFrontViewDrawer(Shelf shelf, Shape cabinet) : base (shelf, cabinet)
        {
            this.shelf = shelf;
        }

        public override void DrawShape(int positionInRack)
        {
            // Shelves with an unknown model or no drives are not drawn at all: MyShape stays
            // unassigned and no positioning happens.
            if (shelf.ShelfModelIfKnown == null || shelf.Drives.Count == 0)
            {
                return;
            }

            var shelfModel = shelf.ShelfModelIfKnown.ShelfName;
            var dskDescription = GetShelfDescription();
            var stencilName = VisioUtils.ConvertToVisioStencilFrontShelf(shelfModel);
            // The drop point (60, 48) is only a starting location; MoveShapeToCabinet moves the
            // shape into its rack slot afterwards.
            MyShape = CabinetShape.Drop(VisioEngine.DisksStencil.Masters.ItemU[stencilName], 60, 48); 
            // Both property writes share one undo scope, which EndUndoScope commits by passing
            // true.
            int scopeId = VisioEngine.VizApp.BeginUndoScope("Custom Properties");
            try
            {
                // Writes the shelf number as a quoted Visio string formula. If the master has no
                // such property cell, the error is swallowed and drawing continues, as it does for
                // the disk size below.
                MyShape.Cells["Prop.ShelfID.Value"].FormulaU = '\"' + string.Empty + shelf.Number + '\"' + string.Empty;
            }
            catch
            {
            }
            try
            {
                MyShape.Cells["Prop.DiskSize.Value"].FormulaU = "\"" + dskDescription + "\"";
            }
            catch
            {
            }
            VisioEngine.VizApp.EndUndoScope(scopeId, true);
            LabelShape(shelfModel);
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string shelfModel)
        {
            // DS4243, DS4246 and DS4486 shelves get the text control point placed much higher
            // (Height*4300) than other models (Height*2400).
            if (!shelfModel.Contains("DS4243") && !shelfModel.Contains("DS4246") && !shelfModel.Contains("DS4486") )
            {
                SetVisCtlY("Height*2400");
            }
            else
            {
                SetVisCtlY("Height*4300");
            }
            // Models whose name contains "AT" shift the label slightly left of centre.
            if(shelfModel.Contains("AT"))
            {
                SetVisCtlX("Width*0.48");
            }
            else
            {
                SetVisCtlX("Width*0.5");
            }
            // Text visibility is forced on so the label shows whatever the master's own setting
            // is.
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText].FormulaU = "FALSE";
            SetCharacterColor("1");
            SetCharacterSize("3 pt");
            var shelfDescription = GetShelfDescription();
            LabelStr(string.Format("Disk Type: {0}", shelfDescription), false);
            var shelfIdLine = string.Format("Shelf ID: {0}", shelf.Number); 
            // The shelf ID starts on a new line so it sits under the disk type.
            LabelStr(Environment.NewLine + shelfIdLine, true);
        }

        private void SetCharacterSize(string size)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize].FormulaU = size;
        }

        private void SetCharacterColor(string size)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterColor].FormulaU = size;
        }

        private void SetVisCtlY(string hight)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowFirst, (short)VisCellIndices.visCtlY].FormulaU = hight;
        }

        private void SetVisCtlX(string width)
        {
            MyShape.CellsSRC[(short)VisSectionIndices.visSectionControls, (short)VisRowIndices.visRowFirst, (short)VisCellIndices.visCtlX].FormulaU = width;
        }

        private bool IsMixedShelf()
        {
            // Drives without a known physical model are ignored. For part numbers A, A, B there
            // are two groups, so the shelf counts as mixed.
            var shelfModels = shelf.Drives.Where(dr => dr.PhysicalModelIfKnown != null)
                .GroupBy(dr => dr.PhysicalModelIfKnown.PartNumber).Count();
            return shelfModels > 1;
        }

        private string GetShelfDescription()
        {
            // All returns true for an empty drive list, so a shelf with no drives also gets
            // "Unknown drive".
            if (shelf.Drives.All(dr => dr.PhysicalModelIfKnown == null))
            {
                return "Unknown drive";
            }
            if (IsMixedShelf())
            {
                var sb = new StringBuilder();
                // Builds one display name per distinct part number, in the order each part number
                // first appears, separated by single spaces; Trim drops the trailing space.
                shelf.Drives.Where(dr => dr.PhysicalModelIfKnown != null)
                    .GroupBy(dr => dr.PhysicalModelIfKnown.PartNumber).ToList()
                    .ForEach(type =>
                    {
                        sb.AppendFormat("{0} ", type.FirstOrDefault().PhysicalModelIfKnown.GetDriveDisplayName(false));
                    });
                return sb.ToString().Trim();
            }
            // At this point every known drive shares one part number, so the first known drive
            // stands for the whole shelf.
            return shelf.Drives.Where(dr => dr.PhysicalModelIfKnown != null).FirstOrDefault().PhysicalModelIfKnown.GetDriveDisplayName(false);
        }
    }
}
