using System;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class ControllerFrontViewDrawer : FrontViewDrawer
    {
        private readonly Controller controller;

        public ControllerFrontViewDrawer(Controller controller, Aspose.Diagram.Shape cabinet) :
            base(controller, cabinet)
        {
            this.controller = controller;
        }

        /// <summary>
        /// FAS platforms copy their master into the document once, then add the shape under the
        /// cabinet and on the current page. V-series platforms only check that a stencil exists and
        /// throw if it is missing. Both paths finish by moving the shape into the cabinet at
        /// positionInRack.
        /// </summary>
        public override void DrawShape(int positionInRack)
        {
            #region 加载Filer 的Stencil
            var tmpStencilModelName = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PlatformName;
            var tmpStencilFileName = VisioUtils.ConvertModelNameToFrontViewStencilName(tmpStencilModelName);

            if (tmpStencilModelName.StartsWith("FAS"))
            {
                var exist = false;
                var master = new Aspose.Diagram.Master();

                foreach (Aspose.Diagram.Master m in VisioEngine.FASStencil.Masters)
                {
                    if (m.Name != tmpStencilFileName)
                    {
                        continue;
                    }

                    master = m;
                    break;
                }

                foreach (Aspose.Diagram.Master m in VisioEngine.DocObj.Masters)
                {
                    if (m.Name != tmpStencilFileName)
                    {
                        continue;
                    }

                    exist = true;
                    break;
                }

                var masterDoc = new Aspose.Diagram.Master();

                if (!exist)
                {
                    masterDoc = VisioEngine.FASStencil.Masters.GetMaster(master.ID);
                    VisioEngine.DocObj.Masters.Add(masterDoc);
                }

                if (!VisioUtils.NeedSingleChassis(controller.StorageSystem))
                {
                    var tmpControllerName = controller.Name;
                }
                else
                {
                    var tmpSystemName = controller.StorageSystem.GetStorageSystemName();
                }

                MoveShapeToCabinet(positionInRack); //定位Filer位置, 同时移动加入同一机框内的Shapes

                // The ID is offset by 1000 plus the current millisecond, so two shapes created
                // within the same millisecond get the same ID.
                var tmpControllerShape = new Aspose.Diagram.Shape {Master = master, ID = 1000 + DateTime.Now.Millisecond};

                // This formula aligns the shape's angle with the line from its begin point to its
                // end point.
                tmpControllerShape.XForm.Angle.Ufe.F = "ATAN2(EndY-BeginY,EndX-BeginX)";

                CabinetShape.Shapes.Add(tmpControllerShape);
                VisioEngine.CurrentPageObj.Shapes.Add(tmpControllerShape);
                VisioEngine.CurrentPageObj.Shapes.Add(CabinetShape);
                // The page index is the last page, so the shape lands on the page most recently
                // created.
                VisioEngine.DocObj.AddShape(tmpControllerShape, master.Name, VisioEngine.DocObj.Pages.Count - 1);
            }
            else if (tmpStencilModelName.StartsWith("V"))
            {
                var tmpControllerId = 0;

                foreach (Aspose.Diagram.Master m in VisioEngine.VSeriesStencil.Masters)
                {
                    if (m.Name != tmpStencilFileName)
                        continue;

                    tmpControllerId = m.ID;
                    break;
                }

                var tmpMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(tmpControllerId);

                if (tmpMaster == null)
                    throw new Exception("Cannot find stencil for controller model: " + tmpStencilModelName);
            }

            #endregion
            MoveShapeToCabinet(positionInRack); //定位Filer位置, 同时移动加入同一机框内的Shapes
        }

        public override void LabelShape(string hostname)
        {
            LabelStr("Hostname: ", false);
            LabelProp("Prop.NetworkName", true);
        }

        /// <summary>
        /// Walks the nested shapes recursively and returns the largest ID found, including the
        /// shape's own ID.
        /// </summary>
        private long GetMaxShapeID(Aspose.Diagram.Shape shape)
        {
            var maxID = shape.ID;
            foreach (Aspose.Diagram.Shape temp in shape.Shapes)
            {
                var tmpID = GetMaxShapeID(temp);
                if (tmpID > maxID)
                {
                    maxID = tmpID;
                }
            }
            return maxID;
        }
    }
}
