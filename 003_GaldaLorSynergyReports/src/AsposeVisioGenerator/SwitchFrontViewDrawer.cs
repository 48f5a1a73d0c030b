using System;
using Aspose.Diagram;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class SwitchFrontViewDrawer : FrontViewDrawer
    {
        readonly Switch swtch;
        readonly string switchModel;

        public SwitchFrontViewDrawer(Switch swtch, Shape cabinet)
            : base(swtch, cabinet)
        {
            this.swtch = swtch;
            // The model name is read once at construction and drives both the stencil lookup and
            // the label rules.
            this.switchModel = swtch.SwitchModel.SDS_ModelName;
        }

        /// <summary>
        /// Base shape layer grid size 0.25 inch
        /// Switch: 1 x Height (1 inch)
        /// </summary>
        public override void DrawShape(int positionInRack)
        {
            // translate partNumber to switch model
            var vSwitchModel = VisioUtils.ConvertToVisioStencilFrontSwitch(switchModel);

            // An unmapped switch model aborts the whole drawing; RunVisioOutput catches this and
            // shows it in a message box.
            if (string.IsNullOrEmpty(vSwitchModel))
            {
                throw new Exception("Cannot find visio stencil for switch model: " + switchModel);
            }
            
            // create a shape and call it shapeShelf
            var shapeSwitch = new Shape();

            // change the shape position in cabinet apperature
            shapeSwitch.XForm.PinX.Value = 0;
            shapeSwitch.XForm.PinY.Value = 0;

            // set the shape type to Rack Mounted
            Master theMasterToUse = new Master();
            // Unlike the shelf drawer, this searches the switches stencil; a missing name leaves
            // the shape without a master.
            foreach (Master master in VisioEngine.SwitchesStencil.Masters)
            {
                if (master.Name == vSwitchModel)
                {
                    theMasterToUse = master;
                    shapeSwitch.Master = theMasterToUse;
                    break;
                }
            }

            // add the Shelf stencil to Visio document if it does not exist
            bool found = false;
            // The master is added to the document once per name, however many switches of that
            // model are drawn.
            foreach (Master master in VisioEngine.DocObj.Masters)
            {
                if (master.Name == vSwitchModel)
                {
                    found = true;
                    break;
                }
            }
            Master mstr = new Master();
            if (!found)
            {
                mstr = VisioEngine.SwitchesStencil.Masters.GetMaster(theMasterToUse.ID);
                VisioEngine.DocObj.Masters.Add(mstr);
            }

            // add shapeShelf into CabinetShape (in Visio Drawing)
            long cabID = CabinetShape.Shapes.Add(shapeSwitch);

            // acquaire its ID for future use
            MyShape = CabinetShape.Shapes.GetShape(cabID);

            LabelShape(swtch.Name);
            // visitio drawing cabinet shape is initially set to position 42, 
            // therefore only need to move down the Shelf slot to put in rack
            // else condition is not needed
            MoveShapeToCabinet(positionInRack);
        }

        public override void LabelShape(string switchName)
        {
            string hight;

            // Models 9134, 9124 and 5600 use Height*900. Other switches use Height*1800 for 1U and
            // Height*2700 for any other rack height.
            if ("9134".Equals(switchModel) || "9124".Equals(switchModel) || "5600".Equals(switchModel))
            {
                hight = "Height*900";
            }
            else
            {
                hight = swtch.RackHeight == 1 ? "Height*1800" : "Height*2700";
            }

            SetVisCtlY(hight);
            SetVisCtlX("Width*0.5");

            MyShape.Misc.HideText.Ufe.F = "FALSE";

            // The colour is worked out but has no effect, because SetCharacterColor has an empty
            // body.
            string color = "9134".Equals(switchModel) || "9124".Equals(switchModel) || switchModel.StartsWith("9148") ? "1" : "0"; // Black or Rainbow
            SetCharacterColor(color);
            SetCharacterSize("5 pt");

            LabelStr("Switch:", false);
            LabelProp("Prop.NetworkDescription", true);
        }

        private void SetCharacterSize(string size)
        {
            MyShape.TextXForm.TxtHeight.Ufe.F = size;
        }

        private void SetCharacterColor(string color)
        {
        }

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
    }
}
