/*
 * Draws storage controllers and bridges into a Visio diagram: front views are glued into cabinet
 * rack slots, and rear views are built from chassis, head container, IO expansion module and PCI
 * card shapes. A FrontViewDrawer subclass drops a stencil master onto the cabinet shape and writes
 * a label made of literal text followed by a field bound to a shape property. It then glues the
 * shape's two ends to the cabinet's connection points for the slot. FilerRearViewDrawer works one
 * controller at a time: DrawFilerRearView finds or creates the chassis in a caller-owned
 * dictionary shared between calls, glues a head container into module A or B, and adds an IO
 * expansion module where the platform has one. It then sends each PCI card to either the head or
 * the module. Stencil documents, the current page and the application all come from static
 * VisioEngine members.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using static GaldaLor.Synergy.Data.DM;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    /// <summary>
    /// Base for front views: DrawShape must set MyShape before LabelShape, LabelStr, LabelProp or
    /// MoveShapeToCabinet run, since all of them work on MyShape and fail while it is still null.
    /// </summary>
    public abstract class FrontViewDrawer
    {
        protected IHaveRackPosition Object { get; private set; }
        protected Microsoft.Office.Interop.Visio.Shape CabinetShape { get; private set; }
        protected Microsoft.Office.Interop.Visio.Shape MyShape { get; set; }

        public FrontViewDrawer(IHaveRackPosition obj, Microsoft.Office.Interop.Visio.Shape cabinet)
        {
            Object = obj;
            CabinetShape = cabinet;
        }

        public abstract void DrawShape(int positionInRack);
        public abstract void LabelShape(string name);

        // This is used to lay down the literal label strings (e.g., "Hostname: ")
        protected void LabelStr(string str, bool append)
        {
            int startPos = 0;
            int len = 0;

            // Update the Text Label
            Characters MyCharacters;
            MyCharacters = MyShape.Characters;
            // With append, the range starts at the current character count, so the string goes
            // after the existing text; without it, the range starts at 0 and the string replaces
            // the first str.Length characters.
            if (append)
            {
                startPos = MyCharacters.CharCount;
            }
            else
            {
                startPos = 0;
            }

            len = str.Length;
            // Begin and End mark the range that setting Text replaces; for example, "Hostname: "
            // with append false gives Begin 0 and End 10.
            MyCharacters.Begin = startPos;
            MyCharacters.End = startPos + len;
            MyCharacters.Text = str;
        }

        /// <summary>
        /// Glues MyShape's BeginX and EndX to a pair of consecutive cabinet connection-point rows:
        /// rows 4 and 5 for slot 1, two rows further for each slot after that, so slot 3 uses rows
        /// 8 and 9. The glue, not the drop position, decides where the shape ends up.
        /// </summary>
        protected void MoveShapeToCabinet(int slot)
        {
            short BeginX, EndX;

            BeginX = (short)((slot - 1) * 2 + 4);
            EndX = (short)((slot - 1) * 2 + 5);

            Cell objBeginXCell = null, objCabinetRUCell = null;
            // Both glues sit in one undo scope, so a single undo in Visio reverts the whole move.
            int undoScopeId = VisioEngine.VizApp.BeginUndoScope("Move shape to cabinet");

            objBeginXCell = MyShape.CellsU["BeginX"];
            objCabinetRUCell = CabinetShape.CellsSRC[(short)VisSectionIndices.visSectionConnectionPts, BeginX, 0];
            objBeginXCell.GlueTo(objCabinetRUCell);

            objBeginXCell = MyShape.CellsU["EndX"];
            objCabinetRUCell = CabinetShape.CellsSRC[(short)VisSectionIndices.visSectionConnectionPts, EndX, 0];
            objBeginXCell.GlueTo(objCabinetRUCell);

            // Closes the undo scope opened above with commit true, after the two glues.
            VisioEngine.VizApp.EndUndoScope(undoScopeId, true);
        }

        // This is used to lay down the Custom Properties
        protected void LabelProp(String propname, bool append)
        {
            int startPos = 0;
            int len = 0;
            String tempStr = null;

            Characters myCharacters;

            myCharacters = MyShape.Characters;
            if (append)
            {
                startPos = myCharacters.CharCount;
            }
            else
            {
                startPos = 0;
            }

            // The property's current value is read as text only to size the character range, so
            // the property must already be set; this is why each LabelShape writes the value cell
            // before calling this.
            tempStr = MyShape.get_Cells(propname + ".Value")[string.Empty];
            len = tempStr.Length;

            myCharacters.Begin = startPos;
            myCharacters.End = startPos + len;
            // Inserts a field bound to the property instead of its text, so the label shows the
            // property's value with no units and follows later changes to it.
            myCharacters.AddCustomFieldU(propname, (short)VisFieldFormats.visFmtNumGenNoUnits);
        }
    }

    /// <summary>
    /// Front view of a controller: the stencil document is chosen by the platform model name, and
    /// the master by the name VisioUtils derives from that model name.
    /// </summary>
    public class ControllerFrontViewDrawer : FrontViewDrawer
    {
        private readonly GaldaLor.Synergy.Model.Things.Controller controller;

        public ControllerFrontViewDrawer(GaldaLor.Synergy.Model.Things.Controller controller, Microsoft.Office.Interop.Visio.Shape cabinet) : base(controller, cabinet)
        {
            this.controller = controller;
        }
        
        public override void DrawShape(int positionInRack)
        {
            // Dereferences the bound platform's model row, so the controller's storage system must
            // have a bound platform here.
            string platformModelName = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PlatformName;
            string stencilName = VisioUtils.ConvertModelNameToFrontViewStencilName(platformModelName);
            Document documentStencil = null;

            // The prefix order matters because a name that matches none of the three leaves
            // documentStencil null, and the check below then reports the model name.
            if (platformModelName.StartsWith("FAS"))
            {
                documentStencil = VisioEngine.FASStencil;
            }
            else if (platformModelName.StartsWith("V"))
            {
                documentStencil = VisioEngine.VSeriesStencil;
            }
            else if (platformModelName.StartsWith("E"))
            {
                documentStencil = VisioEngine.ESeriesStencil;
            }

            // Both an unmatched prefix and a master lookup that returns null end here, with an
            // exception naming the model.
            if (documentStencil == null || documentStencil.Masters[stencilName] == null)
            {
                throw new Exception("Cannot find stencil for controller model: " + platformModelName);
            }

            // Dropped at 0,0 because MoveShapeToCabinet later sets the position by gluing.
            MyShape = CabinetShape.Drop(documentStencil.Masters[stencilName], 0, 0);

            // When VisioUtils.NeedSingleChassis holds for the system, the label carries the
            // storage system name; otherwise it carries the controller's own name.
            var hostname = VisioUtils.NeedSingleChassis(controller.StorageSystem) ? controller.StorageSystem.GetStorageSystemName() : controller.Name;
            // Labelling runs before the glue; both steps only need MyShape to be set.
            LabelShape(hostname);

            MoveShapeToCabinet(positionInRack);
        }

        /// <summary>
        /// Places the text block and formats the characters through raw cell indices, then builds
        /// the label as "Hostname: " followed by a field bound to Prop.NetworkName. The first two
        /// writes hit the same cells that BridgeFrontViewDrawer writes through SetVisCtlY and
        /// SetVisCtlX.
        /// </summary>
        public override void LabelShape(string hostname)
        {
            MyShape.get_CellsSRC(9, 0, 1).FormulaU = "Height*2400";
            MyShape.get_CellsSRC(9, 0, 0).FormulaU = "Width*0.5";
            MyShape.get_CellsSRC(1, 17, 5).FormulaU = "FALSE";
            MyShape.get_CellsSRC(3, 0, 1).FormulaU = "1";
            MyShape.get_CellsSRC(1, 11, 5).FormulaU = "1";
            // The hostname is wrapped in double quotes so the property formula holds it as a
            // string.
            MyShape.get_Cells("Prop.NetworkName.Value").FormulaU = "\"" + hostname + "\"";
            // The literal is written at position 0 and the field is appended after it, and this
            // order gives "Hostname: " followed by the value.
            LabelStr("Hostname: ", false);
            LabelProp("Prop.NetworkName", true);
        }
    }

    /// <summary>
    /// Front view of a bridge, drawn from BridgesStencil with a master name that VisioUtils derives
    /// from the switch model name.
    /// </summary>
    public class BridgeFrontViewDrawer : FrontViewDrawer
    {
        private readonly Bridge bridge;

        public BridgeFrontViewDrawer(Bridge bridge, Microsoft.Office.Interop.Visio.Shape cabinet) : base(bridge, cabinet)
        {
            this.bridge = bridge;
        }

        public override void DrawShape(int positionInRack)
        {
            // Dereferences SwitchModelIfKnown, so the bridge must have a switch model here.
            string platformModelName = bridge.SwitchModelIfKnown.SDS_ModelName;
            string stencilName = VisioUtils.ConvertToVisioStencilFrontATTOBridge(platformModelName);

            // An empty or null stencil name means VisioUtils returned no master for the model, so
            // drawing stops with an exception naming the model.
            if (String.IsNullOrEmpty(stencilName))
            {
                throw new Exception("Cannot find visio stencil for bridge model: " + platformModelName);
            }

            MyShape = CabinetShape.Drop(VisioEngine.BridgesStencil.Masters[stencilName], 0, 0);
            LabelShape(bridge.Name);

            MoveShapeToCabinet(positionInRack);
        }

        /// <summary>
        /// Uses the same label layout as the controller version, but through named helpers, with a
        /// vertical factor of 1800, a 5 pt character size, and the value stored in
        /// Prop.NetworkDescription.
        /// </summary>
        public override void LabelShape(string switchName)
        {
            SetVisCtlY("Height*1800");
            SetVisCtlX("Width*0.5");

            MyShape.get_CellsSRC(1, 17, 5).FormulaU = "FALSE";

            SetCharacterColor("1");
            SetCharacterSize("5 pt");

            MyShape.get_Cells("Prop.NetworkDescription.Value").FormulaU = "\"" + switchName + "\"";
            LabelStr("Bridge:", false);
            LabelProp("Prop.NetworkDescription", true);
        }

        /// <summary>
        /// Each helper below writes one raw cell; SetCharacterColor, SetVisCtlY and SetVisCtlX hit
        /// the same cells as the index writes in ControllerFrontViewDrawer.LabelShape.
        /// </summary>
        private void SetCharacterSize(string size)
        {
            MyShape.get_CellsSRC(3, 0, 7).FormulaU = size;
        }

        private void SetCharacterColor(string size)
        {
            MyShape.get_CellsSRC(3, 0, 1).FormulaU = size;
        }

        private void SetVisCtlY(string hight)
        {
            MyShape.get_CellsSRC(9, 0, 1).FormulaU = hight;
        }

        private void SetVisCtlX(string width)
        {
            MyShape.get_CellsSRC(9, 0, 0).FormulaU = width;
        }
    }

    /// <summary>
    /// Holds the state for one controller's rear view: the platform row read at construction, IO
    /// expansion module shapes keyed by controller name, and the drawn PCI card shapes.
    /// </summary>
    public class FilerRearViewDrawer
    {
        /// <summary>
        /// Filled by DrawCard with keys such as "node1:3" for the card in slot 3 of controller
        /// node1; Dictionary.Add throws on a repeated key, and DrawCard's catch turns that into a
        /// message box.
        /// </summary>
        public Dictionary<string, Microsoft.Office.Interop.Visio.Shape> PCICardShapes { get; private set; }

        /// <summary>
        /// Written by AddIOXMModule and read by DrawPCICards, so a module must be added before the
        /// cards are drawn for upper-slot cards to land on it.
        /// </summary>
        private Dictionary<string, Microsoft.Office.Interop.Visio.Shape> ioxmModuleShapes;
        private PlatformModelRow platform;
        /// <summary>
        /// When true and the platform has no IO expansion module, the head container glues to
        /// chassis module B instead of A, and the shared chassis label is skipped.
        /// </summary>
        private bool isPartner;
        private GaldaLor.Synergy.Model.Things.Controller controller;
        
        public FilerRearViewDrawer(GaldaLor.Synergy.Model.Things.Controller controller, bool partner = false)
        {
            this.isPartner = partner;
            this.controller = controller;
            // The storage system must have a bound platform, since its model row is dereferenced
            // here.
            this.platform = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
            this.ioxmModuleShapes = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();
            this.PCICardShapes = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();
        }

        // 'Main function
        public Microsoft.Office.Interop.Visio.Shape DrawFilerRearView(Dictionary<string, Microsoft.Office.Interop.Visio.Shape> controllerShapes, double x, double y)
        {
            // controllerShapes is owned by the caller and shared across controllers: chassis
            // shapes sit under "<name> Chassis" and head shapes under the controller name. Returns
            // the head shape, or null when no chassis master exists or the controller name is
            // already in the dictionary.
            Microsoft.Office.Interop.Visio.Shape myShape = null;
            Microsoft.Office.Interop.Visio.Shape chassisShape = null;
            GaldaLor.Synergy.Model.Things.StorageSystem storageSystem = controller.StorageSystem;
            // Stretch and fabric MetroCluster are treated alike: each controller gets its own
            // chassis and its own name label.
            bool isStretchMetro = storageSystem.IsStrechMetroCluster || storageSystem.IsFabricMetroCluster;
            bool isSingleChassis = VisioUtils.NeedSingleChassis(storageSystem);
            bool ioxm = false;
            // A null HasIOExpansionModule counts as no module, and only "yes" counts as having one.
            if (!platform.IsHasIOExpansionModuleNull())
            {
                ioxm = platform.HasIOExpansionModule == "yes";
            }

            /*MC 2-node has no chassis but an ioxm for fas32xx. The ioxm is drown when how its pcis when the hostname is passed in if drawfilerearview for the H shape*/
            if (isSingleChassis || ioxm)
            {
                // The chassis key is per controller when there is an IO expansion module or a
                // MetroCluster, and per storage system otherwise, so partner controllers of a
                // single-chassis system share one chassis. For example, the first call for system
                // S creates "S Chassis" at its x,y; the partner call finds it and ignores its own
                // x,y.
                string chassisIndex = string.Format("{0} Chassis", (ioxm || isStretchMetro) ? controller.Name : storageSystem.GetStorageSystemName());

                if (!controllerShapes.ContainsKey(chassisIndex))
                {
                    chassisShape = MakeChassisRear(x, y, platform.PlatformName);
                    if (chassisShape == null)
                    {
                        return null;
                    }
                    controllerShapes.Add(chassisIndex, chassisShape);
                }
                else
                {
                    chassisShape = controllerShapes[chassisIndex];
                }

                // The chassis is labelled here, with the controller name, only for MetroCluster.
                if (!isPartner || isStretchMetro)
                {
                    if (isStretchMetro)
                    {
                        LabelHeadRear(chassisShape, controller.Name, "Right");
                    }
                }

                if (isStretchMetro)
                {
                    // A MetroCluster chassis is keyed per controller, and its container always
                    // glues to module A.
                    myShape = MakeHeadRearContainer(chassisShape, platform.PlatformName, false);
                }
                else
                {
                    /*ioxm => always connecte to chassis'A'*/
                    myShape = MakeHeadRearContainer(chassisShape, platform.PlatformName, !ioxm && isPartner);
                }

                // The IO expansion module takes module B of the controller's chassis; it is added
                // before DrawPCICards so the upper slots can find it.
                if (ioxm)
                {
                    AddIOXMModule(chassisShape, controller.Name, platform);
                    LabelHeadRear(chassisShape, controller.Name, "Right");
                }
                else if (!isPartner && !isStretchMetro)
                {
                    // A shared chassis is labelled only on the non-partner call, with the storage
                    // system name, so the label is written once.
                    LabelHeadRear(chassisShape, storageSystem.GetStorageSystemName(), "Right");
                }
            }
            else
            {
                // Without a single chassis or an IO expansion module, the controller is one
                // standalone head shape dropped at x,y and labelled with its own name.
                myShape = MakeHeadRear(x, y, platform.PlatformName);
                LabelHeadRear(myShape, controller.Name, "Right");
            }


            // Site labels apply only to MetroCluster controllers that have a site.
            if (isStretchMetro && controller.Site != null)
            {
                LabelSiteRear(x, y, controller.Site.Name);
            }

            // Cards are glued to the head shape, or to the IO expansion module for the upper
            // slots.
            DrawPCICards(controller, myShape);

            // A repeated controller name shows a message box and returns null instead of replacing
            // the earlier shape.
            if (!controllerShapes.ContainsKey(controller.Name))
            {
                controllerShapes.Add(controller.Name, myShape);
            } else
            {
                Interaction.MsgBox("Duplicate Controller names in Dictionary", MsgBoxStyle.OkOnly, null);
                return null;
            }

            return myShape;
        }
        
        public void LabelSiteRear(double x, double y, string name)
        {
            // Draws a text-only rectangle 25 wide and 3 tall, starting 20 above y, that carries
            // the site name at 10 pt.
            Microsoft.Office.Interop.Visio.Shape tempShape = VisioEngine.CurrentPageObj.DrawRectangle(x, y + 20, x + 25, y + 23);
            tempShape.Text = name;
            tempShape.TextStyle = "Normal";
            tempShape.LineStyle = "Text Only";
            tempShape.FillStyle = "Superfine";
            tempShape.get_CellsSRC(3, 0, 7).FormulaU = "10 pt";
            tempShape.get_CellsSRC(4, 0, 6).FormulaU = "0";
            tempShape.get_CellsSRC(1, 11, 0).FormulaU = "1 pt";
            tempShape.get_CellsSRC(1, 11, 1).FormulaU = "1 pt";
        }

        // 'Functions to create shapes                         
        public static Microsoft.Office.Interop.Visio.Shape MakeChassisRear(double x, double y, string model)
        {
            string stencilName = string.Empty;
            Microsoft.Office.Interop.Visio.Shape chassisShape = null;

            // The stencil document follows the prefix of the derived master name, FAS or V; any
            // other name shows a message box and returns null, which DrawFilerRearView passes on
            // as null.
            stencilName = VisioUtils.ConvertModelNameToChassisRearStencilName(model);
            if (stencilName.StartsWith("FAS"))
            {
                chassisShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.FASStencil.Masters[stencilName], x, y);
            }
            else if (stencilName.StartsWith("V"))
            {
                chassisShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.VSeriesStencil.Masters[stencilName], x, y);
            }
            else
            {
                Interaction.MsgBox("There is no chassis stencil found for " + model, MsgBoxStyle.OkOnly, null);
            }

            return chassisShape;
        }

        /// <summary>
        /// Drops a head container and glues its BeginX and EndX to the chassis cells
        /// Connections.ModuleABegin and Connections.ModuleAEnd, or to the ModuleB cells when
        /// partner is true. The stencil document follows the model name, not the master name:
        /// models starting with V use VSeriesStencil and every other model uses FASStencil.
        /// </summary>
        public static Microsoft.Office.Interop.Visio.Shape MakeHeadRearContainer(Microsoft.Office.Interop.Visio.Shape chassisShape, string model, bool partner)
        {
            Microsoft.Office.Interop.Visio.Shape containerShape = null;
            string stencilName = VisioUtils.ConvertModelNameToHeadRearContainerStencilName(model);

            if (model.StartsWith("V"))
            {
                containerShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.VSeriesStencil.Masters[stencilName], 0, 0);
            }
            else
            {
                containerShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.FASStencil.Masters[stencilName], 0, 0);
            }

            string beginConn = string.Empty;
            string endConn = string.Empty;
            beginConn = string.Format("Connections.Module{0}Begin", partner ? "B" : "A");
            endConn = string.Format("Connections.Module{0}End", partner ? "B" : "A");

            Cell beginCell = null, endCell = null;

            beginCell = containerShape.CellsU["BeginX"];
            endCell = chassisShape.CellsU[beginConn];

            beginCell.GlueTo(endCell);

            beginCell = containerShape.CellsU["EndX"];
            endCell = chassisShape.CellsU[endConn];

            beginCell.GlueTo(endCell);

            return containerShape;
        }

        /// <summary>
        /// Drops a standalone head at x,y; master names starting with V come from VSeriesStencil
        /// and all others from FASStencil.
        /// </summary>
        public static Microsoft.Office.Interop.Visio.Shape MakeHeadRear(double x, double y, string model)
        {
            Microsoft.Office.Interop.Visio.Shape myShape = null;
            string stencilName = VisioUtils.ConvertModelNameToHeadRearViewStencilName(model);

            if (stencilName.StartsWith("V"))
            {
                myShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.VSeriesStencil.Masters[stencilName], x, y);
            }
            else
            {
                myShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.FASStencil.Masters[stencilName], x, y);
            }

            return myShape;
        }

        // 'Functions to populate the shape Labels

        public static void LabelHeadRear(Microsoft.Office.Interop.Visio.Shape headShape, string hostName, [Optional] string labelSide)
        {
            string visCtlX = string.Empty;
            // Only the exact string "Right" places the label at +0.95 of the width; any other
            // value places it at -0.95.
            if (labelSide == "Right")
            {
                visCtlX = "Width*0.95";
            }
            else
            {
                visCtlX = "Width*-0.95";
            }

            headShape.get_CellsSRC(9, 0, 1).FormulaU = "Height*0.36";
            headShape.get_CellsSRC(9, 0, 0).FormulaU = visCtlX;
            headShape.get_CellsSRC(1, 17, 5).FormulaU = "FALSE";
            headShape.get_CellsSRC(3, 0, 1).FormulaU = "0";
            headShape.get_CellsSRC(4, 0, 6).FormulaU = "0";

            // Quotes the hostname so the property holds a string, then writes the literal and an
            // appended field through VisioUtils helpers, in the same order FrontViewDrawer uses
            // LabelStr and LabelProp.
            headShape.get_Cells("Prop.NetworkName.Value").FormulaU = string.Format("\"{0}\"", hostName);

            VisioUtils.LabelString(headShape, "Hostname: ", false);
            VisioUtils.LabelProperty(headShape, "Prop.NetworkName", true);
        }

        // Used to add IOXM Moudules to Filer Views
        public void AddIOXMModule(Microsoft.Office.Interop.Visio.Shape myShape, string controllerName, PlatformModelRow model)
        {
            string moduleType = string.Empty;
            Microsoft.Office.Interop.Visio.Shape myIOXM = null;
            string beginConn = "Connections.ModuleBBegin";
            string endConn = "Connections.ModuleBEnd";
            Masters ModuleMasters = null;


            // Repeats the platform check, so a call for a platform without a module does nothing.
            if (!model.IsHasIOExpansionModuleNull() && model.HasIOExpansionModule == "yes")
            {
                // The stencil document and the module master both come from model.Name prefixes.
                // Only FAS32, V32, FAS62 and V62 names get a module; other names return without
                // drawing one, and DrawPCICards then places every card on the head.
                if (model.Name.StartsWith("FAS"))
                {
                    ModuleMasters = VisioEngine.FASStencil.Masters;
                }
                else if (model.Name.StartsWith("V"))
                {
                    ModuleMasters = VisioEngine.VSeriesStencil.Masters;
                }
                else
                {
                    return;
                }

                if (model.Name.StartsWith("FAS32"))
                {
                    moduleType = "FAS32xx IOXM";
                }
                else if (model.Name.StartsWith("V32"))
                {
                    moduleType = "V32xx IOXM";
                }
                else if (model.Name.StartsWith("FAS62"))
                {
                    moduleType = "FAS62xx IOXM Module";
                }
                else if (model.Name.StartsWith("V62"))
                {
                    moduleType = "V62xx IOXM Module";
                }
                else
                {
                    return;
                }

                // Dropped at 0,0 and glued to the chassis module B connections, the same place a
                // partner head container would use.
                myIOXM = VisioEngine.CurrentPageObj.Drop(ModuleMasters[moduleType], 0, 0);

                Cell beginCell = null, endCell = null;
                beginCell = myIOXM.CellsU["BeginX"];
                endCell = myShape.CellsU[beginConn];
                beginCell.GlueTo(endCell);

                beginCell = myIOXM.CellsU["EndX"];
                endCell = myShape.CellsU[endConn];
                beginCell.GlueTo(endCell);

                // Dictionary.Add throws if this controller name already has a module in this
                // instance.
                ioxmModuleShapes.Add(controllerName, myIOXM);
            }
        }

        /// <summary>
        /// Draws one card per slot number above 0 and chooses the target shape for each card.
        /// </summary>
        public void DrawPCICards(GaldaLor.Synergy.Model.Things.Controller controller, Microsoft.Office.Interop.Visio.Shape controllerShape)
        {
            Microsoft.Office.Interop.Visio.Shape ioxmShape = null;

            if (!platform.IsHasIOExpansionModuleNull() && platform.HasIOExpansionModule == "yes")
            {
                ioxmModuleShapes.TryGetValue(controller.Name, out ioxmShape);
            }

            // Cards in slot 0 or below are skipped, and when several cards share a slot, only the
            // first one listed is kept.
            controller.Cards.Where(card => card.Slot > 0).GroupBy(c => c.Slot).Select(grp => grp.First()).ToList().ForEach(card =>
            {
                // Upper slots go to the IO expansion module: slots above 2 on FAS32/V32 and above
                // 6 on FAS62/V62. For example, on a FAS32xx with a module, slot 3 glues to the
                // module's PCI3 connections and slot 1 to the head. Each return ends only this
                // card's lambda, so it works like continue.
                if (ioxmShape != null)
                {
                    if ((platform.Name.StartsWith("FAS32") || platform.Name.StartsWith("V32")) && card.Slot > 2)
                    {
                        DrawCard(ioxmShape, controller.Name, card.PartNumberMask, card.Slot);
                        return;
                    }
                    else if (platform.Name.StartsWith("FAS62") || platform.Name.StartsWith("V62"))
                    {
                        if (card.Slot > 6)
                        {
                            DrawCard(ioxmShape, controller.Name, card.PartNumberMask, card.Slot);
                            return;
                        }
                    }
                }

                // Reached when there is no module or when the slot belongs on the head.
                DrawCard(controllerShape, controller.Name, card.PartNumberMask, card.Slot);
            });
        }

        // This function connects the card to the chassis.  It is assumed that slot number 1 is farthest to the left when looking at the 
        // back of the system
        private void DrawCard(Microsoft.Office.Interop.Visio.Shape myShape, string name, string partNumber, int slot)
        {
            // Connection cells are named by slot, so slot 4 glues to Connections.PCI4Begin and
            // Connections.PCI4End on the target shape.
            string beginConn = string.Format("Connections.PCI{0}Begin", slot);
            string endConn = string.Format("Connections.PCI{0}End", slot);
            Cell beginCell = null, endCell = null;
            Microsoft.Office.Interop.Visio.Shape myPcicard = null;
            
            // Any failure here, whether in the master lookup, a missing connection cell or a
            // duplicate key in PCICardShapes, is caught and reported in a message box, and drawing
            // goes on with the next card.
            try
            {
                myPcicard = MakeCardShape(partNumber);
                beginCell = myPcicard.CellsU["BeginX"];
                endCell = myShape.CellsU[beginConn];
                beginCell.GlueTo(endCell);

                beginCell = myPcicard.CellsU["EndX"];
                endCell = myShape.CellsU[endConn];
                beginCell.GlueTo(endCell);

                PCICardShapes.Add(string.Format("{0}:{1}", name, slot), myPcicard);
                return;
            }
            catch
            {
                Interaction.MsgBox(string.Format("Unable to draw PCI card: {0}({1}) on slot {2}. Please report this error to Synergy support team", name, partNumber, slot), MsgBoxStyle.OkOnly, null);
            }
        }

        private Microsoft.Office.Interop.Visio.Shape MakeCardShape(string partNumber)
        {
            string stencilName = string.Empty;
            Microsoft.Office.Interop.Visio.Shape cardShape = null;
            // Dropped at 0,0 because DrawCard positions it by gluing.
            stencilName = VisioUtils.ConvertToVisioStencilPartNumberForPCICard(partNumber);
            cardShape = VisioEngine.CurrentPageObj.Drop(VisioEngine.IOStencil.Masters[stencilName], 0, 0);
            return cardShape;
        }
    }
}
