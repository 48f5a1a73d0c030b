/*
 * Draws one controller's front view inside a cabinet shape and labels it. DrawShape converts the
 * system's platform name into a master name and picks the FAS or V-series stencil by the name's
 * prefix. GetMaxShapeID supplies a page-wide unused ID for the new FAS shape. LabelShape writes
 * the hostname line from the shape's network-name property, and placement in the rack comes from
 * the inherited MoveShapeToCabinet.
 */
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
        /// cabinet only, as the shelf, switch and bridge drawers do. V-series platforms only check
        /// that a stencil exists and throw if it is missing. Both paths finish by moving the shape
        /// into the cabinet at positionInRack.
        /// </summary>
        public override void DrawShape(int positionInRack)
        {
            #region 加载Filer 的Stencil
            // The platform name chooses both the stencil family and, once converted, the master
            // name to search for.
            var tmpStencilModelName = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PlatformName;
            var tmpStencilFileName = VisioUtils.ConvertModelNameToFrontViewStencilName(tmpStencilModelName);

            // A platform name that starts with neither FAS nor V draws nothing here and only runs
            // the final move.
            if (tmpStencilModelName.StartsWith("FAS"))
            {
                var exist = false;
                Aspose.Diagram.Master master = null;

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

                // A missing FAS master is an error, so the master used to build the shape below is
                // never null.
                if (master == null)
                    throw new Exception("Cannot find stencil for controller model: " + tmpStencilModelName);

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

                // The ID is one more than the largest ID already used on the current page.
                long tmpMaxShapeId = 0;
                // Every top-level shape and all shapes nested inside it are scanned. Example:
                // top-level IDs 3 and 7, where 7 contains 12, give a new ID of 13.
                foreach (Aspose.Diagram.Shape s in VisioEngine.CurrentPageObj.Shapes)
                {
                    var tmpId = GetMaxShapeID(s);
                    if (tmpId > tmpMaxShapeId)
                        tmpMaxShapeId = tmpId;
                }
                var tmpControllerShape = new Aspose.Diagram.Shape {Master = master, ID = tmpMaxShapeId + 1};

                // The angle is bound by formula to the shape's begin and end points.
                tmpControllerShape.XForm.Angle.Ufe.F = "ATAN2(EndY-BeginY,EndX-BeginX)";

                CabinetShape.Shapes.Add(tmpControllerShape);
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

                // If no name matched, the lookup is made with ID 0; the exception below fires only
                // when GetMaster returns null.
                var tmpMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(tmpControllerId);

                if (tmpMaster == null)
                    throw new Exception("Cannot find stencil for controller model: " + tmpStencilModelName);
            }

            #endregion
            MoveShapeToCabinet(positionInRack); //定位Filer位置, 同时移动加入同一机框内的Shapes
        }

        /// <summary>
        /// The label reads "Hostname: " followed by the value of the shape's Prop.NetworkName
        /// property.
        /// </summary>
        public override void LabelShape(string hostname)
        {
            LabelStr("Hostname: ", false);
            LabelProp("Prop.NetworkName", true);
        }

        /// <summary>
        /// Recurses depth-first through grouped shapes and returns the largest ID in the subtree
        /// rooted at shape, shape itself included.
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
