/*
 * Draws rear-view cabling pages with Aspose.Diagram and holds the state shared by the concrete
 * rear-view generators. VisioOutputShelvesRear walks the non-empty stacks; at set stack counts it
 * calls StartNewPage and OutputSystemRear, which hands each controller to the abstract
 * VisioOutputFilersRear, and then it calls the abstract DrawShelf for every shelf. StartNewPage
 * empties the per-page shape and loop maps, places a title block, and calls SetScale, which fills
 * the geometry fields that LoopTableY and the subclasses read. Most drawing helpers repeat one
 * pattern: find a master by name in a VisioEngine stencil, copy it into VisioEngine.DocObj when
 * the document lacks it, then add a shape to VisioEngine.CurrentPageObj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Aspose.Diagram;

using GaldaLor.Synergy.MyPortfolio.Model;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.VisioGenerator;
using GaldaLor.Synergy.Model.Building;

using MessageBox = System.Windows.MessageBox;
using System.Windows;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
	/// <summary>
	/// This Base class holds members and methods that are shared by the rear view diagram generators.
	/// </summary>
	public abstract class VisioRearView
	{
		// Key/value container for keeping track of Loop information and linking between controller out (via LinkedPortIfKnown) and stack in ports.
		protected Dictionary<string, ShelfCoordinates> LoopAddress { get; set; }
		/// <summary>
		/// StartNewPage does not clear this map, unlike LoopAddress, so its entries survive from
		/// one page to the next.
		/// </summary>
		protected Dictionary<string, FMCShelfCoordinates> FMCStackCoordinates { get; set; }
		/// <summary>
		/// Each concrete generator implements this entry point; nothing in this class calls it.
		/// </summary>
		public abstract void DoRearView();
		public abstract double ShelfX(long col);
		public abstract double ShelfY(long row, long shelfid);
		/// <summary>
		/// OutputSystemRear calls this once per controller, passing partner as true only for the
		/// second controller of a two-controller system.
		/// </summary>
		public abstract void VisioOutputFilersRear(Controller controller, bool partner = false);
		/// <summary>
		/// VisioOutputShelvesRear calls this for every shelf of each non-empty stack, in ascending
		/// shelf-number order, with a 1-based sequence that restarts at 1 for each stack.
		/// </summary>
		public abstract void DrawShelf(Shelf shelf, int shelfSequenve);

		#region Scaling Attributes

		/// <summary>
		/// Starts at 1, and VisioOutputShelvesRear sets it to 0 before each new page; StartNewPage
		/// picks the 3/4 inch per foot scale only when it exceeds 4.
		/// </summary>
		protected int LoopCount { get; set; }
		protected string ClusterName { get; set; }
		protected int Loops { get; set; }
		protected long Scale { get; set; }
		/// <summary>
		/// SetScale writes every value from here through Head1MiddleX for the chosen scale; for any
		/// scale other than 1.0, 0.75 or 0.5 they keep their previous values.
		/// </summary>
		protected double ShelfRow1Y { get; set; }
		protected double ShelfRow2Y { get; set; }
		protected double StartX { get; set; }
		protected double StartY { get; set; }
		protected long ColSpace { get; set; }
		protected double LoopTableRow1Y { get; set; }
		protected double LoopTableRow2Y { get; set; }
		protected double YUpper { get; set; }
		protected double YLower { get; set; }
		protected long HeadY { get; set; }
		protected long MaxColumns { get; set; }
		protected double Head1X { get; set; }
		protected double Head2X { get; set; }
		protected double Head1MiddleX { get; set; }
		protected string CName { get; set; }
		/// <summary>
		/// When true, pages hold 6 stacks instead of 12, SetScale(0.5) is used and the loop table
		/// is drawn higher.
		/// </summary>
		protected bool Is10Shelves { get; set; }
		protected int PageCount { get; set; }

		/// <summary>
		/// All four start false. The DS4243, DS4246 and DS4486 flags pick the label control offsets
		/// in LabelShelfRear, and DS4486 also shifts LoopTableY by 5.
		/// </summary>
		protected bool IsDS4243Shelve { get; set; }
		protected bool IsDS2246Shelve { get; set; }
		protected bool IsDS4486Shelve { get; set; }
		protected bool IsDS4246Shelve { get; set; }

		/// <summary>
		/// Computed once from the system in the constructor; MakeLoopInfoTable reads it to place
		/// the Out A label.
		/// </summary>
		protected bool IsStretchMetroCluster { get; set; }

		#endregion

		#region Component Containers
		//All declared as Dictionary Key-Value containers
		protected Dictionary<string, Aspose.Diagram.Shape> ControllerShapes { get; set; }
		/// <summary>
		/// StartNewPage empties ControllerShapes and PCICardShapes for each page, but
		/// FCSwitchShapes and ATTOBridgeShapes keep their entries across pages.
		/// </summary>
		protected Dictionary<string, Aspose.Diagram.Shape> PCICardShapes { get; set; }
		protected Dictionary<string, Aspose.Diagram.Shape> FCSwitchShapes { get; set; }
		protected Dictionary<string, Aspose.Diagram.Shape> ATTOBridgeShapes { get; set; }
		#endregion

		#region Object Model "live" objects for this Storage System: Object Model objects (individual "Live" objects, not containers)

		protected StorageSystem System { get; set; }
		protected Project Project { get; set; }

		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="system"></param>
		public VisioRearView(StorageSystem system)
		{
			System = system;
			// Only the reference held by VisioEngine.Project at construction is kept, so assigning
			// a different project there later does not reach this generator.
			Project = VisioEngine.Project;
			LoopCount = 1;
			Is10Shelves = false;
			IsDS4243Shelve = false;
			IsDS2246Shelve = false;
			IsDS4246Shelve = false;
			IsDS4486Shelve = false;
			IsStretchMetroCluster = ExtendsStorageSystem.IsStretchMetroCluster(system);
			PageCount = 0;
			ControllerShapes = new Dictionary<string, Aspose.Diagram.Shape>();
			LoopAddress = new Dictionary<string, ShelfCoordinates>();
			FMCStackCoordinates = new Dictionary<string, FMCShelfCoordinates>();
			PCICardShapes = new Dictionary<string, Aspose.Diagram.Shape>();
			FCSwitchShapes = new Dictionary<string, Aspose.Diagram.Shape>();
			ATTOBridgeShapes = new Dictionary<string, Aspose.Diagram.Shape>();
		}

		/// <summary>
		/// Returns the shape added at (x, y) on the current page for the shelf's rear stencil. The
		/// stencil name comes from the shelf model name and the first drive's class, or a null
		/// class when the shelf has no drives; shelfID takes no part.
		/// </summary>
		public Aspose.Diagram.Shape MakeShelfRear(Shelf shelf, int shelfID, double x, double y)
		{
			Aspose.Diagram.Shape myShape = null;
			string stencilName = "";
			bool found;
			long newShape;

			// Compose visio stencil shelf object name based on shelf type and drive class.
			stencilName = VisioUtils.ConvertToVisioStencilRearShelf(shelf.ShelfModelIfKnown.ShelfName, shelf.Drives.FirstOrDefault()?.DriveClass);

			// Find the stencil and make a reference
			Aspose.Diagram.Master stencilObj = new Aspose.Diagram.Master();
			// If no stencil master has the composed name, stencilObj stays a new empty Master, and
			// its name and ID go into the later calls.
			foreach (Aspose.Diagram.Master o in VisioEngine.DisksStencil.Masters)
			{
				if (o.Name == stencilName)
				{
					stencilObj = o;
					break;
				}
			}
			found = false;
			// Copies the master from the disks stencil into the document only when the document
			// has no master of that name, so each master is added at most once per document.
			foreach (Aspose.Diagram.Master o in VisioEngine.DocObj.Masters)
			{
				if (o.Name == stencilName)
				{
					found = true;
					break;
				}
			}
			Aspose.Diagram.Master myMaster = new Aspose.Diagram.Master();
			if (!found)
			{
				myMaster = VisioEngine.DisksStencil.Masters.GetMaster(stencilObj.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}
			newShape = VisioEngine.CurrentPageObj.AddShape(x, y, stencilObj.Name);
			myShape = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);

			return myShape;
		}

		/// <summary>
		/// Pages are cut by counting stacks, and a new page redraws the controllers before more
		/// shelves are drawn on it.
		/// </summary>
		public virtual void VisioOutputShelvesRear()
		{
			StorageSystem system = System;

			var pageNumber = 1;

			//Goes through all shelves and creates the visio objects
			int stackCount = 1;

			system.Stacks.Where(stack => stack.Shelves.Count > 0).ToList().ForEach(stack =>
				{
					// With pageNumber starting at 1, the first test is true when stackCount is 7
					// in 10-shelf or bridged mode, or 13 otherwise; pageNumber then rises, so
					// later pages start before stacks 13, 19 and so on, or 25, 37 and so on. No
					// new page is started before the first stack.
					if (((Is10Shelves || IsSystemWithStackAttachedToBridge()) && ((stackCount - (pageNumber * 6)) == 1)) ||
						(!(Is10Shelves || IsSystemWithStackAttachedToBridge()) && ((stackCount - (pageNumber * 12)) == 1)))
					{
						// Make a new Visio page
						LoopCount = 0;
						// Start a new page and put out the controllers, switches, etc... for each cabinet
						StartNewPage(ExtendsStorageSystem.GetStorageSystemName(System), Project.Name, LoopCount);
						// StartNewPage has just emptied ControllerShapes, so the controllers are
						// drawn again onto the new page.
						OutputSystemRear();

						++pageNumber;

					}

					// Counts shelves within the current stack only; it is passed to DrawShelf and
					// then incremented.
					var ShelfSequece = 1;

					//Goes through all shelves in each stack
					stack.Shelves.OrderBy(s => s.Number).ToList().ForEach(shelf =>
						{
							DrawShelf(shelf, ShelfSequece);
							ShelfSequece++;
						});

					stackCount++;
				});

		}

		/// <summary>
		/// Builds a small table of rectangles: a header naming the stack, two rows for the In A and
		/// In B ports, and two rows for the Out ports when both out values are given. Every cell
		/// uses the document's Rectangle master.
		/// </summary>
		public void MakeLoopInfoTable(string stackName, string inaport, string inbport, double x, double y, string outaport = null, string outbport = null)
		{
			Aspose.Diagram.Shape infoShp = null;
			Aspose.Diagram.Shape inaportLabelShp = null;
			Aspose.Diagram.Shape inbportLabelShp = null;
			Aspose.Diagram.Shape inaportDataShp = null;
			Aspose.Diagram.Shape inbportDataShp = null;
			Aspose.Diagram.Shape outaportLabelShp = null;
			Aspose.Diagram.Shape outbportLabelShp = null;
			Aspose.Diagram.Shape outaportDataShp = null;
			Aspose.Diagram.Shape outbportDataShp = null;
			double hcellWidth;
			string leftMargin = null;
			string rightMargin = null;

			leftMargin = "1 pt";
			rightMargin = "1 pt";

			// Used as the x extent of the header and data cells, while the label cells span
			// hcellWidth (5) from x.
			long infoTextHeight = 24;
			//this offsets the table from stack contents panel
			x++;


			hcellWidth = 5;

			//create info box.
			Aspose.Diagram.Prop hiddenProp = new Aspose.Diagram.Prop();

			Aspose.Diagram.Master rect = new Aspose.Diagram.Master();
			// If the basic stencil has no master named Rectangle, rect stays an empty Master and
			// its name is still passed to AddShape.
			foreach (Aspose.Diagram.Master item in VisioEngine.BasicStencil.Masters)
			{
				if (item.Name == "Rectangle")
				{
					rect = item;
					break;
				}
			}
			long newShape;

			bool found = false;
			foreach (Aspose.Diagram.Master item in VisioEngine.DocObj.Masters)
			{
				if (item.Name == "Rectangle")
				{
					found = true;
					break;
				}
			}

			Aspose.Diagram.Master resultMaster = new Aspose.Diagram.Master();
			if (!found)
			{
				resultMaster = VisioEngine.BasicStencil.Masters.GetMaster(rect.ID);
				VisioEngine.DocObj.Masters.Add(resultMaster);
			}

			// The table's vertical base is y + 10 in 10-shelf or bridged mode and y + 3 otherwise;
			// each port row below it steps down by 1.5.
			if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 10, (x + infoTextHeight), y + 10 + 1.5, rect.Name); }
			else
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 3, (x + infoTextHeight), y + 3 + 1.5, rect.Name); }

			// The header text is rebuilt from empty, so only the "Disk Stack Info" line and its
			// character run remain.
			infoShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			//initialize the text object
			infoShp.Chars.Clear();
			infoShp.Text.Value.Clear();

			// Cp(0) ties the text run to the first character-format row, which the Char added
			// below supplies.
			infoShp.Text.Value.Add(new Aspose.Diagram.Cp(0));
			infoShp.Text.Value.Add(new Aspose.Diagram.Txt(String.Format("Disk Stack Info: {0}", stackName)));
			infoShp.TextXForm.TxtHeight.Ufe.F = "6 pt";
			infoShp.Chars.Add(new Aspose.Diagram.Char());
			foreach (Aspose.Diagram.StyleSheet stylesheet in VisioEngine.DocObj.StyleSheets)
			{
				var name = stylesheet.Name;
			}

			//label InA
			if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 10 + -1.5, x + hcellWidth, y + 10, rect.Name); }
			else
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 3 + -1.5, x + hcellWidth, y + 3, rect.Name); }
			inaportLabelShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			inaportLabelShp.Text.Value.Add(new Aspose.Diagram.Txt("In A Port:"));
			inaportLabelShp.TextXForm.TxtAngle.Ufe.F = "0";
			inaportLabelShp.TextXForm.TxtHeight.Ufe.F = "4 pt";
			inaportLabelShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
			inaportLabelShp.TextBlock.RightMargin.Ufe.F = rightMargin;

			//label InB
			if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 10 + (2 * -1.5), x + hcellWidth, y + 10 + -1.5, rect.Name); }
			else
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 3 + (2 * -1.5), x + hcellWidth, y + 3 + -1.5, rect.Name); }
			inbportLabelShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			inbportLabelShp.Text.Value.Add(new Aspose.Diagram.Txt("In B Port:"));
			inbportLabelShp.TextXForm.TxtAngle.Ufe.F = "0";
			inbportLabelShp.TextXForm.TxtHeight.Ufe.F = "4 pt";
			inbportLabelShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
			inbportLabelShp.TextBlock.RightMargin.Ufe.F = rightMargin;


			//Data inA
			if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 10 + -1.5, x + infoTextHeight, y + 10, rect.Name); }
			else
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 3 + -1.5, x + infoTextHeight, y + 3, rect.Name); }
			inaportDataShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			inaportDataShp.Text.Value.Add(new Aspose.Diagram.Txt(inaport));
			inaportDataShp.TextXForm.TxtAngle.Ufe.F = "0";
			inaportDataShp.TextXForm.TxtHeight.Ufe.F = "5 pt";
			inaportDataShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
			inaportDataShp.TextBlock.RightMargin.Ufe.F = rightMargin;


			//Data inB
			if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 10 + (2 * -1.5), x + infoTextHeight, y + 10 + -1.5, rect.Name); }
			else
			{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 3 + (2 * -1.5), x + infoTextHeight, y + 3 + -1.5, rect.Name); }
			inbportDataShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			inbportDataShp.Text.Value.Add(new Aspose.Diagram.Txt(inbport));
			inbportDataShp.TextXForm.TxtAngle.Ufe.F = "0";
			inbportDataShp.TextXForm.TxtHeight.Ufe.F = "5 pt";
			inbportDataShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
			inbportDataShp.TextBlock.RightMargin.Ufe.F = rightMargin;


			// The Out rows appear only when both out ports are non-null. The Out A label's mode
			// test checks IsStretchMetroCluster plus any bridged stack, while the other Out cells
			// use IsSystemWithStackAttachedToBridge.
			if ((outaport != null) && (outbport != null))
			{
				//Label outA
				if (Is10Shelves || (IsStretchMetroCluster && System.Stacks.Any(stack => stack.IsStackAttachedToBridge()))) //10 shelves per stack
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 10 + (2 * -1.5), x + hcellWidth, y + 7 + -1.5, rect.Name); }
				else
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y, x + hcellWidth, y - 1.5, rect.Name); }
				// In the default mode the Out rows sit at y and y - 1.5, below the In rows, rather
				// than beside the header base.
				outaportLabelShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
				outaportLabelShp.Text.Value.Add(new Aspose.Diagram.Txt("Out A Port:"));
				outaportLabelShp.TextXForm.TxtAngle.Ufe.F = "0";
				outaportLabelShp.TextXForm.TxtHeight.Ufe.F = "4 pt";
				outaportLabelShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
				outaportLabelShp.TextBlock.RightMargin.Ufe.F = rightMargin;

				//Label outB
				if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + 7 + -1.5, x + hcellWidth, y + 4, rect.Name); }
				else
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x, y + -1.5, x + hcellWidth, y - 1.5 - 1.5, rect.Name); }
				outbportLabelShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
				outbportLabelShp.Text.Value.Add(new Aspose.Diagram.Txt("Out B Port:"));
				outbportLabelShp.TextXForm.TxtAngle.Ufe.F = "0";
				outbportLabelShp.TextXForm.TxtHeight.Ufe.F = "4 pt";
				outbportLabelShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
				outbportLabelShp.TextBlock.RightMargin.Ufe.F = rightMargin;


				//Data outA
				if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 7, x + infoTextHeight, y + 7 + -1.5, rect.Name); }
				else
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y, x + infoTextHeight, y - 1.5, rect.Name); }
				outaportDataShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
				outaportDataShp.Text.Value.Add(new Aspose.Diagram.Txt(outaport));
				outaportDataShp.TextXForm.TxtAngle.Ufe.F = "0";
				outaportDataShp.TextXForm.TxtHeight.Ufe.F = "5 pt";
				outaportDataShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
				outaportDataShp.TextBlock.RightMargin.Ufe.F = rightMargin;

				//Data outB
				if (Is10Shelves || IsSystemWithStackAttachedToBridge()) //10 shelves per stack
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y + 7 + -1.5, x + infoTextHeight, y + 4, rect.Name); }
				else
				{ newShape = VisioEngine.CurrentPageObj.AddShape(x + hcellWidth, y - 1.5, x + infoTextHeight, y - 1.5 - 1.5, rect.Name); }
				outbportDataShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
				outbportDataShp.Text.Value.Add(new Aspose.Diagram.Txt(outbport));
				outbportDataShp.TextXForm.TxtAngle.Ufe.F = "0";
				outbportDataShp.TextXForm.TxtHeight.Ufe.F = "5 pt";
				outbportDataShp.TextBlock.LeftMargin.Ufe.F = leftMargin;
				outbportDataShp.TextBlock.RightMargin.Ufe.F = rightMargin;

			}
		}

		/// <summary>
		/// Returns the Y Coordinate where the loop table should be placed.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		public double LoopTableY(long row, long col)
		{
			// Row 1 returns LoopTableRow1Y, and any other row returns LoopTableRow2Y; DS4486
			// shelves move row 1 up by 5 and the other row down by 5. At scale 0.5 with DS4486,
			// row 2 gives 117.2 + 36.75 + 30 + 5 = 188.95. The col argument is not used.
			double newY = 0;
			if (row == 1)
			{
				if (IsDS4486Shelve)
				{
					newY = LoopTableRow1Y - 5;
				}
				else
				{
					newY = LoopTableRow1Y;
				}
			}
			else
			{
				if (IsDS4486Shelve)
				{
					newY = LoopTableRow2Y + 5;
				}
				else
				{
					newY = LoopTableRow2Y;
				}
			}
			return newY;
		}


		/// <summary>
		/// Adds two control rows to the shelf shape, one with a Y formula and one with an X
		/// formula, then appends the label lines below.
		/// </summary>
		public void LabelShelfRear(Aspose.Diagram.Shape shelfShape, Shelf shelf)
		{
			// The Y control multiplier depends on the shelf-type flags: 6000 for DS4243, DS4246 or
			// DS4486, 4000 for DS2246, and 2400 for any other shelf.
			if (IsDS4243Shelve || IsDS4486Shelve || IsDS4246Shelve)
			{
				Aspose.Diagram.Control shelfControl = new Aspose.Diagram.Control();
				shelfControl.Y.Ufe.F = "Height*6000";
				shelfShape.Controls.Add(shelfControl);
			}
			else if (IsDS2246Shelve)
			{
				Aspose.Diagram.Control shelfControl = new Aspose.Diagram.Control();
				shelfControl.Y.Ufe.F = "Height*4000";
				shelfShape.Controls.Add(shelfControl);
			}
			else
			{
				Aspose.Diagram.Control shelfControl = new Aspose.Diagram.Control();
				shelfControl.Y.Ufe.F = "Height*2400";
				shelfShape.Controls.Add(shelfControl);
			}

			// The X control is Width*1.01 for DS4486 and Width*0.96 for all other shelves.
			if (IsDS4486Shelve)
			{
				Aspose.Diagram.Control shelfControl = new Aspose.Diagram.Control();
				shelfControl.X.Ufe.F = "Width*1.01";
				shelfShape.Controls.Add(shelfControl);
			}
			else
			{
				Aspose.Diagram.Control shelfControl = new Aspose.Diagram.Control();
				shelfControl.X.Ufe.F = "Width*0.96";
				shelfShape.Controls.Add(shelfControl);
			}

			shelfShape.TextXForm.TxtAngle.Ufe.F = "0";
			shelfShape.TextXForm.TxtHeight.Ufe.F = "3 pt";
			// For a mixed shelf the description is split into one drive type per line by
			// GetShelfDriveDescription.
			string shelfDescription = GetShelfDriveDescription(shelf, DescribesShelvesAndDrives.GetDescriptionWithoutPartNumber(shelf));

			if (IsMixedShelf(shelf))
			{
				VisioUtils.LabelString(shelfShape, " (Mixed Shelf)", true);
			}

			VisioUtils.LabelString(shelfShape, Environment.NewLine + shelfDescription, true);
			VisioUtils.LabelString(shelfShape, Environment.NewLine + "Shelf ID: " + shelf.Number, true);
			// The cabinet line is added only when RackNumber is at least 1 and PositionInRack is 0
			// or more, so slot 0 is shown but rack 0 is not.
			if (shelf.RackNumber > 0 && shelf.PositionInRack > -1)
			{
				VisioUtils.LabelString(shelfShape, Environment.NewLine + "Cab:" + shelf.RackNumber + " Slot:" + shelf.PositionInRack, true);
			}
		}

		/// <summary>
		/// Counts distinct drive part numbers, so a shelf with no drives or only one part number is
		/// not mixed. Each drive's PhysicalModelIfKnown is dereferenced.
		/// </summary>
		private bool IsMixedShelf(Shelf shelf)
		{
			var distinctDrivePartNumbersInShelf = shelf.Drives.GroupBy(dr => dr.PhysicalModelIfKnown.PartNumber).Count();
			return distinctDrivePartNumbersInShelf > 1;
		}

		private string GetShelfDriveDescription(Shelf shelf, string shelfDescription)
		{
			string result;
			if (IsMixedShelf(shelf))
			{
				StringBuilder sb = new StringBuilder();
				// Every "and" becomes a comma before splitting; for example "12x 4TB and 12x 8TB"
				// yields the two lines "12x 4TB" and "12x 8TB" once blanks are dropped and pieces
				// trimmed.
				var drives = shelfDescription.Replace("and", ",").Split(',');
				drives.Where(type => !string.IsNullOrWhiteSpace(type)).ToList().ForEach(type => { sb.AppendLine(type.Trim()); });
				result = sb.ToString().Trim();
			}
			else
			{
				result = shelfDescription;
			}
			return result;
		}

		/// <summary>
		/// Re-sets the scale of page drawing
		/// </summary>
		/// <param name="scale">scale choices are 0.5, 0.75 or 1.0 of a Stack</param>
		public void SetScale(double scale)
		{
			// Only exact matches of 1.0, 0.75 or 0.5 are handled. At 1.0 ColSpace is a long, so
			// ColSpace / 2 is 14 and Head1X = 18 + 14 = 32, Head2X = 18 + 58 + 14 = 90, and
			// LoopTableRow1Y = 46 - 36.75 + 1 = 10.25.
			if (scale == 1.0)
			{
				YUpper = 96;
				YLower = 9;
				ShelfRow1Y = 46;
				ShelfRow2Y = 54.8;
				HeadY = 48;
				StartX = 18;
				StartY = ShelfRow1Y;
				ColSpace = 29;
				LoopTableRow1Y = ShelfRow1Y - 36.75 + 1;
				LoopTableRow2Y = ShelfRow2Y + 36.75 + 1;
				MaxColumns = 4;
				Head1X = StartX + (ColSpace / 2);
				Head2X = StartX + (ColSpace * 2) + (ColSpace / 2);
				Head1MiddleX = 66;
			}
			else if (scale == .75)
			{
				// Only the 0.75 branch rewrites the page size and scale cells; the other branches
				// change only the geometry fields.
				VisioEngine.CurrentPageObj.PageSheet.PageProps.PageHeight.Ufe.F = "11 ft 4 in";
				VisioEngine.CurrentPageObj.PageSheet.PageProps.PageWidth.Ufe.F = "14 ft 8 in";
				VisioEngine.CurrentPageObj.PageSheet.PageProps.PageScale.Ufe.F = "0.75 in";
				VisioEngine.CurrentPageObj.PageSheet.PageProps.DrawingScale.Ufe.F = "1 ft";
				YUpper = 144;
				YLower = 13.5;
				ShelfRow1Y = 58;
				ShelfRow2Y = 75.0;
				HeadY = 65;
				StartX = 20.0;
				StartY = ShelfRow1Y;
				ColSpace = 26;
				LoopTableRow1Y = ShelfRow1Y - 36.75;
				LoopTableRow2Y = ShelfRow2Y + 36.75 + 4;
				MaxColumns = 6;
				// At this scale Head1X = 20 + 26 + 10 = 56 and Head2X = 20 + 104 - 10 = 114.
				Head1X = StartX + ColSpace + 10;
				Head2X = StartX + (ColSpace * 4) - 10;
				Head1MiddleX = 88;
			}
			else if (scale == 0.5)
			{

				YUpper = 144;
				YLower = 13.5;
				double shelfYSpace = 27.2;
				ShelfRow1Y = 90;
				ShelfRow2Y = ShelfRow1Y + shelfYSpace;
				HeadY = 120;
				StartX = 20.0;
				StartY = ShelfRow1Y;
				ColSpace = 26;
				// With ShelfRow2Y = 90 + 27.2 = 117.2, the loop tables sit at 90 - 36.75 - 45 =
				// 8.25 and 117.2 + 36.75 + 30 = 183.95.
				LoopTableRow1Y = ShelfRow1Y - 36.75 - 45;
				LoopTableRow2Y = ShelfRow2Y + 36.75 + 30;
				MaxColumns = 6;
				Head1X = StartX + ColSpace + 10;
				Head2X = StartX + (ColSpace * 4) - 23;
				Head1MiddleX = 88;
			}
		}

		/// <summary>
		/// Starts a new Visio Page
		/// </summary>
		public void StartNewPage(string clusterName, string projectName, int loopCount)
		{
			// Controller, loop and PCI card lookups hold only the current page's shapes, so they
			// are emptied before the new page is made.
			ControllerShapes.Clear();
			LoopAddress.Clear();
			PCICardShapes.Clear();

			// The first page is named without a number. Because PageCount is incremented only at
			// the end, the second page gets "[1]", the third "[2]", and so on.
			if (PageCount == 0)
			{
				VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Cabling Diagram for {0}", clusterName),
					string.Format("Cabling Diagram for {0}", clusterName), projectName);
			}
			else
			{
				VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(
					string.Format("Cabling Diagram for {0} [{1}]", clusterName, PageCount),
					string.Format("Cabling Diagram for {0}", clusterName), projectName);
			}
			//Load the Visio Master Picture for the titleblock from the stencil and add it to the page

			Aspose.Diagram.Master myMaster = new Aspose.Diagram.Master();
			bool found = false;
			// The stencil lookup gives the master's ID for copying; a match in the document below
			// replaces it with the document's own master.
			foreach (Aspose.Diagram.Master current in VisioEngine.EssStencil.Masters)
			{
				if (current.Name == "Small Title lrg margin")
				{
					myMaster = current;
					break;
				}
			}
			foreach (Aspose.Diagram.Master current in VisioEngine.DocObj.Masters)
			{
				if (current.Name == "Small Title lrg margin")
				{
					myMaster = current;
					found = true;
					break;
				}
			}

			// The title block master is copied into the document only when it is not yet there.
			// The title block shape is added on every page.
			if (!found)
			{
				//only bring over the master once, from stencil to DocObj.
				myMaster = VisioEngine.EssStencil.Masters.GetMaster(myMaster.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}
			{
				//add the shape instance
				Aspose.Diagram.Shape shp = new Aspose.Diagram.Shape();
				// The title block shape is built by hand with fixed begin coordinates (62.4, 50.4)
				// and its master's first shape as its master shape.
				shp.Layout.ShapePermeablePlace.Value = BOOL.Undefined;
				shp.Layout.ShapePlaceStyle.Value = ShapePlaceStyleValue.PlaceCompactUpRight;
				shp.XForm1D.BeginX.Value = 62.4;
				shp.XForm1D.BeginY.Value = 50.4;
				shp.Type = TypeValue.Shape;
				myMaster.MatchByName = BOOL.Undefined;
				shp.Master = myMaster;
				shp.Name = myMaster.Name;
				// NameU and ID are derived from VisioEngine.nextID, with the ID offset by the
				// current millisecond.
				shp.NameU = myMaster.Name + "_" + VisioEngine.nextID;
				shp.MasterShape = myMaster.Shapes[0];
				shp.ID = VisioEngine.nextID + DateTime.Now.Millisecond;
				VisioEngine.CurrentPageObj.AddShape(shp, myMaster.Name);
			}

			// This reads the LoopCount property, not the loopCount parameter, and
			// VisioOutputShelvesRear has set that property to 0 before calling.
			if (LoopCount > 4)
				VisioUtils.ChangeScaleTo34inchPerFoot();
			else
				VisioUtils.ChangeScaleTo1inchPerFoot();

			// SetScale runs after the inch-per-foot change, and for 0.75 it sets the page size and
			// scale cells again.
			if (Is10Shelves || IsSystemWithStackAttachedToBridge())
				SetScale(0.5);
			else
				SetScale(0.75);

			PageCount++;
		}

		private bool IsSystemWithStackAttachedToBridge()
		{
			// False when the system is a fabric MetroCluster or has no stacks; true only if some
			// stack reports it is attached to a bridge.
			return !ExtendsStorageSystem.IsFabricMetroCluster(System) && System.Stacks.Any(stack => stack.IsStackAttachedToBridge());
		}

		/// <summary>
		/// Embed a shelf module into the stencil that was placed develop diagram
		/// </summary>
		/// <param name="myShape">shelf shape data structure</param>
		/// <param name="shelfType">shelf shape stencile name "DS2246", "DS4486" and etc </param>
		/// <param name="moduleSlot">A or B</param>
		/// <returns></returns>
		public Aspose.Diagram.Shape AddShelfModule(Aspose.Diagram.Shape myShape, string shelfType, string moduleSlot)
		{
			// Shelf types not listed in the switch keep this default name; DS2246, DS4486 and
			// DS4246 all map to the same IOM6 master.
			string moduleStencilName = "ESH2 Module A";

			Aspose.Diagram.Shape myModuleShp = null;
			switch (shelfType)
			{
				case "DS14-Mk2-FC":
					moduleStencilName = "ESH2 Module A";
					break;
				case "DS14-Mk2-AT":
					moduleStencilName = "AT-FCX Module A";
					break;
				case "DS14-Mk4-FC":
					moduleStencilName = "ESH4 Module A";
					break;
				case "DS4243":
					moduleStencilName = "DS4243 controller";
					break;
				case "DS2246":
					moduleStencilName = "IOM6 ModuleA";
					break;
				case "DS4486":
					moduleStencilName = "IOM6 ModuleA";
					break;
				case "DS4246":
					moduleStencilName = "IOM6 ModuleA";
					break;
			}

			Aspose.Diagram.Master stencilObj = new Aspose.Diagram.Master();
			foreach (Aspose.Diagram.Master o in VisioEngine.DisksStencil.Masters)
			{
				if (o.Name == moduleStencilName)
				{
					stencilObj = o;
					break;
				}
			}
			bool found = false;
			foreach (Aspose.Diagram.Master o in VisioEngine.DocObj.Masters)
			{
				if (o.Name == moduleStencilName)
				{
					found = true;
					break;
				}
			}
			Aspose.Diagram.Master myMaster = new Aspose.Diagram.Master();
			if (!found)
			{
				myMaster = VisioEngine.DisksStencil.Masters.GetMaster(stencilObj.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}
			// The module shape is added at (0, 0) on the current page rather than at the shelf's
			// position.
			long newShape = VisioEngine.CurrentPageObj.AddShape(0, 0, stencilObj.Name);
			myModuleShp = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);

			if (moduleSlot == "A")
			{
				myModuleShp.Type = TypeValue.Group;
			}
			else
			{
				myModuleShp.Type = TypeValue.Group;
			}

			myModuleShp.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, myShape);

			return myModuleShp;
		}

		/// <summary>
		/// The stencil name comes from a fixed bridge model, looked up in the switches stencil and
		/// copied into the document once, as with the other masters.
		/// </summary>
		public Aspose.Diagram.Shape MakeBridgeRear(double x, double y)
		{
			Aspose.Diagram.Shape myShape = null;
			string stencilName = "";

			// Compose visio stencil bridge object name
			stencilName = VisioUtils.ConvertToVisioStencilRearATTOBridge("ATTO 6500N");


			Aspose.Diagram.Master stencilObj = new Aspose.Diagram.Master();
			foreach (Aspose.Diagram.Master o in VisioEngine.SwitchesStencil.Masters)
			{
				if (o.Name == stencilName)
				{
					stencilObj = o;
					break;
				}
			}
			bool found = false;
			foreach (Aspose.Diagram.Master o in VisioEngine.DocObj.Masters)
			{
				if (o.Name == stencilName)
				{
					found = true;
					break;
				}
			}
			Aspose.Diagram.Master myMaster = new Aspose.Diagram.Master();
			if (!found)
			{
				myMaster = VisioEngine.SwitchesStencil.Masters.GetMaster(stencilObj.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}
			long newShape = VisioEngine.CurrentPageObj.AddShape(x, y, stencilObj.Name);
			myShape = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);
			myShape.XForm.Width.Ufe.F = "Width*0.5";

			return myShape;
		}

		public void LabelBridgeRear(Aspose.Diagram.Shape bridgeShape, string bridgeName)
		{
			// Appends to the shape's label text as LabelShelfRear does, prefixing the bridge name
			// with ": ".
			VisioUtils.LabelString(bridgeShape, ": " + bridgeName, true);
		}

		public void DrawFCLine(Aspose.Diagram.Shape moduleShape, string shelfModuleConnectionPoint, Aspose.Diagram.Shape controllerShape, string controllerConnectionPoint, string color, long row = 0, long col = 0, long shelfID = 1, string moduleName = null)
		{
			// Returns without drawing when either shape is missing, so callers can pass lookups
			// that found nothing. The connection-point strings do not affect the result.
			if (moduleShape == null || controllerShape == null)
			{
				return;
			}
			Aspose.Diagram.Master myMaster = new Aspose.Diagram.Master();
			Aspose.Diagram.Shape myShape = new Aspose.Diagram.Shape();
			long newShape = 0;

			Aspose.Diagram.Master stencilObj = new Aspose.Diagram.Master();
			// The blue jog connector is chosen only for the exact string "RGB(108,108,255)"; any
			// other colour, including null, gets the orange connector.
			foreach (Aspose.Diagram.Master o in VisioEngine.EssStencil.Masters)
			{
				if (color == "RGB(108,108,255)")
				{
					if (o.Name == "Blue.Jog Interconn")
					{
						stencilObj = o;
						break;
					}
				}
				else
				{
					if (o.Name == "OrangeJog Interconn")
					{
						stencilObj = o;
						break;
					}
				}
			}

			bool found = false;
			bool found2 = false;

			// The chosen connector master is looked up in the document by name. If missing, it is
			// copied from the stencil master chosen above.
			foreach (Aspose.Diagram.Master o in VisioEngine.DocObj.Masters)
			{
				if (o.Name == stencilObj.Name)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				myMaster = VisioEngine.EssStencil.Masters.GetMaster(stencilObj.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}

			foreach (Aspose.Diagram.Master o in VisioEngine.DocObj.Masters)
			{
				if (o.Name == stencilObj.Name)
				{
					found2 = true;
					break;
				}
			}

			if (!found2)
			{
				myMaster = VisioEngine.EssStencil.Masters.GetMaster(stencilObj.ID);
				VisioEngine.DocObj.Masters.Add(myMaster);
			}

			//Color Blue
			if (color == "RGB(108,108,255)")
				newShape = VisioEngine.CurrentPageObj.AddShape(1d, 5d, stencilObj.Name);
			else
				newShape = VisioEngine.CurrentPageObj.AddShape(1d, 5d, stencilObj.Name);


			myShape = VisioEngine.CurrentPageObj.Shapes.GetShape(newShape);

			//Glued shapes, control coordinates.
			myShape.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, moduleShape);

			#region Coordinate calculations for the connection control point.

			double y = 0;
			// Port rows are 1.25 apart: the upper port is at 8.0 and the lower at 6.75. Each extra
			// shelf adds 5.25, and row 2 mirrors the values to negative.
			double upperport = 8.0;
			double lowerport = upperport - 1.25;
			//modulename = A
			double a_y = upperport;

			if (moduleName == "A")
			{
				y = a_y;
			}

			//If its on the top of the table overwrite with the correct value.
			if (row == 1 && (col < 3) && moduleName == "A")
			{
				// For example row 1, col 1, shelfID 2, module A gives 8 - 0.25 + 5.25 = 13.0, and
				// the shelfID > 1 step below lowers it to 11.5. Rows other than 1 or 2 keep 8 for
				// module A or 0 otherwise.
				y = upperport - (0.25 * col) + ((shelfID - 1) * 5.25);
			}
			else if (row == 1 && (col >= 3) && moduleName == "A")
			{
				y = lowerport + (0.25 * (col - 3)) + ((shelfID - 1) * 5.25);
			}
			else if (row == 1 && (col < 3) && moduleName == "B")
			{
				y = upperport + (0.25 * col) + ((shelfID - 1) * 5.25);
			}
			else if (row == 1 && (col >= 3) && moduleName == "B")
			{
				y = lowerport + (0.25 * (col - 3)) + ((shelfID - 1) * 5.25);
			}
			else if (row == 2 && (col < 3) && moduleName == "A")
			{
				y = -upperport - (0.25 * col) - ((shelfID - 1) * 5.25);
			}
			else if (row == 2 && (col >= 3) && moduleName == "A")
			{
				y = -lowerport + (0.25 * (col - 3)) - ((shelfID - 1) * 5.25);
			}
			else if (row == 2 && (col < 3) && moduleName == "B")
			{
				y = -upperport + (0.25 * col) - ((shelfID - 1) * 5.25);
			}
			else if (row == 2 && (col >= 3) && moduleName == "B")
			{
				y = -lowerport + (0.25 * (col - 3)) - ((shelfID - 1) * 5.25);
			}
			if (shelfID > 1)
			{
				y-= 1.5;
			}

			Control control = new Control();
			// Commas are replaced with dots, so a culture that formats -6.5 as "-6,5" still writes
			// "-6.5in" into the control formula.
			control.Y.Ufe.F = (y.ToString() + "in").Replace(",", ".");
			myShape.Controls.Add(control);
			#endregion
		}

		public PlatformModelRow Platform
		{
			// Reads through BoundPlatformIfKnown without a null check.
			get { return System.BoundPlatformIfKnown.PlatformModelRow; }
		}

		protected void OutputSystemRear()
		{
			// ElementAt(0) requires at least one controller. The second controller is drawn as the
			// partner only when HasTwoControllers is true.
			VisioOutputFilersRear(System.Controllers.ElementAt(0), false);
			if (System.HasTwoControllers)
			{
				VisioOutputFilersRear(System.Controllers.ElementAt(1), true);
			}
		}

		/// <summary>
		/// Returns the grid location of a loop box, mirrored for the partner site.
		/// </summary>
		public FMCLoopBoxCoords FMCLoopboxLocation(long boxNumber, Site location)
		{
			// Box numbers outside 1 to 10 fall through the switch and return row 1, column 1.
			long col = 1;
			long row = 1;

			// The site is compared by reference with the first controller's site; any other site
			// object takes the mirrored branch.
			if (ReferenceEquals(location, System.Controllers.First().GetSite()))
			{
				switch (boxNumber)
				{
					case 1: col = 1; row = 1; break;
					case 2: col = 2; row = 1; break;
					case 3: col = 3; row = 1; break;
					case 4: col = 1; row = 6; break;
					case 5: col = 2; row = 6; break;
					case 6: col = 3; row = 6; break;
					case 7: col = 1; row = 2; break;
					case 8: col = 1; row = 5; break;
					case 9: col = 1; row = 3; break;
					case 10: col = 1; row = 4; break;
				}
			}
			else
			{
				switch (boxNumber)
				{
					// The partner site mirrors the columns 1↔6, 2↔5 and 3↔4 and keeps the rows, so
					// box 8 moves from column 1, row 5 to column 6, row 5.
					case 1: col = 6; row = 1; break;
					case 2: col = 5; row = 1; break;
					case 3: col = 4; row = 1; break;
					case 4: col = 6; row = 6; break;
					case 5: col = 5; row = 6; break;
					case 6: col = 4; row = 6; break;
					case 7: col = 6; row = 2; break;
					case 8: col = 6; row = 5; break;
					case 9: col = 6; row = 3; break;
					case 10: col = 6; row = 4; break;
				}
			}

			// The constructor takes row first and column second.
			return new FMCLoopBoxCoords(row, col);
		}
	}
}
