/*
 * Static helpers that build a Visio drawing through the shared VisioEngine objects. They add
 * bordered pages, drop cabinets, rewrite page-sheet cells, draw and label rectangles, and parse
 * inch and foot formulas. They also map hardware model, shelf, switch, bridge and PCI card names
 * to stencil master names, look up stack ports and pick a display unit for sizes. Most drawing
 * methods act on VisioEngine.CurrentPageObj rather than on a page argument, so callers must make
 * the target page current first. The name-mapping methods draw nothing; they only build strings
 * that callers use as master names.
 */
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public static class VisioUtils
    {
        public const double MaxY = 192f;
        public const double MinY = 20f;
        public const long VolumeColumns = 3;
        public const long VolumeSpacing = 1;
        public const double LunMarginTop = 0.5f;
        public const double LunMarginBottom = 0.4;
        public const double LunMarginLeft = 0;
        public const double LunMarginRight = 0;
        /// <summary>
        /// GetVolumeHeight stacks LunHeight once per LUN and adds LunMarginTop and LunMarginBottom
        /// once per volume.
        /// </summary>
        public const double LunHeight = 2.8;
        public const double TextHeight = 2;
        /// <summary>
        /// VolumeWidth and VolW hold the same value, 72.
        /// </summary>
        public const double VolumeWidth = 72;
        public const double VolW = 72;
        public const double FMCStartX = 6;
        public const double FMCStartY = 12.5f;

        /// <summary>
        /// Adds a page to VisioEngine.PagesObj, names it tabname and draws the title border on it.
        /// The new page is not made current, so a caller who then uses the CurrentPageObj-based
        /// helpers must switch pages itself.
        /// </summary>
        internal static Page MakeNewPage(string tabname, string title, string project)
        {
            //Create the new page.
            Page newpage = null;
            newpage = VisioEngine.PagesObj.Add();
            newpage.Name = tabname;
            // The border goes on the page passed in, not on the current page, so this works before
            // the new page becomes current.
            VisioUtils.MakeBorder(newpage, project, title);
            return newpage;
        }

        /// <summary>
        /// Drops the title block master at a fixed position and fills its first three custom
        /// property rows. Row 0 gets the project, row 1 the title and row 2 the literal 1. A null
        /// project becomes an empty string, but title must be non-null because Replace is called on
        /// it directly.
        /// </summary>
        public static void MakeBorder(Page obj, string project, string title)
        {
            Shape myshape = null;
            Int16 i = 0;
            myshape = obj.Drop(VisioEngine.EssStencil.Masters.ItemU["Small Title min margin"], 62.4, 50.4);
            // The undo scope opens after the drop, so it holds only the three property writes, and
            // it is committed with true at the end.
            var UndoScopeID = VisioEngine.VizApp.BeginUndoScope("Custom Properties");

            i = 0;
            // Each value is wrapped in quotes with inner quotes doubled, turning it into a Visio
            // string formula. For example, the project name A"B becomes the formula "A""B".
            myshape.CellsSRC[(short)VisSectionIndices.visSectionProp, (short)i, 0].FormulaU = string.Format("\"{0}\"", (project ?? string.Empty).Replace("\"", "\"\""));
            i = 1;
            myshape.CellsSRC[(short)VisSectionIndices.visSectionProp, (short)i, 0].FormulaU = string.Format("\"{0}\"", title.Replace("\"", "\"\""));
            i = 2;
            myshape.CellsSRC[(short)VisSectionIndices.visSectionProp, (short)i, 0].FormulaU = "\"1\"";

            VisioEngine.VizApp.EndUndoScope(UndoScopeID, true);
        }

        /// <summary>
        /// Drops the 42U cabinet master on the current page at (x, y) and appends the cabinet
        /// number to its text. For cabinet 3 the appended text is " 3".
        /// </summary>
        public static Shape MakeCabinet(double x, double y, long cabinetNumber)
        {
            Shape myShape = null;
            myShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.CabStencil.Masters.ItemU["42U Cabinet"], x, y);
            // Clears the hide-text flag so that the appended number is visible.
            myShape.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowMisc, (short)VisCellIndices.visHideText].FormulaU = "FALSE";
            // append is true, so the number follows any text the master already carries instead of
            // replacing it.
            VisioUtils.LabelString(myShape, string.Format(" {0}", cabinetNumber), true);
            return myShape;
        }

        public static void ChangeScaleFor8Cabinets()
        {
            // Writes four cells of row 10 in the current page's object section. The 7-cabinet
            // variant differs only in the cell 0 value, 16 ft 8 in against 18 ft 8 in.
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)1].FormulaU = "11 ft 4 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)0].FormulaU = "18 ft 8 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)4].FormulaU = "0.5 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)5].FormulaU = "1 ft";
        }

        public static void ChangeScaleFor7Cabinets()
        {
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)1].FormulaU = "11 ft 4 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)0].FormulaU = "16 ft 8 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)4].FormulaU = "0.5 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)10, (short)5].FormulaU = "1 ft";
        }

        public static void ChangeScaleTo12inchPerFoot()
        {
            // Raw section index 1 addresses the same object section as
            // VisSectionIndices.visSectionObject in the cabinet variants. Cells 0, 1, 4 and 5 of
            // row 10 are written in the same way.
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 1].FormulaU = "17 ft";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 0].FormulaU = "22 ft";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 4].FormulaU = "0.5 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 5].FormulaU = "1 ft";
        }

        public static void ChangeScaleTo34inchPerFoot()
        {
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 1].FormulaU = "11 ft 4 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 0].FormulaU = "14 ft 8 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 4].FormulaU = "0.75 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 5].FormulaU = "1 ft";
        }

        public static void ChangeScaleTo1inchPerFoot()
        {
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 1].FormulaU = "8 ft 6 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 0].FormulaU = "11 ft";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 4].FormulaU = "1 in";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 5].FormulaU = "1 ft";
        }

        public static void ChangeToA4()
        {
            // Writes only cells 0, 1 and 6 of row 10, so cells 4 and 5 keep whatever a scale
            // method set before.
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 0].FormulaU = "23.385826771654 ft";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 1].FormulaU = "16.535433070866 ft";
            VisioEngine.CurrentPageObj.PageSheet.CellsSRC[1, 10, 6].FormulaU = "5";
        }

        /// <summary>
        /// Writes str into the shape's text through its Characters range. With append, the range
        /// starts at the current character count, so str is added after the existing text.
        /// Otherwise the range starts at index 0.
        /// </summary>
        public static void LabelString(Shape myShape, string str, bool append)
        {
            var Beg = 0;
            int End;
            var Chars = myShape.Characters;
            if (append)
            {
                //Find where we're starting
                Beg = Chars.CharCount;
            }
            else
            {
                Beg = 0;
            }
            //Find where we're ending
            End = str.Length;
            // Begin and End must be set before Text, because assigning Text replaces whatever
            // range they select.
            Chars.Begin = Beg;
            Chars.End = Beg + End;
            Chars.Text = str;
        }

        /// <summary>
        /// Inserts a text field bound to the cell named by propName instead of literal text. The
        /// current value is read only to size the character range that the field replaces.
        /// </summary>
        public static void LabelProperty(Shape myShape, string propName, bool append)
        {
            var Beg = 0;
            int End;
            var Chars = myShape.Characters;
            if (append)
            {
                //Find where we're starting
                Beg = Chars.CharCount;
            }
            else
            {
                Beg = 0;
            }
            // The default indexer looks up the cell named propName plus ".Value", so propName must
            // be a full cell-name prefix that exists on the shape.
            var text = myShape[$"{propName}.Value"].get_ResultStrU(string.Empty);
            //Find where we're ending
            End = text.Length;
            Chars.Begin = Beg;
            Chars.End = Beg + End;
            // The field formula is propName itself, so the displayed text follows later changes to
            // that cell. It uses the general number format without units.
            Chars.AddCustomFieldU(propName, (short)VisFieldFormats.visFmtNumGenNoUnits);
        }

        /// <summary>
        /// Strips at most one suffix from a model name, trying the rules in a fixed order and
        /// stopping at the first that matches. For example, FAS3240AE loses AE and becomes FAS3240,
        /// and X-Y becomes X. A name starting with FAS2240 keeps its hyphen. An empty string
        /// matches no rule and is returned unchanged.
        /// </summary>
        public static string ConvertToVisioStencilModelName(string modelName)
        {
            var length = modelName.Length;
            // The two-letter suffixes HA and AE are tested before the single letters, so AE is not
            // reduced to a trailing A strip.
            if (modelName.EndsWith("HA"))
            {
                modelName = modelName.Remove(length - 2, 2);
            }
            else if (modelName.EndsWith("AE"))
            {
                modelName = modelName.Remove(length - 2, 2);
            }
            else if (modelName.EndsWith("C") | modelName.EndsWith("c"))
            {
                modelName = modelName.Remove(length - 1, 1);
            }
            else if (modelName.EndsWith("E"))
            {
                modelName = modelName.Remove(length - 1, 1);
            }
            else if (modelName.EndsWith("A"))
            {
                modelName = modelName.Remove(length - 1, 1);
            }
            else if (modelName.Contains("-") && !modelName.StartsWith("FAS2240"))
            {
                // Everything from the first hyphen onward is dropped, so A-B-C becomes A.
                var index = modelName.IndexOf("-");
                modelName = modelName.Substring(0, index);
            }

            return modelName;
        }

        public static string GetShelfModuleConnectionPointStr(string shelfModel, ShelfModuleConnectionPoint connectionPoint)
        {
            // Shelf names containing any of the four SAS models get the SASIn and SASOut
            // connection names; every other shelf gets LoopIn and LoopOut. Connection points other
            // than InPort and OutPort yield an empty string.
            if (shelfModel.Contains("DS4243") || shelfModel.Contains("DS2246") || shelfModel.Contains("DS4246") || shelfModel.Contains("DS4486"))
            {
                switch (connectionPoint)
                {
                    case ShelfModuleConnectionPoint.InPort:
                        return "Connections.SASIn";

                    case ShelfModuleConnectionPoint.OutPort:
                        return "Connections.SASOut";

                    default:
                        return string.Empty;
                }
            }
            else
            {
                switch (connectionPoint)
                {
                    case ShelfModuleConnectionPoint.InPort:
                        return "Connections.LoopIn";

                    case ShelfModuleConnectionPoint.OutPort:
                        return "Connections.LoopOut";

                    default:
                        return string.Empty;
                }
            }
        }

        public static string GetShelfModuleControllerName(Stack stack, string moduleSlot)
        {
            PhysicalPortBase port = null;
            // Uses the same slot mapping as GetPort: InA and A share the channel A input, InB and
            // B share the channel B input. Matching is case-sensitive.
            switch (moduleSlot)
            {
                case "InA":
                case "A":
                    port = stack.ChannelAIn;
                    break;

                case "InB":
                case "B":
                    port = stack.ChannelBIn;
                    break;

                case "OutA":
                    port = stack.ChannelAOut;
                    break;

                case "OutB":
                    port = stack.ChannelBOut;
                    break;
            }     
            // An unknown slot name, or a stack whose channel property is null, yields an empty
            // string.
            if (port == null)
            {
                return string.Empty;
            }

            // The name is reached through the port's card and that card's controller.
            return port.Card.Controller.Name;
        }

        public static string GetShelfModulePortName(Stack stack, string moduleSlot)
        {
            var port = GetPort(stack, moduleSlot);
            if (port == null)
            {
                return string.Empty;
            }

            return port.Name;
        }

        /// <summary>
        /// Returns 0 both for an unknown slot and for a slot with no port, so a caller cannot tell
        /// those cases apart from the result.
        /// </summary>
        public static int GetShelfModuleControllerSlot(Stack stack, string moduleSlot)
        {
            var port = GetPort(stack, moduleSlot);
            if (port == null)
            {
                return 0;
            }

            return port.Card.Slot;
        }

        /// <summary>
        /// Maps a slot name to one of the stack's four channel ports. InA and A are aliases, as are
        /// InB and B. Any other string, including null, returns null.
        /// </summary>
        public static PhysicalBlockPort GetPort(Stack stack, string moduleSlot)
        {
            switch (moduleSlot)
            {
                case "InA":
                case "A":
                    return stack.ChannelAIn;

                case "InB":
                case "B":
                    return stack.ChannelBIn;

                case "OutA":
                    return stack.ChannelAOut;

                case "OutB":
                    return stack.ChannelBOut;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Draws a rectangle whose corners (x1, y1) and (x2, y2) are relative to a parent shape,
        /// then sets the rounding, fill, text, font size, margins and font color. The optional
        /// string arguments are written straight into cell formulas.
        /// </summary>
        public static Shape DrawContainer(Shape parentShape, double x1, double y1, double x2, double y2, string label, string color, [System.Runtime.InteropServices.Optional] string rounding,
            [System.Runtime.InteropServices.Optional] string fontsize, [System.Runtime.InteropServices.Optional] string fontColor)
        {
            Shape shape = null;
            double pinX = 0;
            double pinY = 0;
            double beginX = 0;
            double beginY = 0;
            double height = 0;
            double width = 0;

            string pinLocX = string.Empty;
            string pinLocY = string.Empty;

            // Without a parent, all offsets stay 0 and the corners are used as page coordinates
            // unchanged.
            if (parentShape != null)
            {
                 // Row 1 cells 0 to 5 of the parent are read as x, y, width, height and the two
                 // local-pin formulas. Only inch and foot values are understood by
                 // ConvertToInches.
                 beginX = ConvertToInches(parentShape.CellsSRC[1, 1, 0].FormulaU);
                 beginY = ConvertToInches(parentShape.CellsSRC[1, 1, 1].FormulaU);

                 pinLocX = parentShape.CellsSRC[1, 1, 4].FormulaU;
                 pinLocY = parentShape.CellsSRC[1, 1, 5].FormulaU;

                 height = ConvertToInches(parentShape.CellsSRC[1, 1, 3].FormulaU);
                 width = ConvertToInches(parentShape.CellsSRC[1, 1, 2].FormulaU);

                 // Turns a local-pin formula such as Width*0.5 into an offset. With a width of 4
                 // in, that offset is 2 in.
                 pinX = ConvertPinLoc(pinLocX, "Width", width);
                 pinY = ConvertPinLoc(pinLocY, "Height", height);

                 
            }

            // Subtracting the pin offset from the parent's position gives its lower-left corner.
            // For example, a parent at x 10 with a 2 in offset puts x1 = 0 at 8.
            shape = VisioEngine.CurrentPageObj.DrawRectangle(beginX + x1 - pinX, beginY + y1 - pinY, beginX + x2 - pinX, beginY + y2 - pinY);
            shape.CellsSRC[1, 2, 3].FormulaU = rounding;
            // The fill cells are written only when a color is given, so an empty color leaves the
            // default fill.
            if (!string.IsNullOrEmpty(color))
            {
                shape.CellsSRC[1, 3, 0].FormulaU = color;
                shape.CellsSRC[1, 3, 2].FormulaU = "1";
            }

            shape.Text = label;
            shape.CellsSRC[3, 0, 7].FormulaU = fontsize;
            // Cells 0 and 1 of row 11 are both set to 1pt.
            shape.CellsSRC[1, 11, 1].FormulaU = "1pt";
            shape.CellsSRC[1, 11, 0].FormulaU = "1pt";
            shape.CellsSRC[3, 0, 1].FormulaU = fontColor;  // font color

            return shape;
        }

        /// <summary>
        /// Draws a rectangle at page coordinates with no parent offset. It writes 1in into the cell
        /// that the other overload fills from its rounding argument. Unlike that overload, it sets
        /// the fill color even when color is empty.
        /// </summary>
        public static Shape DrawContainer(double x1, double y1, double x2, double y2, string label, string color)
        {
            Shape shape = null;           
            
            shape = VisioEngine.CurrentPageObj.DrawRectangle(x1, y1, x2, y2);
            shape.CellsSRC[1, 2, 3].FormulaU = "1in";
            shape.CellsSRC[1, 3, 0].FormulaU = color;
            shape.Text = label;
            

            return shape;
        }

        /// <summary>
        /// Parses a formula containing an inch amount, a foot amount or both, returning inches. For
        /// example, "11 ft 4 in" gives 4 + 11 × 12 = 136 and "0.5 in" gives 0.5. A formula in any
        /// other unit, or an expression, gives 0.
        /// </summary>
        public static double ConvertToInches(string str)
        {
            Regex inches = new Regex(@"(\d+[\.\d+]*)\s*in");
            Regex feet = new Regex(@"(\d+[\.\d+]*)\s*ft");
            double result = 0;

            // The inch value assigns result and the foot value adds to it, so the order of the two
            // checks does not change the sum.
            if (inches.IsMatch(str))
            {
                result = double.Parse(inches.Match(str).Groups[1].Value, CultureInfo.InvariantCulture);
            }
            if (feet.IsMatch(str))
            {
                // Only the first foot match is used. Numbers are parsed with the invariant
                // culture, so a decimal point is expected whatever the machine's locale.
                result += double.Parse(feet.Match(str).Groups[1].Value, CultureInfo.InvariantCulture) * 12;
            }
            return result;
        }

        /// <summary>
        /// Finds pattern, then an asterisk and a number, in pinloc, and scales value by that
        /// number. For example, ("Width*0.5", "Width", 4) gives 2. If there is no match, for
        /// instance a plain length, the result is 0.
        /// </summary>
        public static double ConvertPinLoc(string pinloc, string pattern, double value)
        {
            // pattern is inserted into the regular expression unescaped, so callers pass plain
            // words such as Width or Height.
            Regex reg = new Regex(pattern + @"\*(\d+[\.\d+]*)");

            if (reg.IsMatch(pinloc))
            {
                return double.Parse(reg.Match(pinloc).Groups[1].Value, CultureInfo.InvariantCulture) * value;
            }
            return 0;
        }

        /// <summary>
        /// Draws a text-only box whose top-left corner is (x, y), so it extends h downward.
        /// boldText is followed by normalText, and the character style is applied to the boldText
        /// part only.
        /// </summary>
        public static void LabelContainer(double x, double y, double w, double h, string justify, string boldText, string normalText, [System.Runtime.InteropServices.Optional] string fontSize)
        {
            var shape = VisioEngine.CurrentPageObj.DrawRectangle(x, y, x + w, y - h);
            // left maps to 0, right maps to 2, and any other value, including null, maps to 1.
            if (justify == "left")
            {
                justify = "0";
            }
            else if (justify == "right")
            {
                justify = "2";
            }
            else
            {
                justify = "1";
            }

            // The text must be set before the character range is chosen, because the range indexes
            // into this combined string.
            shape.Text = boldText + normalText;
            var chars = shape.Characters;
            chars.Begin = 0;
            // The range covers exactly the boldText characters, so normalText keeps the shape's
            // default style.
            chars.End = boldText.Length;
            shape.FillStyle = "Text Only";
            shape.TextStyle = "Text Only";
            shape.LineStyle = "Text Only";
            shape.CellsSRC[(short)VisSectionIndices.visSectionParagraph, (short)VisRowIndices.visRowParagraph, (short)VisCellIndices.visHorzAlign].FormulaU = justify;
            shape.CellsSRC[(short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, (short)VisCellIndices.visCharacterSize].FormulaU = fontSize;
            shape.CellsSRC[(short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowLine, (short)VisCellIndices.visLineColor].FormulaU = "19";
            // The style value is assigned last, to the range selected above, after the text-only
            // styles have been applied to the whole shape.
            chars[(short)VisCellIndices.visCharacterStyle] = 17;
        }

        /// <summary>
        /// Computes a volume block's height from its LUN count. For example, 3 LUNs give 3 × 2.8 +
        /// 0.5 + 0.4 = 9.3. A count of 0, 1 or less is drawn as one LUN: 2.8 + 0.9 = 3.7.
        /// </summary>
        public static double GetVolumeHeight(int lunCount)
        {
            if (lunCount > 1)
            {
                return lunCount * LunHeight + LunMarginTop + LunMarginBottom;
            }

            return LunHeight + LunMarginTop + LunMarginBottom;
        }

        /// <summary>
        /// Re-expresses a TiB or GiB size in the unit that keeps it between 1 and 1024, rounding to
        /// two decimals. It works through a rounded GiB value. For example, 0.5 TiB becomes 512
        /// GiB, 2048 GiB becomes 2 TiB and 0.25 GiB becomes 256 MiB.
        /// </summary>
        public static object ConvertDisplayValueToAppropriateUnit(object size)
        {
            TiB tib = (TiB)0m;
            GiB gib = (GiB)0m;
            MiB mib = (MiB)0m;
            // The exact runtime type is compared, so other types leave gib at 0 and fall into the
            // MiB branch, which converts a zero size.
            if (size.GetType() == typeof(TiB))
            {
                gib = (GiB)decimal.Round(SizeConverter.ConvertByteToSizeInUnit((long)((TiB)size).ToByte(), "GiB"), 2);
            }
            else if (size.GetType() == typeof(GiB))
            {
                gib = (GiB)decimal.Round(((GiB)size).Value, 2);
            }

            // The thresholds are strict, so exactly 1024 GiB or exactly 1 GiB stays in GiB.
            if ((decimal)gib > 1024)
            {
                tib = (TiB)decimal.Round(SizeConverter.ConvertByteToSizeInUnit((long)gib.ToByte(), "TiB"), 2);
                return tib;
            }
            else if ((decimal)gib < 1)
            {
                // Converts back through a byte count cast to long before the unit conversion.
                mib = (MiB)decimal.Round(SizeConverter.ConvertByteToSizeInUnit((long)gib.ToByte(), "MiB"), 2);
                return mib;
            }
            else
            {
                return gib;
            }
        }

        public static string ConvertToVisioStencilPartNumberForPCICard(string partNumber)
        {
            // include string like X2282A-R5
            // get string X2282A
            if (partNumber.Contains("-"))
            {
                partNumber = partNumber.Substring(0, partNumber.IndexOf("-"));
            }

            // X1928A is equivalent to X1143A
            if ("X1928A".Equals(partNumber))
            {
                // This check runs after the suffix is cut, so X1928A-R6 also maps to X1143A.
                partNumber = "X1143A";
            }

            return string.Format("{0} vertical", partNumber);
        }

        /// <summary>
        /// Starts from a default master and runs three independent checks on substrings. When a
        /// name matches more than one group, the last matching group wins. A name matching nothing
        /// gets the DS14 mk2 FC master.
        /// </summary>
        public static string ConvertToVisioStencilFrontShelf(string shelfName)
        {
            // default DS14mk2 FC
            string stencil = "DS14 mk2 FC";

            // DS14 shelf
            if (shelfName.Contains("DS14-Mk2-AT"))
            {
                stencil = "DS14 mk2 AT";
            }
            else if (shelfName.Contains("DS14-Mk4-FC"))
            {
                stencil = "DS14 mk4 FC";
            }
            else if (shelfName.Contains("DS14-Mk2-FC"))
            {
                stencil = "DS14 mk2 FC";
            }

            
            // SAS shelf
            if (shelfName.Contains("DS4243"))
            {
                // Within this group the first listed model found in the name wins, so a name
                // containing both DS4243 and DS4246 gets DS4243.
                stencil = "DS4243";
            }
            else if (shelfName.Contains("DS2246"))
            {
                stencil = "DS2246 front";
            }
            else if (shelfName.Contains("DS4486"))
            {
                stencil = "DS4486";
            }
            else if (shelfName.Contains("DS4246"))
            {
                stencil = "DS4246";
            }
            
            // E-Series Controller Shelf
            if (shelfName.Contains("DE1600"))
            {
                // The controller-shelf checks come last, so a match here overrides any earlier
                // shelf match.
                stencil = "DE1600 Front";
            }
            else if (shelfName.Contains("DE5600"))
            {
                stencil = "DE5600 Front";
            }
            else if (shelfName.Contains("DE6600"))
            {
                stencil = "DE6600 Front";
            }

            return stencil;
        }

        /// <summary>
        /// Unlike the front mapping, this matches the whole shelf name exactly, so suffixed names
        /// fall back to the DS14mk2 FC default. driveType only matters for DS4243.
        /// </summary>
        public static string ConvertToVisioStencilRearShelf(string shelfName, object driveType = null)
        {
            // default DS14mk2 FC
            string stencil = "DS14mk2 FC empty rear";

            // DS14 shelf
            switch (shelfName)
            { 
                case "DS14-Mk2-FC":
                stencil = "DS14mk2 FC empty rear";
                break;
                 case "DS14-Mk2-AT":
                     stencil = "DS14mk2 AT empty rear";
                break;
                case "DS14-Mk4-FC":
                stencil = "DS14mk4 FC empty rear";
                break;
	            case "DS4243":
                stencil = "DS4243 SAS empty";
                if (driveType != null)
                {
                    // A non-null driveType must be a boxed DriveType, because an unboxing cast to
                    // another type throws.
                    DriveType type = (DriveType)driveType;
                    if (type == DriveType.FC_SAS)
                    {
                        stencil = "DS4243 SAS empty";
                    }
                    else if (type == DriveType.MSATA)
                    {
                        // MSATA and SATA both select the SATA master. FC_SAS and any other value
                        // keep the SAS master.
                        stencil = "DS4243 SATA empty";
                    }
                    else if (type == DriveType.SATA)
                    {
                        stencil = "DS4243 SATA empty";
                    }
                }
                break;

                case "DS2246":
                stencil = "DS2246 rear empty";
                break;

                case "DS4246":
                stencil = "DS4246 SAS rear";
                break;

                case "DS4486":
                stencil = "DS4486 rear";
                break;

                case "DE1600":
                stencil = "DE1600 rear";
                break;

                case "DE5600":
                stencil = "DE5600 rear";
                break;

                case "DE6600":
                stencil = "DE6600 rear";
                break;
            }

            return stencil;
        }
        
        /// <summary>
        /// Returns the name of the visio stencil corresponding to the model argument.
        /// </summary>
        /// <param name="model">Should be in modelName format i.e. without trailing 'C' or 'E'</param>
        /// <returns>The name of the stencil to use for model</returns>
        public static string ConvertModelNameToFrontViewStencilName(string model)
        {
            string stencilName = model + " front";

            if (model.StartsWith("FAS"))
            {
                // The regular expression is not anchored, so a FAS3140, FAS3170 and similar name
                // matches anywhere in the string.
                if (Regex.IsMatch(model, "FAS31[0-9]0") || model.StartsWith("FAS32") || model.StartsWith("FAS62"))
                {
                    stencilName = model;
                }
            }
            else if (model.StartsWith("V"))
            {
                // V3040 sku uses 3020 stencil
                if (model == "V3040")
                {
                    // The substitution changes model before the pattern tests, so V3040 is drawn
                    // with the bare V3020 master.
                    model = "V3020";
                }

                if (model == "V3160")
                {
                    model = "V3140";
                }

                if (Regex.IsMatch(model, "V31[0-9]0") || model.StartsWith("V32") || model.StartsWith("V62"))
                {
                    stencilName = model;
                }
                else
                {
                    stencilName = model + " Controller";
                }
            }
            else if (model.StartsWith("E"))
            {
                // The three E-series tests are independent ifs, so a later match overrides an
                // earlier one. If none match, the model plus " front" default from the top
                // remains. For example, E2712 gives DE1600 Front and EF540 gives DE5600 Front.
                if (Regex.IsMatch(model, "E[0-9][0-9]12"))
                {
                    stencilName = "DE1600 Front";
                }

                if (Regex.IsMatch(model, "E[0-9][0-9]24") || model.StartsWith("EF54"))
                {
                    stencilName = "DE5600 Front";
                }

                if (Regex.IsMatch(model, "E[0-9][0-9]60"))
                {
                    stencilName = "DE6600 Front";
                }
            }

            return stencilName;
        }
        
        /// <summary>
        /// Returns the name of the visio stencil corresponding to the model argument.
        /// </summary>
        /// <param name="modelName">Should be in modelName format i.e. without trailing 'C' or 'E'</param>
        /// <returns>The name of the stencil to use for modelName</returns>
        public static string ConvertModelNameToChassisRearStencilName(string modelName)
        {
            if (modelName.StartsWith("FAS32"))
            {
                modelName = "FAS32xx";
            }
            else if (modelName.StartsWith("FAS62"))
            {
                modelName = "FAS62xx";
            }
            else if (modelName.StartsWith("V32"))
            {
                modelName = "V32xx";
            }
            else if (modelName.StartsWith("V62"))
            {
                modelName = "V62xx";
            }
            else if (modelName.StartsWith("FAS80"))
            {
                modelName = "FAS80xx";
            }

            return modelName + " rear empty";
        }


        /// <summary>
        /// Returns the name of the visio stencil corresponding to the model argument.
        /// </summary>
        /// <param name="modelName">Should be in modelName format i.e. without trailing 'C' or 'E'</param>
        /// <returns>The name of the stencil to use for modelName </returns>
        public static string ConvertModelNameToHeadRearContainerStencilName(string modelName)
        {
            string containerStencil = string.Empty;

            // some models shouldn't use the model name to figure out the container stencil name
            if (modelName.StartsWith("FAS32"))
            {
                containerStencil = "FAS32xx Controller";
            }
            else if (modelName.StartsWith("FAS62"))
            {
                containerStencil = "FAS62xx Controller Module";
            }
            else if (modelName.StartsWith("FAS2240"))
            {
                containerStencil = "FAS2240 Controller";
            }
            else if (modelName.StartsWith("V32"))
            {
                containerStencil = "V32xx Controller";
            }
            else if (modelName.StartsWith("V62"))
            {
                containerStencil = "V62xx Controller Module";
            }
            else
            {
                containerStencil = modelName + " Controller";
            }

            // FAS270 and FAS250 are tested after the chain and override its result with a Module A
            // master.
            if (modelName == "FAS270" || modelName == "FAS250")
            {
                containerStencil = modelName + " Module A";
            }

            return containerStencil;
        }

        /// <summary>
        /// Returns the name of the visio stencil corresponding to the model argument.
        /// </summary>
        /// <param name="modelName">Should be in modelName format i.e. without trailing 'C' or 'E'</param>
        /// <returns>The name of the stencil to use for modelName</returns>
        public static string ConvertModelNameToHeadRearViewStencilName(string modelName)
        {
            string stencilName = string.Empty;

            if (modelName == "V3040")
            {
                stencilName = "V3020";
            }
            else if (modelName == "V3160")
            {
                stencilName = "V3140";
            }
            else
            {
                stencilName = modelName;
            }

            if (Regex.IsMatch(stencilName, "V31[0-9]0"))
            {
                stencilName += " DC rear";
            }
            else if (Regex.IsMatch(stencilName, "FAS31[0-9]0"))
            {
                // This replaces the name instead of appending to it, so FAS3140 and FAS3170 both
                // give "FAS3170 Controller".
                stencilName = "FAS3170 Controller";
            }
            else
            {
                stencilName += " rear";
            }

            // Runs after the suffix is added, so FAS2240 becomes "FAS2240 rear empty".
            if (stencilName.StartsWith("FAS22") || stencilName.StartsWith("FAS2040"))
            {
                stencilName += " empty";
            }

            return stencilName;
        }

        public static bool NeedSingleChassis(StorageSystem system)
        {
            // && binds tighter than ||. The result is true for a single-enclosure embedded system,
            // or for a single-enclosure non-embedded one whose last controller is at rack 0,
            // position 0. That second branch calls Last(), which requires at least one controller.
            return system.IsSingleEnclosure() && system.IsEmbedded() || system.IsSingleEnclosure() && !system.IsEmbedded() &&
                (system.Controllers.Last().RackNumber == 0 && system.Controllers.Last().PositionInRack == 0);
        }

        /// <summary>
        /// Maps a switch name to its front master by prefix, with the first match in listed order
        /// winning. Names starting 41 or 49 share the 4920 master. 9148 and 2960 are found anywhere
        /// in the name, but only after all prefix checks fail. A name matching nothing gives an
        /// empty string.
        /// </summary>
        public static string ConvertToVisioStencilFrontSwitch(string switchName)
        {
            string stencil = string.Empty;

            if (switchName.StartsWith("200E"))
            {
                stencil = "Brocade 200E front";
            }
            else if (switchName.StartsWith("300"))
            {
                stencil = "Brocade 300 front";
            }
            else if (switchName.StartsWith("3250"))
            {
                stencil = "Brocade 3250 front";
            }
            else if (switchName.StartsWith("3850"))
            {
                stencil = "Brocade 3850 front";
            }
            else if (switchName.StartsWith("41"))
            {
                stencil = "Brocade 4920 front";
            }
            else if (switchName.StartsWith("49"))
            {
                stencil = "Brocade 4920 front";
            }
            else if (switchName.StartsWith("5000"))
            {
                stencil = "Brocade 5000 front";
            }
            else if (switchName.StartsWith("5100"))
            {
                stencil = "Brocade 5100 front";
            }
            else if (switchName.StartsWith("5300"))
            {
                stencil = "Brocade 5300 front";
            }
            else if (switchName.StartsWith("6505"))
            {
                stencil = "Brocade 6505 front";
            }
            else if (switchName.StartsWith("6510"))
            {
                stencil = "Brocade 6510 front";
            }
            else if (switchName.StartsWith("7500"))
            {
                stencil = "Brocade 7500 front";
            }
            else if (switchName.StartsWith("48000"))
            {
                stencil = "Brocade 48000 front";
            }
            else if (switchName.StartsWith("9124"))
            {
                stencil = "Cisco 9124 front";
            }
            else if (switchName.StartsWith("9134"))
            {
                stencil = "Cisco 9134 front";
            }
            else if (switchName.StartsWith("9216a"))
            {
                stencil = "Cisco 9216a front";
            }
            else if (switchName.StartsWith("9216i"))
            {
                stencil = "Cisco 9216i front";
            }
            else if (switchName.StartsWith("9222i"))
            {
                stencil = "Cisco 9222i front";
            }
            else if (switchName.StartsWith("9506"))
            {
                stencil = "Cisco 9506 front";
            }
            else if (switchName.StartsWith("9509"))
            {
                stencil = "Cisco 9509 front";
            }
            else if (switchName.StartsWith("9513"))
            {
                stencil = "Cisco 9513 front";
            }
            else if (switchName.StartsWith("Nexus5010"))
            {
                stencil = "Cisco Nexus 5010 Front";
            }
            else if (switchName.StartsWith("Nexus5020"))
            {
                stencil = "Cisco Nexus 5020 front";
            }
            else if (switchName.StartsWith("Nexus5596"))
            {
                stencil = "Nexus 5596P front";
            }
            else if (switchName.StartsWith("5600"))
            {
                stencil = "QLogic 5600 front";
            }
            else if (switchName.StartsWith("CN1601"))
            {
                stencil = "CN1601 front";
            }
            else if (switchName.StartsWith("CN1610"))
            {
                stencil = "CN1610 front";
            }
            else if (switchName.Contains("9148"))
            {
                stencil = "Cisco 9148 front";
            }
            else if (switchName.Contains("2960"))
            {
                stencil = "2960-24TT Front";
            }

            return stencil;
        }

        public static string ConvertToVisioStencilRearSwitch(string switchName)
        {
            string stencil = string.Empty;

            // Uses the same name rules as the front mapping. The CN1601 and CN1610 masters end in
            // "back" instead of "rear", and the master names must match their stencil exactly,
            // capitalisation included.
            if (switchName.StartsWith("200E"))
            {
                stencil = "Brocade 200E rear";
            }
            else if (switchName.StartsWith("300"))
            {
                stencil = "Brocade 300 rear";
            }
            else if (switchName.StartsWith("3250"))
            {
                stencil = "Brocade 3250 rear";
            }
            else if (switchName.StartsWith("3850"))
            {
                stencil = "Brocade 3850 rear";
            }
            else if (switchName.StartsWith("41"))
            {
                stencil = "Brocade 4920 rear";
            }
            else if (switchName.StartsWith("49"))
            {
                stencil = "Brocade 4920 rear";
            }
            else if (switchName.StartsWith("5000"))
            {
                stencil = "Brocade 5000 rear";
            }
            else if (switchName.StartsWith("5100"))
            {
                stencil = "Brocade 5100 rear";
            }
            else if (switchName.StartsWith("5300"))
            {
                stencil = "Brocade 5300 rear";
            }
            else if (switchName.StartsWith("6505"))
            {
                stencil = "Brocade 6505 rear";
            }
            else if (switchName.StartsWith("6510"))
            {
                stencil = "Brocade 6510 rear";
            }
            else if (switchName.StartsWith("7500"))
            {
                stencil = "Brocade 7500 rear";
            }
            else if (switchName.StartsWith("48000"))
            {
                stencil = "Brocade 48000 rear";
            }
            else if (switchName.StartsWith("Nexus5010"))
            {
                stencil = "Cisco Nexus 5010 Rear";
            }
            else if (switchName.StartsWith("Nexus5020"))
            {
                stencil = "Cisco Nexus 5020 rear";
            }
            else if (switchName.StartsWith("Nexus5596"))
            {
                stencil = "Nexus 5596P rear";
            }
            else if (switchName.StartsWith("9124"))
            {
                stencil = "Cisco 9124 rear";
            }
            else if (switchName.StartsWith("9134"))
            {
                stencil = "Cisco 9134 rear";
            }
            else if (switchName.StartsWith("9216a"))
            {
                stencil = "Cisco 9216a rear";
            }
            else if (switchName.StartsWith("9216i"))
            {
                stencil = "Cisco 9216i rear";
            }
            else if (switchName.StartsWith("9222i"))
            {
                stencil = "Cisco 9222i rear";
            }
            else if (switchName.StartsWith("9506"))
            {
                stencil = "Cisco 9506 rear";
            }
            else if (switchName.StartsWith("9509"))
            {
                stencil = "Cisco 9509 rear";
            }
            else if (switchName.StartsWith("9513"))
            {
                stencil = "Cisco 9513 rear";
            }
            else if (switchName.StartsWith("5600"))
            {
                stencil = "QLogic 5600 rear";
            }
            else if (switchName.StartsWith("CN1601"))
            {
                stencil = "CN1601 back";
            }
            else if (switchName.StartsWith("CN1610"))
            {
                stencil = "CN1610 back";
            }
            else if (switchName.Contains("9148"))
            {
                stencil = "Cisco 9148 rear";
            }
            else if (switchName.Contains("2960"))
            {
                stencil = "2960-24TT rear";
            }
            return stencil;
        }

        public static string ConvertToVisioStencilFrontATTOBridge(string bridgeName)
        {
            string stencil = string.Empty;

            // Only names containing 6500N map to a master; any other bridge gives an empty string.
            if (bridgeName.Contains("6500N"))
            {
                stencil = "ATTO 6500N SAS Bridge";
            }

            return stencil;
        }

        public static string ConvertToVisioStencilRearATTOBridge(string bridgeName)
        {
            string stencil = string.Empty;

            // This is the rear counterpart of the front bridge mapping. It matches the same 6500N
            // substring and gives the "back" master, or an empty string for any other bridge.
            if (bridgeName.Contains("6500N"))
            {
                stencil = "ATTO 6500N SAS Bridge back";
            }

            return stencil;

        }
    }
}
