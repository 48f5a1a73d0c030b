/*
 * Draws a storage controller's rear view onto the current Aspose.Diagram page. It places either a
 * chassis with a head container and an optional IOXM module, or an older head-only shape, and then
 * places PCI cards on whichever of these fits each card's slot. DrawFilerRearView is the entry
 * point and calls the other methods in order. Every shape-making method follows the same pattern:
 * find a master by name in a stencil, copy it into the document's masters if no master of that
 * name is there yet, and drop a shape on the current page. AddIOXMModule fills ioxmModuleShapes by
 * controller name and DrawPCICards reads it, so the module must exist before cards are placed for
 * any card to land on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Diagram;

using Microsoft.VisualBasic;
using System.Data;
using System.Windows;

using GaldaLor.Synergy.Model;
using System.Security.Cryptography;

using static GaldaLor.Synergy.Data.DM;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Common;



namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
	public class FilerRearViewDrawer
	{

#region "Class variables"

/// <summary>
/// Dictionary of the IOXM module shapes. Key is controller name
/// </summary>
/// <remarks></remarks>
		private Dictionary<string, Shape> ioxmModuleShapes;

		/// <summary>
		/// PCI card shapes keyed "controllerName:slot", for example "ctrlA:3"; filled only by
		/// DrawCard.
		/// </summary>
		public Dictionary<string, Shape> PCICardShapes { get; private set; }

// The platform of the controller
private PlatformModelRow platform;
// Is this a partner?
private bool isPartner;
// And the controller object itself
private Controller controller;
#endregion

#region "Constructor"

		/// <summary>
		/// The platform row read here drives every later choice of stencil, IOXM and slot split.
		/// The partner flag only changes labeling and the container's partner argument.
		/// </summary>
		public FilerRearViewDrawer(Controller controller, bool partner = false)
		{
			this.isPartner = partner;
			this.controller = controller;

			// Get the platform row
			platform = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;

			// Initialize the dictionaries
			ioxmModuleShapes = new Dictionary<string, Shape>();
			PCICardShapes = new Dictionary<string, Shape>();

			
		}


		#endregion

#region "DrawRearView"

		/// <summary>
		/// Draws the headshelf.  Persist them in the controllerShapes dictionary
		/// </summary>
		/// <param name="controllerShapes">Reference to the persist dictionary that we'll add controller names, chassis and head stencils</param>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public Shape DrawFilerRearView(Dictionary<string, Shape> controllerShapes, double x, double y)
		{

			Shape parentHeadRear = new Shape();
			Shape chassisCommonShape = new Shape();

			
			var ss = controller.StorageSystem;
			// Stretch and fabric MetroCluster systems give each controller its own chassis, keyed
			// by controller name, instead of sharing one keyed by system name.
			bool isSharedChassis = ss.IsStrechMetroCluster || ss.IsFabricMetroCluster;
			bool needSingleChassis = VisioUtils.NeedSingleChassis(ss);
			bool hasIOXM = false;

			// When the column is null, hasIOXM stays false.
			if (!platform.IsHasIOExpansionModuleNull())
			{
				// Only "yes" counts as having an IOXM, matching AddIOXMModule and DrawPCICards.
				hasIOXM = platform.HasIOExpansionModule == "yes";
			}

			#region "drawing that chassis is there"

			// Chassis path: the chassis is looked up or drawn first, and the head container is
			// made on top of it.
			if (needSingleChassis || hasIOXM) // regardless of chassisShape or not
			{

				// first look up the shared chassis by the name of ss parent. 
				string chassisKey = string.Format("{0} Chassis", hasIOXM || isSharedChassis ? controller.Name : GaldaLor.Synergy.Model.Things.ExtendsStorageSystem.GetStorageSystemName(ss));

				// The key is "{name} Chassis", where name is the controller name when there is an
				// IOXM or a shared chassis, and the storage system name otherwise. Example:
				// controllers n1 and n2 of system ss1 with neither flag both use "ss1 Chassis", so
				// the second call reuses the chassis drawn by the first, provided the caller
				// passes the same dictionary.
				if (!controllerShapes.ContainsKey(chassisKey)) 
				{
					// need to draw chassis if not there
					chassisCommonShape = MakeChassisRear(x, y, platform.PlatformName);
					// Storing the chassis here is what lets a later partner call find it instead
					// of drawing a second one.
					controllerShapes.Add(chassisKey, chassisCommonShape);

				}
				else
				{
					chassisCommonShape = controllerShapes[chassisKey];
				}

				// Only shared-chassis systems label in this block, and each controller labels its
				// own chassis with its hostname.
				if (!isPartner || isSharedChassis)
				{
					// no label for next HA partner that is on the same chassis
					if (isSharedChassis)
					{
						LabelHeadRear(chassisCommonShape, controller.Name, "Right");
					}
				}

				// always make the container
				// container is different from common because it has no left/right label 

				if (isSharedChassis)
				{
					
					parentHeadRear = MakeHeadRearContainer(chassisCommonShape, platform.PlatformName, false);
					
				}
				else
				{

					// The partner flag is passed as true only for a partner without an IOXM.
					parentHeadRear = MakeHeadRearContainer(chassisCommonShape, platform.PlatformName, !hasIOXM && isPartner ); 
					
				}

				// label the chassis if not IOXM or not partner
				if (hasIOXM)
				{
					// draw the ioxm, tracked by controller name
					AddIOXMModule(chassisCommonShape, controller.Name, platform);
					// An IOXM chassis belongs to one controller, so it is labeled with that
					// controller's name after the module is added.
					LabelHeadRear(chassisCommonShape, controller.Name, "Right");

				}
				else if (!isPartner && !isSharedChassis)
				{

					// Only the first, non-partner controller labels a chassis shared by name with
					// the system name, so the chassis gets this label once.
					LabelHeadRear(chassisCommonShape, GaldaLor.Synergy.Model.Things.ExtendsStorageSystem.GetStorageSystemName(ss), "Right");

				}


			}
			else // reg
			{
				// Neither a single chassis nor an IOXM: the old-style head rear is drawn at x,y
				// and labeled directly.
				parentHeadRear = MakeHeadRear(x, y, platform.PlatformName);
				LabelHeadRear(parentHeadRear, controller.Name, "Right");
			}
			#endregion


			#region "DrawingOtherStuff"


			// Cards are drawn before the duplicate-name check below, so they are already on the
			// page even when that check returns null.
			DrawPCICards(controller, parentHeadRear);

			// keep a list of controller shapes
			if (!controllerShapes.ContainsKey(controller.Name))
			{
				// Records the head shape under the controller name so callers can find it later.
				controllerShapes.Add(controller.Name, parentHeadRear);
			}
			else
			{
				// On a duplicate controller name the user sees a message and gets null, though the
				// chassis, head and card shapes have already been added.
				Interaction.MsgBox("Duplicate Controller names in Dictionary", MsgBoxStyle.OkOnly, null);
				return null;
			}
			#endregion

			return parentHeadRear;

		}

		#endregion


#region "Different Models and Grouping"


		/// <summary>
		/// Draws the chassis rear that is required by all
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static Shape MakeChassisRear(double x, double y, string model)
		{

			string stencilShapeName = string.Empty;


			Shape retShape = new Shape();
			// The converted stencil name chooses the stencil: a "FAS" prefix uses the FAS stencil
			// and a "V" prefix uses the V-series stencil.
			stencilShapeName = VisioUtils.ConvertModelNameToChassisRearStencilName(model);

			Master fasMaster = new Master();
			Master vMaster = new Master();
			Master dropMaster = new Master();
			long dropID = 0;
			long myID = 0;
			bool foundMaster = false;

			// make chassis
			if (stencilShapeName.StartsWith("FAS"))
			{


				// If no master matches, fasMaster stays the blank Master created above.
				foreach (Master mstr in VisioEngine.FASStencil.Masters)
				{
					if (mstr.Name == stencilShapeName)
					{
						fasMaster = mstr;
						break;
					}
				}


				// Checking the document's masters by name keeps each master from being added to
				// the document more than once.
				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == stencilShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				if (!foundMaster)
				{
					// Copies the stencil master by its ID into the document so the page can use it
					// by name.
					dropMaster = VisioEngine.FASStencil.Masters.GetMaster(fasMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}

				// AddShape places an instance of the named master at x,y and returns its ID, and
				// GetShape fetches the placed shape by that ID.
				dropID = VisioEngine.CurrentPageObj.AddShape(x, y, fasMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(dropID);

			}
			else if (stencilShapeName.StartsWith("V"))
			{


				foreach (Master mstr in VisioEngine.VSeriesStencil.Masters)
				{
					if (mstr.Name == stencilShapeName)
					{
						vMaster = mstr;
						break;
					}
				}


				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == stencilShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				if (!foundMaster)
				{
					dropMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(vMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}

				myID = VisioEngine.CurrentPageObj.AddShape(x, y, vMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(myID);

			}
			else // no stencil found show message box
			{

				// With no matching prefix the user sees a message, and the placeholder Shape
				// created above, which was never added to the page, is returned.
				Interaction.MsgBox("There is no chassis stencil found for " + model, MsgBoxStyle.OkOnly, null);
			}

			return retShape;
		}

		#region "FoundationFilershelfContainers"

		// draws the FAS/V head stencil on top of the chassis stencil
		public static Shape MakeHeadRearContainer(Shape chassisShape, string model, bool partner)
		{

			Shape retShape = null;
			string headShapeName = VisioUtils.ConvertModelNameToHeadRearContainerStencilName(model);

			Master fasMaster = new Master();
			Master vMaster = new Master();
			Master dropMaster = new Master();
			long dropID;
			long myID;
			bool foundMaster = false;

			// Unlike MakeChassisRear, this branches on the raw model name, and any model not
			// starting with "V" takes the FAS branch.
			if (model.StartsWith("V"))
			{

				foreach (Master mstr in VisioEngine.VSeriesStencil.Masters)
				{
					if (mstr.Name == headShapeName)
					{
						vMaster = mstr;
						break;
					}
				}

				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == headShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				if (!foundMaster)
				{
					dropMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(vMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}

				// The container is dropped at the page origin (0,0), not at the chassis
				// coordinates.
				myID = VisioEngine.CurrentPageObj.AddShape(0, 0, vMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(myID);

			}
			else // model FAS
			{
				foreach (Master mstr in VisioEngine.FASStencil.Masters)
				{
					if (mstr.Name == headShapeName)
					{
						fasMaster = mstr;
						break;
					}
				}

				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == headShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				if (!foundMaster)
				{
					dropMaster = VisioEngine.FASStencil.Masters.GetMaster(fasMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}

				dropID = VisioEngine.CurrentPageObj.AddShape(0, 0, fasMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(dropID);

			}

// glueing of container done here.


			retShape.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, chassisShape);

			


			return retShape;
		}

		#endregion


		/// <summary>
		/// This is for old-style FAS/V head shelf rears that do not have the chassis
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static Shape MakeHeadRear(double x, double y, string model)
		{

			Shape retShape = null;
			// convert models
			string headShapeName = VisioUtils.ConvertModelNameToHeadRearViewStencilName(model);

			Master fasMaster = new Master();
			Master vMaster = new Master();
			Master dropMaster = new Master();
			long dropID = 0;
			long myID = 0;
			bool foundMaster = false;

			// Branches on the converted stencil name, and anything not starting with "V" takes the
			// FAS branch.
			if (headShapeName.StartsWith("V"))
			{

				foreach (Master mstr in VisioEngine.VSeriesStencil.Masters)
				{
					if (mstr.Name == headShapeName)
					{
						vMaster = mstr;
						break;
					}
				}

				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == headShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				// My stencils don't quite have the same IDs as the ones in the VisioEngine
				if (!foundMaster)
				{
					dropMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(vMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}


				myID = VisioEngine.CurrentPageObj.AddShape(x, y, vMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(myID);

			}
			else // FAS
			{
				foreach (Master mstr in VisioEngine.FASStencil.Masters)
				{
					if (mstr.Name == headShapeName)
					{
						fasMaster = mstr;
						break;
					}
				}

				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == headShapeName)
					{
						foundMaster = true;
						break;
					}
				}

				// My stencils don't quite have the same IDs as the ones in the VisioEngine
				if (!foundMaster)
				{
					dropMaster = VisioEngine.FASStencil.Masters.GetMaster(fasMaster.ID);
					VisioEngine.DocObj.Masters.Add(dropMaster);
				}
				
				dropID = VisioEngine.CurrentPageObj.AddShape(x, y, fasMaster.Name);
				retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(dropID);

			}

			return retShape;
		}

		#endregion

#region "Labeling Stencils"

		/// <summary>
		/// Any labelSide other than "Right", including an omitted one, gives a negative X factor,
		/// which puts the label on the left.
		/// </summary>
		public static void LabelHeadRear(Shape headShape, string hostName, [Optional] string labelSide)
		{
			string setString = string.Empty;
			if (labelSide == "Right")
			{
				setString = "Width*0.95";
			}
			else
			{
				setString = "Width*-0.95";
			}
			// Adds a control point at X = ±0.95 × Width and Y = 0.36 × Height; for a width of 10
			// and "Right", X is 9.5. Every call adds another control, so labeling a shape twice
			// leaves two controls on it.
			Aspose.Diagram.Control cntrlYPTxt = new Aspose.Diagram.Control();
			cntrlYPTxt.Y.Ufe.F = "Height*0.36";
			cntrlYPTxt.X.Ufe.F = setString;

			headShape.Controls.Add(cntrlYPTxt);

			// Sets the text horizontal, then builds the label as the text "Hostname: " followed by
			// the shape's Prop.NetworkName field.
			headShape.TextXForm.TxtAngle.Ufe.F = "0";
			VisioUtils.LabelString(headShape, "Hostname: ", false);
			VisioUtils.LabelProperty(headShape, "Prop.NetworkName", true);

		}

		#endregion


		/// <summary>
		/// Draws nothing unless the platform says "yes" and its name starts with FAS32, V32, FAS62
		/// or V62. In every other case no entry is added for the controller, and DrawPCICards then
		/// puts all its cards on the head shape.
		/// </summary>
		public void AddIOXMModule(Shape myShape, string controllerName, PlatformModelRow model)
		{

			string myModel = string.Empty;
			Shape ioxmShape = null;

			MasterCollection mCollection = null;

			if (!model.IsHasIOExpansionModuleNull() && model.HasIOExpansionModule == "yes")
			{

				// only allow drawings of FAS or V models capable of having an IOXM drawer

				if (model.Name.StartsWith("FAS"))
				{
					mCollection = VisioEngine.FASStencil.Masters;
				}
				else if (model.Name.StartsWith("V"))
				{
					mCollection = VisioEngine.VSeriesStencil.Masters;
				}
				else
				{
					return;
				}

				if (model.Name.StartsWith("FAS32"))
				{
					myModel = "FAS32xx IOXM";
				}
				else if (model.Name.StartsWith("V32"))
				{
					myModel = "V32xx IOXM";

				}
				else if (model.Name.StartsWith("FAS62"))
				{
					myModel = "FAS62xx IOXM Module";
				}
				else if (model.Name.StartsWith("V62"))
				{
					myModel = "V62xx IOXM Module";
				}
				else
				{
					// ignore for now
					return;
				}

				// check to see if the master is already in the document
				bool foundMaster = false;
				Master mct = new Master();
				foreach (Master mstr in mCollection)
				{
					if (mstr.Name == myModel)
					{
						mct = mstr;
						break;
					}
				}

				foreach (Master dm in VisioEngine.DocObj.Masters)
				{
					if (dm.Name == myModel)
					{
						foundMaster = true;
						break;
					}
				}

				Master dropMaster = new Master();
				if (!foundMaster)
				{
					// The prefix is checked again to pick the stencil that mct came from.
					if (model.Name.StartsWith("FAS"))
					{
						dropMaster = VisioEngine.FASStencil.Masters.GetMaster(mct.ID);
						VisioEngine.DocObj.Masters.Add(dropMaster);
					}
					else if (model.Name.StartsWith("V"))
					{
						dropMaster = VisioEngine.VSeriesStencil.Masters.GetMaster(mct.ID);
						VisioEngine.DocObj.Masters.Add(dropMaster);
					}


				}

				// The module is dropped at the origin and passed to GluedShapes with the given
				// chassis shape.
				long myID = VisioEngine.CurrentPageObj.AddShape(0, 0, mct.Name);
				ioxmShape = VisioEngine.CurrentPageObj.Shapes.GetShape(myID);

				ioxmShape.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, myShape);

				// Dictionary.Add throws if this controller name is already present, so the method
				// adds one module per controller per drawer.
				ioxmModuleShapes.Add(controllerName, ioxmShape);
			}

		}


		#region "PCI cards"



		/// <summary>
		/// Cards in slot 0 or lower are skipped. With an IOXM, FAS32/V32 send slots above 2 to the
		/// module, and FAS62/V62 send slots above 6; for example, on FAS62 slot 7 goes to the IOXM
		/// and slot 3 goes to the head. Without an IOXM shape every card goes to the head. Platform
		/// checks use the platform field, not the controller argument's system.
		/// </summary>
		public void DrawPCICards(Controller controller, Shape controllerShape)
		{
			// get the iOXM shape if there is one
			Shape ioxmShape = null;
			if (!platform.IsHasIOExpansionModuleNull() && platform.HasIOExpansionModule == "yes")
			{
				// TryGetValue leaves ioxmShape null when AddIOXMModule added nothing for this
				// controller.
				ioxmModuleShapes.TryGetValue(controller.Name, out ioxmShape);
			}

			foreach (var card in controller.Cards.Where(card => card.Slot > 0).ToList())
			{
				if (ioxmShape != null)
				{
					if ((platform.Name.StartsWith("FAS32") || platform.Name.StartsWith("V32")) && card.Slot > 2)
					{
						this.DrawCard(ioxmShape, controller.Name, card.PartNumberMask, card.Slot);
					}
					else if ((platform.Name.StartsWith("FAS62") || platform.Name.StartsWith("V62")))
					{
						if (card.Slot > 6)
						{
							this.DrawCard(ioxmShape, controller.Name, card.PartNumberMask, card.Slot);
						}
						else
						{
							DrawCard(controllerShape, controller.Name, card.PartNumberMask, card.Slot);
						}
					}
					else
					{
						DrawCard(controllerShape, controller.Name, card.PartNumberMask, card.Slot);
					}
				}
				else
				{
					DrawCard(controllerShape, controller.Name, card.PartNumberMask, card.Slot);

				}

			}
		}

		/// <summary>
		/// Any exception while making, gluing or recording the card, including a repeated
		/// "name:slot" key, becomes a message box and the card is left out of PCICardShapes.
		/// </summary>
		private void DrawCard(Shape myShape, string name, string partNumber, int slot)
		{

			Shape prtShape = null;

			try
			{
				// draw card
				prtShape = MakeCardShape(partNumber);

				prtShape.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, myShape);
				PCICardShapes.Add(String.Format("{0}:{1}", name, slot) , prtShape);
				
				

			}
			catch
			{
				Interaction.MsgBox(string.Format("Unable to draw PCI card: {0}({1}) on slot {2}. Please report this error to Synergy support team", name, partNumber, slot), MsgBoxStyle.OkOnly, null);
			}
		}

		



		#endregion
		#region "MiscDrawings"

		/// <summary>
		/// The part number is converted to a symbol that names a master in the IO stencil, which is
		/// copied into the document on first use and dropped at the origin.
		/// </summary>
		private Shape MakeCardShape(string partNumber)
		{
			string symbol = string.Empty;

			Shape retShape = null;
			// convert part number to visio symbol

			symbol = VisioUtils.ConvertToVisioStencilPartNumberForPCICard(partNumber);

			Master prtMaster = new Master();
			bool foundMaster = false;
			foreach (Master mstr in VisioEngine.IOStencil.Masters)
			{
				if (mstr.Name == symbol)
				{
					prtMaster = mstr;
					break;
				}
			}

			foundMaster = false;
			foreach (Master dm in VisioEngine.DocObj.Masters)
			{
				if (dm.Name == symbol)
				{
					foundMaster = true;
					break;
				}
			}

			Master dropMaster = new Master();
			if (!foundMaster)
			{
				dropMaster = VisioEngine.IOStencil.Masters.GetMaster(prtMaster.ID);
				VisioEngine.DocObj.Masters.Add(dropMaster);
			}


			// Plop PCI card Shape
			long prtID = VisioEngine.CurrentPageObj.AddShape(0, 0, prtMaster.Name);
			retShape = VisioEngine.CurrentPageObj.Shapes.GetShape(prtID);

			return retShape;
		}


		#endregion

	}

}
