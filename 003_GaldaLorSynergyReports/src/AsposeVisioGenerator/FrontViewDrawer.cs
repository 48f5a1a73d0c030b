namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    using Aspose.Diagram;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// Equipment, for front view
    /// </summary>
    public abstract class FrontViewDrawer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrontViewDrawer" /> class.
        /// </summary>
        /// <param name="obj">Device -> IHaveRackPosition</param>
        /// <param name="cabinet">Cabinet for Device shape</param>
        public FrontViewDrawer(IHaveRackPosition obj, Shape cabinet)
        {
            this.Object = obj;
            // Every device is placed inside a cabinet shape, which becomes the parent of the
            // device shape.
            this.CabinetShape = cabinet; // all devices need to be in a cabinet
        }

        /// <summary>
        /// Gets Device IHaveRackPosition.
        /// </summary>
        protected IHaveRackPosition Object { get; private set; }

        /// <summary>
        /// Gets Device's Cabinet shape.
        /// </summary>
        protected Shape CabinetShape { get; private set; }

        /// <summary>
        /// Gets or sets Device shape.
        /// </summary>
        protected Shape MyShape { get; set; }

        /// <summary>
        /// Put a Device shape on/in the cabinet at given slot
        /// </summary>
        /// <param name="positionInRack">slot, 1-48</param>
        public abstract void DrawShape(int positionInRack);

        /// <summary>
        /// Label the device
        /// </summary>
        /// <param name="name">name</param>
        public abstract void LabelShape(string name);

        /// <summary>
        /// Add a String to the currently selected assets shape.
        /// </summary>
        /// <param name="str">String to append to the collection.</param>
        /// <param name="append">True to append.</param>
        protected void LabelStr(string str, bool append)
        {
            // When append is true, the text starts after the existing characters; otherwise it
            // replaces the label from the start.
            CharCollection charCollection = this.MyShape.Chars;
            int start;
            if (append)
            {
                start = charCollection.Count;
            }
            else
            {
                start = 0;
            }

            int end = start + str.Length;
        }

        /// <summary>
        /// Move Device shape to cabinet
        /// </summary>
        /// <param name="slot">slot position</param>
        protected void MoveShapeToCabinet(int slot)
        {
        }

        /// <summary>
        /// label the device
        /// </summary>
        /// <param name="propname">name</param>
        /// <param name="append">append to previous label</param>
        protected void LabelProp(string propname, bool append)
        {
            // The property text is held in strprop before it is measured for the character range.
            // These shapes carry no property values (see VisioUtils.LabelProperty), so it is empty.
            string strprop = string.Empty;
            CharCollection charCollection = null;
            charCollection = this.MyShape.Chars;
            int start;
            if (append)
            {
                start = charCollection.Count;
            }
            else
            {
                start = 0;
            }

            int end = start + strprop.Length;
        }
    }
}
