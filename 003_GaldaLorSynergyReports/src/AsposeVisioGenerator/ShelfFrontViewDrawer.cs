using System;
using System.Linq;
using System.Text;
using Aspose.Diagram;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    /// <summary>
    /// Base shape layer grid size 0.25 inch
    /// DS2246: 1 x Height (1 inch)
    /// DS14Mk2: 5 x Height (5 inches)
    /// </summary>
    public class ShelfFrontViewDrawer : FrontViewDrawer
    {
        /// <summary>
        /// Kept as the concrete Shelf because the base class is handed only the shelf as a generic
        /// rack item.
        /// </summary>
        private readonly Shelf shelf;

        public ShelfFrontViewDrawer(Shelf shelf, Shape cabinet)
            : base(shelf, cabinet)
        {
            this.shelf = shelf;
        }

        public override void DrawShape(int positionInRack)
        {
            // Shelves with no known model or no drives are skipped without drawing, so no shape is
            // added and MyShape stays unset for this drawer.
            if (shelf.ShelfModelIfKnown == null || shelf.Drives.Count == 0)
            {
                return;
            }

            var shelfModelName = shelf.ShelfModelIfKnown.ShelfName;
            var shelfDesc = GetShelfDescription();
            var vShelfModel = VisioUtils.ConvertToVisioStencilFrontShelf(shelfModelName);

            // create a shape and call it shapeShelf
            var shapeShelf = new Shape();

            // change the shape position in cabinet apperature
            shapeShelf.XForm.PinX.Value = 60;
            // 24 cabinet slots at half an inch per foot gives a pin Y of 48; MoveShapeToCabinet
            // later shifts the shape down to its slot.
            shapeShelf.XForm.PinY.Value = (24 * 2); // 24 = cabinet height, 1 slot at a time, * 2 because our scale is 1/2 inch per 1 foot

            // set the shape type to Rack Mounted
            Master theMasterToUse = new Master();
            // If no stencil master matches the name, theMasterToUse stays a blank Master and the
            // shape gets no master at all.
            foreach (Master master in VisioEngine.DisksStencil.Masters)
            {
                if (master.Name == vShelfModel)
                {
                    theMasterToUse = master;
                    shapeShelf.Master = theMasterToUse;
                    break;
                }
            }

            // add the Shelf stencil to Visio document if it does not exist
            bool found = false;
            // Masters are shared across the document, so a model already added by an earlier shelf
            // is not added again.
            foreach (Master master in VisioEngine.DocObj.Masters)
            {
                if (master.Name == vShelfModel)
                {
                    found = true;
                    break;
                }
            }
            Master mstr = new Master();
            if (!found)
            {
                // This runs even when no stencil master matched, and then looks up the blank
                // Master's ID.
                mstr = VisioEngine.DisksStencil.Masters.GetMaster(theMasterToUse.ID);
                VisioEngine.DocObj.Masters.Add(mstr);
            }

            // add shapeShelf into CabinetShape (in Visio Drawing)
            long cabID = CabinetShape.Shapes.Add(shapeShelf);

            // acquaire its ID for future use
            MyShape = CabinetShape.Shapes.GetShape(cabID);

            // Labeling
            LabelShape(shelfModelName);

            /// visitio drawing cabinet shape is initially set to position 42, 
            /// therefore only need to move down the Shelf slot to put in rack
            /// else condition is not needed
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string shelfModel)
        {
            // DS4243, DS4246 and DS4486 shelves place the label higher, at Height*4300 instead of
            // Height*2400.
            if (!shelfModel.Contains("DS4243")
                && !shelfModel.Contains("DS4246")
                && !shelfModel.Contains("DS4486"))
            {
                SetVisCtlY("Height*2400");
            }
            else
            {
                SetVisCtlY("Height*4300");
            }

            // Any model name containing "AT" moves the label slightly left of centre, to 0.48 of
            // the width.
            if (shelfModel.Contains("AT"))
            {
                SetVisCtlX("Width*0.48");
            }
            else
            {
                SetVisCtlX("Width*0.5");
            }

            // The text is hidden by default in the master, so it has to be switched on for the
            // label to show.
            MyShape.Misc.HideText.Ufe.F = "FALSE";

            SetCharacterColor("1"); // Black;
            SetCharacterSize("3 pt");

            // The label reads "Disk Type:" then the DiskSize property, then a new line with "Shelf
            // ID: " and the ShelfID property.
            LabelStr("Disk Type:", false);
            LabelProp("Prop.DiskSize", true);

            LabelStr(Environment.NewLine + "Shelf ID: ", true);
            LabelProp("Prop.ShelfID", true);
        }

        private void SetCharacterSize(string size)
        {
            MyShape.TextXForm.TxtHeight.Ufe.F = size;
        }

        private void SetCharacterColor(string size)
        {
        }

        /// <summary>
        /// Each call adds a new control row, so calling it twice leaves two Y controls on the
        /// shape.
        /// </summary>
        private void SetVisCtlY(string hight)
        {
            Control ctlY = new Control();
            ctlY.Y.Ufe.F = hight;
            MyShape.Controls.Add(ctlY);
        }

        private void SetVisCtlX(string width)
        {
            Control ctlX = new Control();
            ctlX.X.Ufe.F = width;
            MyShape.Controls.Add(ctlX);
        }

        private bool IsMixedShelf()
        {
            // Drives are grouped by part number, so a shelf counts as mixed only when two or more
            // distinct part numbers are present.
            return shelf.Drives.GroupBy(dr => dr.PhysicalModelIfKnown.PartNumber).Count() > 1;
        }

        private string GetShelfDescription()
        {
            if (IsMixedShelf())
            {
                var sb = new StringBuilder();
                // Builds one display name per part number, separated by spaces, with the trailing
                // space trimmed.
                shelf.Drives.GroupBy(dr => dr.PhysicalModelIfKnown.PartNumber)
                    .ToList()
                    .ForEach(type => sb.AppendFormat("{0} ", type.FirstOrDefault().PhysicalModelIfKnown.GetDriveDisplayName(false)));
                
                return sb.ToString().Trim();
            }
            
            // DrawShape returns early on an empty drive list, so FirstOrDefault here always finds
            // a drive when called from there.
            return shelf.Drives.FirstOrDefault().PhysicalModelIfKnown.GetDriveDisplayName(false);
        }
    }
}
