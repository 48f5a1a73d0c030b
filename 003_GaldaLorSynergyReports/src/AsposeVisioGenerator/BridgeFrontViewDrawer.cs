namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    using System;
    using Aspose.Diagram;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// Bridge Equipment, for front view
    /// </summary>
    public class BridgeFrontViewDrawer : FrontViewDrawer
    {
        private readonly Bridge bridge;

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeFrontViewDrawer" /> class.
        /// </summary>
        /// <param name="bridge">Bridge</param>
        /// <param name="cabinet">Cabinet shape</param>
        public BridgeFrontViewDrawer(Bridge bridge, Shape cabinet)
            : base(bridge, cabinet)
        {
            this.bridge = bridge;
        }

        /// <summary>
        /// Put a bridge shape on/in the cabinet at given slot
        /// </summary>
        /// <param name="positionInRack">slot, 1-48</param>
        public override void DrawShape(int positionInRack)
        {
            // This is the name of the bridge model ...we have to translate it to a shape name
            // in the Visio stencil to find the correct shape to use in the drawing.
            string bridgeModel = bridge.SwitchModelIfKnown.SDS_ModelName;
            // Only bridge models with a known stencil mapping can be drawn; an unmapped model
            // throws instead of drawing a blank shape.
            string switchNameInStencil = VisioUtils.ConvertToVisioStencilFrontATTOBridge(bridgeModel);
            if (string.IsNullOrEmpty(switchNameInStencil))
            {
                throw new Exception("Cannot find visio stencil for bridge model: " + bridgeModel);
            }

            // need master to instantiate a shape
            Master switchMaster = new Master();
            foreach (Master master in VisioEngine.BridgesStencil.Masters)
            {
                if (master.Name == switchNameInStencil)
                {
                    switchMaster = master;
                    break;
                }
            }

            // see if that master has already been used on this diagram...
            bool foundMasterAlready = false;
            // A master is copied into the document only once, so repeated bridges of the same
            // model reuse a single document master.
            foreach (Master existingMaster in VisioEngine.DocObj.Masters)
            {
                if (existingMaster.Name == switchNameInStencil)
                {
                    // found that master already defined in the document
                    foundMasterAlready = true;
                    break;
                }
            }

            // ...and use it if found, otherwise copy it from the stencil into the document
            Master newMaster = new Master();
            if (!foundMasterAlready)
            {
                // defining it here brings it into the drawing as a master
                newMaster = VisioEngine.BridgesStencil.Masters.GetMaster(switchMaster.ID);
                VisioEngine.DocObj.Masters.Add(newMaster);
            }

            Shape switchShape = new Shape();
            // The pin is set at the origin; MoveShapeToCabinet is responsible for the final
            // position.
            switchShape.XForm.PinX.Value = 0;
            switchShape.XForm.PinY.Value = 0;
            switchShape.Master = switchMaster;

            #region get the shape as a Shape object so we can do some things with it
            // Adding returns an ID. The stored shape is fetched back from the cabinet collection,
            // so later edits apply to the placed shape.
            long id = CabinetShape.Shapes.Add(switchShape);

            // Define it here so we can query it's properties later
            MyShape = CabinetShape.Shapes.GetShape(id);
            #endregion

            this.LabelShape(this.bridge.Name);
            this.MoveShapeToCabinet(positionInRack);
        }

        /// <summary>
        /// Assigns name/label to the Visio Shape.  
        /// </summary>
        /// <param name="switchName">Textual Name of device.</param>
        public override void LabelShape(string switchName)
        {
            // Text control points are formulas on the shape size: Y at Height*1800, X centred at
            // Width*0.5.
            this.SetVisCtlY("Height*1800");
            this.SetVisCtlX("Width*0.5");
            // Master text may be hidden, so the label is forced visible.
            this.MyShape.Misc.HideText.Ufe.F = "FALSE";
            this.SetCharacterColor("1");
            this.SetCharacterSize("5 pt");
            this.LabelStr("Bridge:", false);
            this.LabelProp("Prop.NetworkDescription", true);
        }

        private void SetCharacterSize(string size)
        {
            this.MyShape.TextXForm.TxtHeight.Ufe.F = size;
        }

        private void SetCharacterColor(string size)
        {
        }

        private void SetVisCtlY(string hight)
        {
            Control myControl = new Control();
            myControl.Y.Ufe.F = hight;
            this.MyShape.Controls.Add(myControl);
        }

        private void SetVisCtlX(string width)
        {
            Control myControl = new Control();
            myControl.X.Ufe.F = width;
            this.MyShape.Controls.Add(myControl);
        }
    }
}
