/*
 * The Aspose.Diagram form of VisioGenerator.VisioUtils: pages with their title block, page scales,
 * cabinets, containers and labels drawn on VisioEngine.CurrentPageObj without Visio. Shapes are
 * added by master name (the master copied from its stencil into the document first, as the
 * drawers do); ShapeSheet cells are set as formulas (Ufe.F) in the same units the interop engine
 * writes. The stencil names and model look-ups need no drawing and are VisioGenerator.VisioUtils'.
 */
using System;
using System.Linq;
using Aspose.Diagram;
using GaldaLor.Synergy.Model.Things;
using InteropVisioUtils = GaldaLor.Synergy.Reports.VisioGenerator.VisioUtils;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public static class VisioUtils
    {
        internal static Page MakeNewPage(string tabname, string title, string project)
        {
            // The page is added to the document's pages, named, and then given its title block.
            Page newpage = new Page();
            newpage.Name = tabname;
            VisioEngine.PagesObj.Add(newpage);
            VisioUtils.MakeBorder(newpage, project, title);
            return newpage;
        }

        public static void MakeBorder(Page obj, string project, string title)
        {
            // The title block shows the project and the page title, as its first two properties do
            // in the interop engine.
            Shape myshape = AddShape(obj, VisioEngine.EssStencil, "Small Title min margin", 62.4, 50.4);
            myshape.Text.Value.Add(new Txt(string.Format("{0}{1}{2}", project, Environment.NewLine, title)));
        }

        public static Shape MakeCabinet(double x, double y)
        {
            Shape myShape = AddShape(VisioEngine.CurrentPageObj, VisioEngine.CabStencil, "42U Cabinet", x, y);
            myShape.Misc.HideText.Ufe.F = "FALSE";
            return myShape;
        }

        public static void ChangeScaleFor8Cabinets()
        {
            SetPageScale("18 ft 8 in", "11 ft 4 in", "0.5 in", "1 ft");
        }

        public static void ChangeScaleFor7Cabinets()
        {
            SetPageScale("16 ft 8 in", "11 ft 4 in", "0.5 in", "1 ft");
        }

        public static void ChangeScaleTo12inchPerFoot()
        {
            SetPageScale("22 ft", "17 ft", "0.5 in", "1 ft");
        }

        public static void ChangeScaleTo34inchPerFoot()
        {
            SetPageScale("14 ft 8 in", "11 ft 4 in", "0.75 in", "1 ft");
        }

        public static void ChangeScaleTo1inchPerFoot()
        {
            SetPageScale("11 ft", "8 ft 6 in", "1 in", "1 ft");
        }

        public static void LabelString(Shape myShape, string str, bool append)
        {
            // Appending keeps the shape's text and adds str after it; otherwise str replaces it.
            if (!append)
            {
                myShape.Text.Value.Clear();
            }
            myShape.Text.Value.Add(new Txt(str));
        }

        public static void LabelProperty(Shape myShape, string propName, bool append)
        {
            // The interop engine inserts a field showing the property's value. These shapes carry
            // no property values, so the field shows nothing: only a non-appending label clears
            // the text, as the field would replace it.
            if (!append)
            {
                myShape.Text.Value.Clear();
            }
        }

        public static Shape DrawContainer(Shape parentShape, double x1, double y1, double x2, double y2, string label, string color, [System.Runtime.InteropServices.Optional] string rounding,
            [System.Runtime.InteropServices.Optional] string fontsize, [System.Runtime.InteropServices.Optional] string fontColor)
        {
            double beginX = 0;
            double beginY = 0;
            // The corners are relative to the parent's lower-left corner when a parent is given
            // (its pin is its centre); without one they are page coordinates.
            if (parentShape != null)
            {
                beginX = parentShape.XForm.PinX.Value - parentShape.XForm.Width.Value / 2;
                beginY = parentShape.XForm.PinY.Value - parentShape.XForm.Height.Value / 2;
            }

            Shape shape = DrawRectangle(beginX + x1, beginY + y1, beginX + x2, beginY + y2);
            shape.Line.Rounding.Ufe.F = rounding;
            shape.Text.Value.Add(new Txt(label));
            if (!string.IsNullOrEmpty(color))
            {
                shape.FillStyle.Name = color;
            }
            return shape;
        }

        public static Shape DrawContainer(double x1, double y1, double x2, double y2, string label, string color)
        {
            Shape shape = DrawRectangle(x1, y1, x2, y2);
            shape.Line.Rounding.Ufe.F = "1in";
            shape.FillStyle.Name = color;
            shape.Text.Value.Add(new Txt(label));
            return shape;
        }

        public static void LabelContainer(double x, double y, double w, double h, string justify, string boldText, string normalText, [System.Runtime.InteropServices.Optional] string fontSize)
        {
            // The rectangle hangs down from y; "Text Only" leaves just the label.
            Shape shape = DrawRectangle(x, y, x + w, y - h);
            shape.FillStyle.Name = "Text Only";
            shape.LineStyle.Name = "Text Only";
            shape.Text.Value.Add(new Txt(boldText + normalText));
        }

        public static double GetVolumeHeight(int lunCount)
        {
            return InteropVisioUtils.GetVolumeHeight(lunCount);
        }

        public static object ConvertDisplayValueToAppropriateUnit(object size)
        {
            return InteropVisioUtils.ConvertDisplayValueToAppropriateUnit(size);
        }

        public static string GetShelfModuleConnectionPointStr(string shelfModel, ShelfModuleConnectionPoint connectionPoint)
        {
            return InteropVisioUtils.GetShelfModuleConnectionPointStr(shelfModel, (VisioGenerator.ShelfModuleConnectionPoint)connectionPoint);
        }

        public static string GetShelfModuleControllerName(Stack stack, string moduleSlot)
        {
            return InteropVisioUtils.GetShelfModuleControllerName(stack, moduleSlot);
        }

        public static string GetShelfModulePortName(Stack stack, string moduleSlot)
        {
            return InteropVisioUtils.GetShelfModulePortName(stack, moduleSlot);
        }

        public static int GetShelfModuleControllerSlot(Stack stack, string moduleSlot)
        {
            return InteropVisioUtils.GetShelfModuleControllerSlot(stack, moduleSlot);
        }

        public static PhysicalBlockPort GetPort(Stack stack, string moduleSlot)
        {
            return InteropVisioUtils.GetPort(stack, moduleSlot);
        }

        public static bool NeedSingleChassis(StorageSystem system)
        {
            return InteropVisioUtils.NeedSingleChassis(system);
        }

        public static string ConvertToVisioStencilPartNumberForPCICard(string partNumber)
        {
            return InteropVisioUtils.ConvertToVisioStencilPartNumberForPCICard(partNumber);
        }

        public static string ConvertToVisioStencilFrontShelf(string shelfName)
        {
            return InteropVisioUtils.ConvertToVisioStencilFrontShelf(shelfName);
        }

        public static string ConvertToVisioStencilRearShelf(string shelfName, object driveType = null)
        {
            return InteropVisioUtils.ConvertToVisioStencilRearShelf(shelfName, driveType);
        }

        public static string ConvertModelNameToFrontViewStencilName(string model)
        {
            return InteropVisioUtils.ConvertModelNameToFrontViewStencilName(model);
        }

        public static string ConvertModelNameToChassisRearStencilName(string modelName)
        {
            return InteropVisioUtils.ConvertModelNameToChassisRearStencilName(modelName);
        }

        public static string ConvertModelNameToHeadRearContainerStencilName(string modelName)
        {
            return InteropVisioUtils.ConvertModelNameToHeadRearContainerStencilName(modelName);
        }

        public static string ConvertModelNameToHeadRearViewStencilName(string modelName)
        {
            return InteropVisioUtils.ConvertModelNameToHeadRearViewStencilName(modelName);
        }

        public static string ConvertToVisioStencilFrontSwitch(string switchName)
        {
            return InteropVisioUtils.ConvertToVisioStencilFrontSwitch(switchName);
        }

        public static string ConvertToVisioStencilRearSwitch(string switchName)
        {
            return InteropVisioUtils.ConvertToVisioStencilRearSwitch(switchName);
        }

        public static string ConvertToVisioStencilFrontATTOBridge(string bridgeName)
        {
            return InteropVisioUtils.ConvertToVisioStencilFrontATTOBridge(bridgeName);
        }

        public static string ConvertToVisioStencilRearATTOBridge(string bridgeName)
        {
            return InteropVisioUtils.ConvertToVisioStencilRearATTOBridge(bridgeName);
        }

        private static void SetPageScale(string pageWidth, string pageHeight, string pageScale, string drawingScale)
        {
            PageProps props = VisioEngine.CurrentPageObj.PageSheet.PageProps;
            props.PageWidth.Ufe.F = pageWidth;
            props.PageHeight.Ufe.F = pageHeight;
            props.PageScale.Ufe.F = pageScale;
            props.DrawingScale.Ufe.F = drawingScale;
        }

        private static Shape DrawRectangle(double x1, double y1, double x2, double y2)
        {
            return AddShape(VisioEngine.CurrentPageObj, VisioEngine.BasicStencil, "Rectangle",
                (x1 + x2) / 2, (y1 + y2) / 2, Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }

        /// <summary>
        /// Copies the stencil's master into the document once, then adds a shape of it to the
        /// page at the pin (with the size, when given).
        /// </summary>
        private static Shape AddShape(Page page, Diagram stencil, string masterName, double pinX, double pinY, double width = 0, double height = 0)
        {
            Master master = stencil == null ? null : stencil.Masters.Cast<Master>().FirstOrDefault(m => m.Name == masterName);
            if (master != null && !VisioEngine.DocObj.Masters.Cast<Master>().Any(m => m.Name == masterName))
            {
                VisioEngine.DocObj.Masters.Add(master);
            }
            long id = width > 0 || height > 0
                ? page.AddShape(pinX, pinY, width, height, masterName)
                : page.AddShape(pinX, pinY, masterName);
            return page.Shapes.GetShape(id);
        }
    }
}
