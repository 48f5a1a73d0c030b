/*
 * Builds storage diagram pieces on Visio pages through static helpers. Every helper draws onto
 * VisioEngine.currentPageObj using stencils held by VisioEngine. A page gets a border whose custom
 * properties carry the project and title, and scale methods then size the current page. Cabinets,
 * labels, expansion modules, shelf modules and cards are dropped as masters and attached by gluing
 * a shape's BeginX and EndX to named connection cells on a host shape. Shapes needed by later
 * steps are kept in static dictionaries: add_IOXM_module registers IOXM shapes by hostname and
 * DrawPCICards looks them up, so modules must be added before cards. Cables are connector masters
 * glued between a shelf module cell and a controller cell, and DrawFCLine2 offsets each cable's
 * jog from its row, column, shelf and module side.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Global;
using static GaldaLor.Synergy.Data.DM;
using SDS_Utils;
using Visio = Microsoft.Office.Interop.Visio;

#endregion

namespace GaldaLor.ASPEN.Plugin_Output_Visio
{
    /// <summary>
    /// Static holder for drawing helpers and for the shared registries of drawn shapes; all drawing
    /// members act on whatever page VisioEngine.currentPageObj holds when they are called.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.StandardModule]

    public sealed class Visio_Utils
    {
        public static double head1_x;
        public static double head2_x;
        public static double head1_middle_x;
        public static long head_y;
        public static long max_columns;
        private static Master mastObj;
        private static Shape shpObj;
        private static VisioOutputOptions visoptions;
        private static string project_name;
        public static Dictionary<string, long> luncountDict;
        /// <summary>
        /// y_upper and y_lower are set to 192 and 18 by the two cabinet layouts and the 22 by 17 ft
        /// layout; the 3/4 inch and 1 inch layouts and change_to_a4 leave them at their previous
        /// values.
        /// </summary>
        private static double y_ptr;
        private static double y_upper;
        private static double y_lower;
        private static Dictionary<string, Shape> _Shapes;

        /// <summary>
        /// Registries of drawn shapes keyed by text. Being static, their entries outlive a single
        /// page, and Dictionary.Add throws when a key is added twice.
        /// </summary>
        internal static Dictionary<string, Shape> ControllerShapes = new Dictionary<string, Shape>();
        /// <summary>
        /// Filled by DrawCard under the key host:slot, for example ctrl1:3.
        /// </summary>
        internal static Dictionary<string, Shape> PCICardShapes = new Dictionary<string, Shape>();
        /// <summary>
        /// Filled by add_IOXM_module under the hostname and read by DrawPCICards to decide which
        /// cards go on the expansion module.
        /// </summary>
        internal static Dictionary<string, Shape> IOXMModuleShapes = new Dictionary<string, Shape>();
        internal static Dictionary<string, Shape> FCSwitchShapes = new Dictionary<string, Shape>();
        internal static Dictionary<long, FMCShelfCoordinates> fmcStackCoordinates = new Dictionary<long, FMCShelfCoordinates>();
        internal static Dictionary<string, ShelfCoordinates> loopaddress = new Dictionary<string, ShelfCoordinates>();

        /// <summary>
        /// Pairs a side letter with a box number, the same two inputs FMCLoopboxLocation takes.
        /// </summary>
        public struct FMCShelfCoordinates
        {
            public string Location;
            public long BoxNumber;
        }

        /// <summary>
        /// Grid cell returned by FMCLoopboxLocation; both row and column run from 1 to 6.
        /// </summary>
        public struct FMCLoopBoxCoords
        {
            public long row;
            public long column;
        }

        public struct ShelfCoordinates
        {
            public long Row;
            public long Column;
        }

        public static long CabinetCount = 1;

        /// <summary>
        /// The fixed sizes allow cabinet indices 0 to 10 and slot indices 0 to 42; a larger index
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal static Shape[] front_cab = new Shape[11];
        internal static Shape[,] front_cab_slots = new Shape[11, 43];


        /// <summary>
        /// Adds a page to VisioEngine.pagesObj, names its tab and drops the titled border on it.
        /// The border shape is not returned. This method does not assign the new page to
        /// VisioEngine.currentPageObj, so helpers that draw on currentPageObj still target
        /// whichever page that field already holds.
        /// </summary>
        internal static Page make_new_page(string tabname, string title, string project)
        {
            Page newPageObj;

            Shape border;
            newPageObj = VisioEngine.pagesObj.Add();
            newPageObj.Name = tabname;
            border = make_border(newPageObj, project, title);

            return newPageObj;

        }

        /// <summary>
        /// Drops the border master at fixed page coordinates and fills its first three custom
        /// property rows by position: row 0 gets the project, row 1 the title and row 2 the literal
        /// 1. The master must therefore list its properties in that order. Each value is wrapped in
        /// double quotes because FormulaU takes a formula, so project Alpha is written as "Alpha"
        /// and read as text. All three writes share one undo scope, closed with commit true, so
        /// they undo as a single step.
        /// </summary>
        public static Shape make_border(Page obj, string project, string title)
        {
            Shape newBorder;
            long scope;

            newBorder = obj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Small Title min margin"), 62.4, 50.4);
            scope = VisioEngine.vizApp.BeginUndoScope("Custom Properties");
            long property;
            property = 0;
            string propValue;

            propValue = "\"" + (project ?? string.Empty).Replace("\"", "\"\"") + "\"";

            newBorder.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)property, (short)Visio.VisCellIndices.visCustPropsValue).FormulaU = propValue;
            property = 1;
            propValue = "\"" + title.Replace("\"", "\"\"") + "\"";
            newBorder.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)property, (short)Visio.VisCellIndices.visCustPropsValue).FormulaU = propValue;
            property = 2;
            propValue = "\"1\"";
            newBorder.get_CellsSRC((short)Visio.VisSectionIndices.visSectionProp, (short)property, (short)Visio.VisCellIndices.visCustPropsValue).FormulaU = propValue;
            VisioEngine.vizApp.EndUndoScope((int)scope, true);
            return newBorder;
        }

        /// <summary>
        /// Drops the cabinet master on the current page at x, y in page units. HideText is set to
        /// FALSE so the master's text is shown.
        /// </summary>
        public static Shape make_cabinet(double x, double y)
        {
            Shape newCabinet;

            newCabinet = VisioEngine.currentPageObj.Drop(VisioEngine.cab_Stencil.Masters.get_ItemU("42U Cabinet"), x, y);
            newCabinet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowMisc, (short)Visio.VisCellIndices.visHideText).FormulaU = "FALSE";
            return newCabinet;
        }

        /// <summary>
        /// Sets the current page to 18 ft 8 in by 11 ft 4 in at 0.5 in per drawing foot, which
        /// prints as about 9.33 by 5.67 in, and resets y_upper and y_lower.
        /// </summary>
        public static void change_scaleFor8Cabinets()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "11 ft 4 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "18 ft 8 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageScale).FormulaU = "0.5 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
            y_upper = 192;
            y_lower = 18;
        }
        /// <summary>
        /// Matches the 8-cabinet layout except that the page is 2 ft narrower, 16 ft 8 in, which
        /// prints as about 8.33 in wide at 0.5 in per foot.
        /// </summary>
        public static void change_scaleFor7Cabinets()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "11 ft 4 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "16 ft 8 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageScale).FormulaU = "0.5 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
            y_upper = 192;
            y_lower = 18;
        }
        /// <summary>
        /// Sizes the page to 22 ft by 17 ft at 0.5 in per drawing foot, which prints at 11 by 8.5
        /// in. It resets y_upper and y_lower like the cabinet layouts.
        /// </summary>
        public static void change_scale_to_12inch_per_foot()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "17 ft";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "22 ft";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageScale).FormulaU = "0.5 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
            y_upper = 192;
            y_lower = 18;
        }
        /// <summary>
        /// Sizes the page to 14 ft 8 in by 11 ft 4 in at 0.75 in per foot, which also prints at 11
        /// by 8.5 in; y_upper and y_lower are not touched.
        /// </summary>
        public static void change_scale_to_34inch_per_foot()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "11 ft 4 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "14 ft 8 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageScale).FormulaU = "0.75 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
        }
        /// <summary>
        /// Sizes the page to 11 ft by 8 ft 6 in at 1 in per foot, again 11 by 8.5 in on paper,
        /// without changing y_upper or y_lower.
        /// </summary>
        public static void change_scale_to_1inch_per_foot()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "8 ft 6 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "11 ft";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageScale).FormulaU = "1 in";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawingScale).FormulaU = "1 ft";
        }

        /// <summary>
        /// Writes the width before the height, both in feet, then sets the draw size type cell. The
        /// page and drawing scales stay as the last scale method left them, and the y bounds are
        /// not changed.
        /// </summary>
        public static void change_to_a4()
        {
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageWidth).FormulaU = "23.385826771654 ft";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageHeight).FormulaU = "16.535433070866 ft";
            VisioEngine.currentPageObj.PageSheet.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowPage, (short)Visio.VisCellIndices.visPageDrawSizeType).FormulaU = "5";
        }

        /// <summary>
        /// Stores the label in Prop.NetworkName, then builds the visible text as a fixed prefix
        /// followed by a field bound to that property, so the text follows the property. With
        /// singleEnclosure true and a partner name, hostnames ctrl1 and ctrl2 become ctrl1/ctrl2.
        /// An empty partner, or singleEnclosure false, keeps the single hostname. The control-row
        /// cells move the shape's first control handle, and the character colour and text
        /// background cells are set before the text is written.
        /// </summary>
        public static void label_head(Shape head_shape, string hostname, bool singleEnclosure = false, string PartnerHostname = "")
        {
            string label = hostname;
            if (singleEnclosure && !string.IsNullOrEmpty(PartnerHostname))
            {
                label = label + "/" + PartnerHostname;
            }
            head_shape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "Height*2400";
            head_shape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width*0.5";
            head_shape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowMisc, (short)Visio.VisCellIndices.visHideText).FormulaU = "FALSE";
            head_shape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionCharacter, (short)Visio.VisRowIndices.visRowCharacter, (short)Visio.VisCellIndices.visCharacterColor).FormulaU = "1";
            head_shape.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowText, (short)Visio.VisCellIndices.visTxtBlkBkgnd).FormulaU = "1";
            head_shape.get_Cells("Prop.NetworkName.Value").FormulaU = "\"" + label + "\"";
            // The order matters: the prefix is written from position 0 first, and label_prop then
            // appends the field after its last character.
            label_str(head_shape, "Hostname: ", false);
            label_prop(head_shape, "Prop.NetworkName", true);
        }

        /// <summary>
        /// Replaces a character range with str. With append true the range starts at the current
        /// end of the text, so str is added after it. With append false the range starts at 0 and
        /// spans the length of str, so the first Len(str) characters are overwritten. For example,
        /// appending a 2-character string to 9 characters of text sets Begin to 9 and End to 11
        /// before Text is assigned.
        /// </summary>
        public static void label_str(Shape myshape, string str, bool append)
        {
            long place_pt;
            long str_len;
            Characters theCharacters = myshape.Characters;
            if (append)
            {
                place_pt = theCharacters.CharCount;
            }
            else
            {
                place_pt = 0L;
            }
            str_len = Strings.Len(str);
            theCharacters.Begin = (int)place_pt;
            theCharacters.End = (int)(place_pt + str_len);
            theCharacters.Text = str;
        }

        /// <summary>
        /// Inserts a text field bound to propname instead of literal text. The current result
        /// string of propname.Value is read only to size the range, and AddCustomFieldU then places
        /// a field whose formula is propname, so the shown text changes whenever the property
        /// changes. The append flag picks the start position exactly as in label_str.
        /// </summary>
        public static void label_prop(Shape myshape, string propname, bool append)
        {
            long place_pt;
            string str;
            long str_len;
            Characters theCharacters = myshape.Characters;
            if (append)
            {
                place_pt = theCharacters.CharCount;
            }
            else
            {
                place_pt = 0;
            }
            str = myshape.get_Cells(propname + ".Value").get_ResultStr("");
            str_len = Strings.Len(str);
            theCharacters.Begin = (int)place_pt;
            theCharacters.End = (int)(place_pt + str_len);
            theCharacters.AddCustomFieldU(propname, 0);

        }
        /// <summary>
        /// Maps box numbers 1 to 10 onto a 6 by 6 grid. Boxes 1 to 3 fill row 1 and boxes 4 to 6
        /// fill row 6, moving inward from the outer column. Boxes 7 to 10 run down the outer column
        /// in rows 2, 5, 3 and 4. Side A uses columns 1 to 3 with column 1 outermost, and any other
        /// location string is mirrored onto columns 6 to 4, so box 5 on side B lands at row 6,
        /// column 5. A number outside 1 to 10 matches no case and returns row 1, column 1 on either
        /// side.
        /// </summary>
        public static FMCLoopBoxCoords FMCLoopboxLocation(long boxNumber, string location)
        {
            long column = 1;
            FMCLoopBoxCoords boxCoords;
            long row = 1;
            //Left Side
            if (location == "A")
            {
                switch (boxNumber)
                {
                    case 1:
                        column = 1;
                        row = 1;
                        break;
                    case 2:
                        column = 2;
                        row = 1;
                        break;
                    case 3:
                        column = 3;
                        row = 1;
                        break;
                    case 4:
                        column = 1;
                        row = 6;
                        break;
                    case 5:
                        column = 2;
                        row = 6;
                        break;
                    case 6:
                        column = 3;
                        row = 6;
                        break;
                    case 7:
                        column = 1;
                        row = 2;
                        break;
                    case 8:
                        column = 1;
                        row = 5;
                        break;
                    case 9:
                        column = 1;
                        row = 3;
                        break;
                    case 10:
                        column = 1;
                        row = 4;
                        break;
                }

            }
            else //Right side
            {
                switch (boxNumber)
                {
                    case 1:
                        column = 6;
                        row = 1;
                        break;
                    case 2:
                        column = 5;
                        row = 1;
                        break;
                    case 3:
                        column = 4;
                        row = 1;
                        break;
                    case 4:
                        column = 6;
                        row = 6;
                        break;
                    case 5:
                        column = 5;
                        row = 6;
                        break;
                    case 6:
                        column = 4;
                        row = 6;
                        break;
                    case 7:
                        column = 6;
                        row = 2;
                        break;
                    case 8:
                        column = 6;
                        row = 5;
                        break;
                    case 9:
                        column = 6;
                        row = 3;
                        break;
                    case 10:
                        column = 6;
                        row = 4;
                        break;
                }

            }
            boxCoords.column = column;
            boxCoords.row = row;
            return boxCoords;
        }
        /// <summary>
        /// Puts each PCI card row of the filer either on the controller shape or, for higher slots,
        /// on its IOXM shape. The IOXM shape is looked up only when the platform row says yes, and
        /// it is found only if add_IOXM_module already registered it for the same hostname. With an
        /// IOXM present, the first model prefix pair checked sends slots above 2 to the IOXM, and
        /// the second pair sends slots above 6. For example, slot 7 under the second pair goes to
        /// the IOXM while slot 6 stays on the controller.
        /// </summary>
        public static void DrawPCICards(FilerDataSet.FilerRow frow,Shape ControllerShape)
        {
            Shape IOXMShape=null;
            PlatformModelRow platformRow = SynergyDataManager.getInstance.getGaldaLorPlatform(frow.Model);
            if(!platformRow.IsHasIOExpansionModuleNull() && platformRow.HasIOExpansionModule == "yes")
            {
                // TryGetValue leaves IOXMShape null when no shape is registered for the hostname.
                // That sends every card down the controller-only branch below.
                IOXMModuleShapes.TryGetValue(frow.Hostname, out IOXMShape);
            }
           
            foreach (FilerDataSet.PCICardsRow row in frow.GetPCICardsRows())
            {
                if(IOXMShape != null)
                {
                    if((frow.Model.StartsWith("FAS32") || frow.Model.StartsWith("V32")) && row.Slot > 2)
                    {
                        DrawCard(IOXMShape, frow.Hostname, row.CardDescription, row.Slot);
                    }
                    else if((frow.Model.StartsWith("FAS62") || frow.Model.StartsWith("V62")) && row.Slot > 6)
                    {
                        DrawCard(IOXMShape, frow.Hostname, row.CardDescription, row.Slot);
                    }
                    else
                    {
                        // Cards on IOXM-equipped hosts are drawn without the model, so
                        // makeCardShape never picks its model-specific module masters for them.
                        DrawCard(ControllerShape, frow.Hostname, row.CardDescription, row.Slot);
                    }
                }
                else
                {
                    // Without an IOXM, the model is passed so makeCardShape can swap some
                    // descriptions for module-style masters.
                    DrawCard(ControllerShape, frow.Hostname, row.CardDescription, row.Slot, frow.Model);
                }

            }
        }



        /// <summary>
        /// Drops the card master and glues its BeginX and EndX to the host's PCI&lt;slot&gt;Begin
        /// and PCI&lt;slot&gt;End cells, so slot 3 uses Connections.PCI3Begin and
        /// Connections.PCI3End. The host master must define both cells for every slot it receives.
        /// Any exception, such as a missing master, a missing cell or a repeated host:slot key, is
        /// caught and shown in a message box with its message. Drawing then continues with the next card,
        /// and a shape dropped before the failure stays on the page.
        /// </summary>
        public static void DrawCard(Shape myShape, string Controller, string Card, long Slot, string model="")
        {
            string pciBegin = "Connections.PCI" + Slot + "Begin";
            string pciEnd = "Connections.PCI" + Slot + "End";
            System.Console.WriteLine("PCI Card: " + Card);
            try
            {
                Shape CardShape = makeCardShape(Card, model);
                var myperimCell = CardShape.get_CellsU("BeginX");
                var connectionPoint = myShape.get_CellsU(pciBegin);
                myperimCell.GlueTo(connectionPoint);
                myperimCell = CardShape.get_CellsU("EndX");
                connectionPoint = myShape.get_CellsU(pciEnd);
                myperimCell.GlueTo(connectionPoint);
                PCICardShapes.Add(Controller + ":" + Slot, CardShape);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("PCI Card " + Controller + ":" + Slot + " failed: " + ex);
                Interaction.MsgBox("An internal error occur while generating the output, Please try again later. " +
                    "If the problem persists, please contact Synergy support team" + Environment.NewLine + ex.Message, MsgBoxStyle.OkOnly);
            }
        }

        /// <summary>
        /// Chooses a master name from the card description and drops it at page origin 0, 0; the
        /// caller then glues it into place. Two dual-port descriptions switch to module-style
        /// masters when the model starts with one given prefix, so the same description can yield
        /// different shapes. modelName must not be null for those two descriptions, because
        /// StartsWith is called on it. An unlisted description, including null, takes the default
        /// master, which is the same as the dual-port initiator case.
        /// </summary>
        public static Shape makeCardShape(string CardDescription,string modelName)
        {
            Shape CardShape;
           string CardStencil;
            switch (CardDescription)
            { 
                case "FC Initiator (Dual Port)":
                    CardStencil = "X2055A vertical";
                if (modelName.StartsWith("FAS2240"))
                {
                    CardStencil = "X1150A Fibre Module";
                }
                break;
                case "FC Initiator (Quad Port)":
                    CardStencil = "X2054A vertical";
                    break;
                case "FC Target (Quad Port)":
                    CardStencil = "X1130A vertical";
                    break;
                case "Ethernet (Dual Port)":
                    CardStencil = "X1038 vertical";
                if (modelName.StartsWith("FAS2240"))
                {
                    CardStencil = "X1160A 10GBE Module";
                }
                break;
                case "Ethernet (Quad Port)":
                    CardStencil = "X1049A vertical";
                    break;
                case "FC Target (Dual Port)":
                    CardStencil = "X1128 vertical";
                    break;
                case "Ethernet (Single Port)":
                    CardStencil = "X1005A vertical";
                    break;
                case "SAS (Dual Port)":
                case "SAS Initiator (Dual Port)":
                    CardStencil = "X2062A vertical";
                    break;
                case "SAS (Quad Port)":
                case "SAS Initiator (Quad Port)":
                    CardStencil = "X2065A vertical";
                    break;
                case "Performance Accelerator Module":
                    CardStencil = "X1937A r5 vertical";
                    break;
                case "NVRAM":
                    CardStencil = "X3147 vertical";
                    break;
                case "iSCSI Target (Dual Port)":
                    CardStencil = "X1029B vertical";
                    break;
                case "SCSI-LCD":
                    CardStencil = "X2027B vertical";
                    break;
                default:
                    CardStencil = "X2055A vertical";
                    break;
            }
            CardShape = VisioEngine.currentPageObj.Drop(VisioEngine.iocard_Stencil.Masters.get_ItemU(CardStencil), 0, 0);

            return CardShape;
        }

        /// <summary>
        /// Draws a shelf-to-controller cable. Any colour other than Blue selects the orange jog
        /// master, and the colour string is also written to the line colour cell. Both ends are
        /// glued to the named connection cells. The rest of the method sets the vertical position
        /// of the jog handle from row, col, shelfID and moduleName.
        /// </summary>
        public static void DrawFCLine2(Shape ModuleShape, string shelfModuleConnectionPoint, Shape ControllerShape, string controllerConnectionPoint, string Color, long row, long col, long shelfID = 1, string moduleName = "A")
        {
            Shape BlueWire;
            double ptr = 0;
            double first;
            double second;
            if (Color == "Blue")
            {
                BlueWire = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Blue.Jog Interconn"), 1, 5);
            }
            else
            {
                BlueWire = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("OrangeJog Interconn"), 1, 5);
            }

            // Set the wire's line color

            BlueWire.get_CellsSRC((short)Visio.VisSectionIndices.visSectionObject, (short)Visio.VisRowIndices.visRowLine, (short)Visio.VisCellIndices.visLineColor).FormulaU = Color;

            // Connect Shape's Begin Point to Shelf Module

            var myperimCell = BlueWire.get_CellsU("BeginX");
            var connectionPoint = ModuleShape.get_CellsU(shelfModuleConnectionPoint);
            myperimCell.GlueTo(connectionPoint);
            // Connect Shape's End Point to FCP

            myperimCell = BlueWire.get_CellsU("EndX");
            connectionPoint = ControllerShape.get_CellsU(controllerConnectionPoint);
            myperimCell.GlueTo(connectionPoint);

            // first and second are base offsets of 8 and 6.75. Each column step adds or subtracts
            // 0.25. Each shelf step adds 5.25 on row 1 and subtracts it on row 2, so row 2 jogs
            // run on the negative side.
            first = 8;
            second = first - 1.25;

            // Module A starts at first, so for a row other than 1 or 2 it keeps 8. Module B, and
            // any other moduleName, keeps 0 for those rows.
            if (moduleName == "A") ptr = first;
            // Example: row 1, col 2, module A, shelf 1 gives 8 - 0.5 + 0 = 7.5 in. Row 2, col 4,
            // module B, shelf 2 gives -6.75 + 0.25 - 5.25 = -11.75, which becomes -13.25 after the
            // shelf adjustment below.
            if (row == 1 && col < 3 && moduleName == "A")
            {
                ptr = first - 0.25 * col + (shelfID - 1) * 5.25;
            }
            else if (row == 1 && col >= 3 && moduleName == "A")
            {
                ptr = second + 0.25 * (col - 3) + (shelfID - 1) * 5.25;
            }
            else if (row == 1 && col < 3 && moduleName == "B")
            {
                ptr = first + 0.25 * col + (shelfID - 1) * 5.25;
            }
            else if (row == 1 && col >= 3 && moduleName == "B")
            {
                ptr = second + 0.25 * (col - 3) + (shelfID - 1) * 5.25;
            }
            else if (row == 2 && col < 3 && moduleName == "A")
            {
                ptr = -first - 0.25 * col - (shelfID - 1) * 5.25;
            }
            else if (row == 2 && col >= 3 && moduleName == "A")
            {
                ptr = -second + 0.25 * (col - 3) - (shelfID - 1) * 5.25;
            }
            else if (row == 2 && col < 3 && moduleName == "B")
            {
                ptr = -first + 0.25 * col - (shelfID - 1) * 5.25;
            }
            else if (row == 2 && col >= 3 && moduleName == "B")
            {
                ptr = -second + 0.25 * (col - 3) - (shelfID - 1) * 5.25;
            }

            // Every shelf after the first is moved a further 1.5 toward negative values, on both
            // rows.
            if (shelfID > 1)
            {
                ptr = ptr - 1.5;
            }
            // Conversions.ToString follows the current culture, so 7.5 can come out as 7,5. The
            // comma is replaced with a point so the formula parses. The target is the control row
            // after visRowControl, which is the master's second handle.
            BlueWire.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)(Visio.VisRowIndices.visRowControl + 1), (short)Visio.VisCellIndices.visCtlY).FormulaU = (Conversions.ToString(ptr) + "in").Replace(",", ".");
            BlueWire.BringToFront();
        }

        /// <summary>
        /// Uses the same colour choice and gluing as DrawFCLine2, but the line colour cell and the
        /// jog handle keep the values the master defines.
        /// </summary>
        public static void DrawFCLineFMC(Shape ModuleShape, string shelfModuleConnectionPoint, Shape ControllerShape, string controllerConnectionPoint, string Color)
        {
            Shape BlueWire;
            if (Color == "Blue")
            {
                BlueWire = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Blue.Jog Interconn"), 1, 5);
            }
            else
            {
                BlueWire = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("OrangeJog Interconn"), 1, 5);
            }

            // Connect Shape's Begin Point to Shelf Module

            var myperimCell = BlueWire.get_CellsU("BeginX");
            var connectionPoint = ModuleShape.get_CellsU(shelfModuleConnectionPoint);
            myperimCell.GlueTo(connectionPoint);

            // Connect Shape's End Point to FCP

            myperimCell = BlueWire.get_CellsU("EndX");
            connectionPoint = ControllerShape.get_CellsU(controllerConnectionPoint);
            myperimCell.GlueTo(connectionPoint);

            BlueWire.BringToFront();
        }

        /// <summary>
        /// Drops the red flexible connector master and glues it between the two named cells. It
        /// then sets the first control handle to the connector's full width horizontally and to 1.5
        /// in vertically.
        /// </summary>
        public static void Draw_ISL_line_FMC(Shape ModuleShape, string shelfModuleConnectionPoint, Shape ControllerShape, string controllerConnectionPoint, string Color)
        {
            Shape ISL_Wire;


            ISL_Wire = VisioEngine.currentPageObj.Drop(VisioEngine.ess_Stencil.Masters.get_ItemU("Red.Flexi Interconn"), 1, 5);

            // Connect Shape's Begin Point to Shelf Module

            var myperimCell = ISL_Wire.get_CellsU("BeginX");
            var connectionPoint = ModuleShape.get_CellsU(shelfModuleConnectionPoint);
            myperimCell.GlueTo(connectionPoint);

            // Connect Shape's End Point to FCP

            myperimCell = ISL_Wire.get_CellsU("EndX");
            connectionPoint = ControllerShape.get_CellsU(controllerConnectionPoint);
            myperimCell.GlueTo(connectionPoint);

            ISL_Wire.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlX).FormulaU = "Width";

            ISL_Wire.get_CellsSRC((short)Visio.VisSectionIndices.visSectionControls, (short)Visio.VisRowIndices.visRowControl, (short)Visio.VisCellIndices.visCtlY).FormulaU = "1.5in";

            ISL_Wire.BringToFront();
        }
        /// <summary>
        /// Drops the module master that matches the shelf type and glues it between a pair of
        /// connection cells on the shelf shape. The module is returned so callers can attach cables
        /// to its cells. The type is upper-cased first, so matching ignores case. Several types
        /// share one master, and an unlisted type keeps the first module master. ModuleSlot B
        /// selects the ModuleB cells; any other value, including lowercase b, uses ModuleA.
        /// </summary>
        public static Shape add_shelf_module(Shape myshape, string ShelfType, string ModuleSlot)
        {
            Shape moduleShape;

            string PlugPln = "Connections.ModuleABegin";
            string EndPln = "Connections.ModuleAEnd";

            ShelfType = ShelfType.ToUpper();

            Shape DSShape;
            string shelfmodstencil = "ESH2 Module A";
            switch (ShelfType)
            {
                case "DS14-MK2-FC":
                    {
                        shelfmodstencil = "ESH2 Module A";

                        break;
                    }
                case "DS14-MK4-FC":
                    {
                        shelfmodstencil = "ESH4 Module A";
                        break;
                    }

                case "DS14-MK2-AT":
                    {
                        shelfmodstencil = "AT-FCX Module A";
                        break;
                    }

                case "DS4243 SAS":
                    {
                        shelfmodstencil = "DS4243 controller";
                        break;
                    }

                case "DS4243 SATA":
                    {
                        shelfmodstencil = "DS4243 controller";
                        break;
                    }

                case "DS4243 SSD":
                    {
                        shelfmodstencil = "DS4243 controller";
                        break;
                    }

                case "DS2246":
                    {
                        shelfmodstencil = "IOM6 ModuleA";
                        break;
                    }

                case "DS4486":
                    {
                        shelfmodstencil = "IOM6 ModuleA";
                        break;
                    }

                case "DS4246":
                    {
                        shelfmodstencil = "IOM6 ModuleA";
                        break;
                    }
            }


            // Dropped at 0, 0; the two glue calls below then set its final position and length.
            DSShape = VisioEngine.currentPageObj.Drop(VisioEngine.disks_Stencil.Masters.get_ItemU(shelfmodstencil), 0, 0);

            if (ModuleSlot == "B")
            {
                PlugPln = "Connections.ModuleBBegin";
                EndPln = "Connections.ModuleBEnd";
            }

            var myperimCell = DSShape.get_CellsU("BeginX");
            var connectionPoint = myshape.get_CellsU(PlugPln);
            myperimCell.GlueTo(connectionPoint);

            // Connect Shape's End Point to Disk Shelf
            myperimCell = DSShape.get_CellsU("EndX");
            connectionPoint = myshape.get_CellsU(EndPln);
            myperimCell.GlueTo(connectionPoint);
            moduleShape = DSShape;

            return moduleShape;
        }
        /// <summary>
        /// Adds an expansion module to a controller when the platform row says yes. The stencil set
        /// comes from the platform name's first letters, and only four name prefixes have an IOXM
        /// master; any other name returns without drawing. The module is glued to the controller's
        /// ModuleB cells and registered in IOXMModuleShapes by hostname, which DrawPCICards reads,
        /// so this must run before that host's cards are drawn. Calling it twice for the same
        /// hostname throws from Dictionary.Add after the second shape has already been dropped.
        /// </summary>
        public static void add_IOXM_module(Shape myshape, string hostname, PlatformModelRow frow)
        {
            Masters MastObj = null;
            string PlugPln, EndPln;
            Shape IOXMShape = null;
            PlugPln = "Connections.ModuleBBegin";
            EndPln = "Connections.ModuleBEnd";
            // A null flag counts as no module, and only the exact lowercase yes enables one.
            if (!frow.IsHasIOExpansionModuleNull() && frow.HasIOExpansionModule == "yes")
            {
                if (frow.Name.StartsWith("FAS"))
                {
                    MastObj = VisioEngine.fas_Stencil.Masters;
                }
                else if (frow.Name.StartsWith("V"))
                {
                    MastObj = VisioEngine.vSeries_Stencil.Masters;
                }
                else
                {
                    return;
                }
                string stencilName = "";
                if (frow.Name.StartsWith("FAS32"))
                {
                    stencilName = "FAS32xx IOXM";
                }
                else if (frow.Name.StartsWith("V32"))
                {
                    stencilName = "V32xx IOXM";
                }
                else if (frow.Name.StartsWith("FAS62"))
                {
                    stencilName = "FAS62xx IOXM Module";
                }
                else if (frow.Name.StartsWith("V62"))
                {
                    stencilName = "V62xx IOXM Module";
                }
                else
                {
                    //Nothing has to be drawn for other nodes
                    return;
                }
                IOXMShape = VisioEngine.currentPageObj.Drop(MastObj.get_ItemU(stencilName), 0, 0);
                var myperimCell = IOXMShape.get_CellsU("BeginX");
                var connectionPoint = myshape.get_CellsU(PlugPln);
                myperimCell.GlueTo(connectionPoint);
                // Connect Shape's End Point to Disk Shelf
                myperimCell = IOXMShape.get_CellsU("EndX");
                connectionPoint = myshape.get_CellsU(EndPln);
                myperimCell.GlueTo(connectionPoint);
                IOXMModuleShapes.Add(hostname, IOXMShape);
            }
        }

    }
}
