/*
 * Lays out the cabinet front view. For each key of the rack map it opens a page, places the title
 * box and sets the scale. It then draws one cabinet shape per rack and hands each rack item, with
 * its rack position, to the drawer for its type. DrawCabinets fills cabinetShapes in rack-key
 * order and the item loop indexes that list in the same order, so cabinets must be drawn before
 * items. SetPageScale and DrawCabinets share the page limit and cabinet count through fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Aspose.Diagram;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.VisioGenerator;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class VisioFrontViewGenerator
    {
        /// <summary>
        /// Rebuilt for each key by DrawCabinets; entry i is the cabinet for the i-th rack key.
        /// </summary>
        List<Shape> cabinetShapes = new List<Shape>();
        /// <summary>
        /// Changed only by SetPageScale when a group has more than four cabinets; otherwise the
        /// value from an earlier group, or 7, stays in effect.
        /// </summary>
        private int maxNumberofCabinetAllowedPerPage = 7;
        private int cabinetCount = 1;

        /// <summary>
        /// Key of the group being drawn; DrawCabinets uses it to name overflow pages.
        /// </summary>
        string clusterName;

        /// <summary>
        /// Front view drawer main process
        /// Re-assign cabinet to proper position
        /// Re-position the pages
        /// </summary>
        /// <param name="selectedSystems"></param>
        public void DoFrontView(ObservableCollection<StorageSystem> selectedSystems)
        {
            // Build maps for storage systems
            Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int /* position in rack */>>>> dictSystems = DetermineRackPosition.BuildRackMaps(selectedSystems);
            
            /// Draw shapes
            foreach (var dictSys in dictSystems.Keys)
            {
                Dictionary<int, List<Tuple<IHaveRackPosition, int /* position in rack */>>> rackToThings = dictSystems[dictSys];
                clusterName = dictSys;
                // One cabinet is drawn per rack key.
                cabinetCount = rackToThings.Keys.Count();
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage("Cabinet View for " + dictSys, "Cabinet View for " + dictSys, VisioEngine.Project.Name);
                
                /// add master to stencil of essentials, this is the big title box
                Master master = new Master();
                bool found = false;
                foreach (Master mtr in VisioEngine.EssStencil.Masters)
                {
                    // The stencil master is found first so its ID can be used to copy it if the
                    // document lacks it.
                    if (mtr.Name == "Small Title lrg margin")
                    {
                        master = mtr;
                        break;
                    }
                }

                // A master already in the document takes precedence, so the title master is added
                // to the document at most once across groups.
                foreach (Master mtr in VisioEngine.DocObj.Masters)
                {
                    if (mtr.Name == "Small Title lrg margin")
                    {
                        master = mtr;
                        found = true;
                        break;
                    }
                }

                // The title box master is copied into the document only when it is not yet there.
                // The title box is drawn on every cluster page.
                if (!found)
                {
                    master = VisioEngine.EssStencil.Masters.GetMaster(master.ID);
                    VisioEngine.DocObj.Masters.Add(master);
                }
                {
                    /// Visio title box
                    Shape shapeMast = new Shape();
                    shapeMast.Layout.ShapePermeablePlace.Value = BOOL.True;
                    shapeMast.Layout.ShapePlaceStyle.Value = ShapePlaceStyleValue.RightSideBottomSideLeftSideTop;
                    shapeMast.XForm1D.BeginX.Value = 62.4;
                    shapeMast.XForm1D.BeginY.Value = (25.2 * 2);
                    shapeMast.Type = TypeValue.Foreign;
                    master.MatchByName = BOOL.True;
                    shapeMast.Master = master;
                    shapeMast.Name = master.Name;
                    shapeMast.MasterShape = master.Shapes[0];

                    VisioEngine.CurrentPageObj.AddShape(shapeMast, master.Name);
                }

                // Sets the base scale first; SetPageScale may replace it for groups of more than
                // four cabinets.
                VisioUtils.ChangeScaleTo1inchPerFoot();

                // Set Cabinet Scale per page
                SetPageScale();

                // Do rows (based on input number)
                DrawCabinets();


                if (rackToThings.Keys.Count() > 0)
                {
                    // Rack keys are walked by position with ElementAt, the same order DrawCabinets
                    // used, so cabinetIdx picks the matching cabinet shape.
                    for (var idx = 1; idx <= rackToThings.Keys.Count(); idx++)
                    {
                        var cabinetIdx = idx - 1;
                        var rackPos = rackToThings.Keys.ElementAt(cabinetIdx);

                        foreach (var childTuple in rackToThings[rackPos])
                        {
                            if (childTuple.Item1 is Controller)
                            {
                                var controllerShape = new ControllerFrontViewDrawer((Controller)childTuple.Item1, cabinetShapes[cabinetIdx]);
                                controllerShape.DrawShape(childTuple.Item2);
                            }

                            else if (childTuple.Item1 is Shelf)
                            {
                                var shelfShape = new ShelfFrontViewDrawer((Shelf)childTuple.Item1, cabinetShapes[cabinetIdx]);
                                shelfShape.DrawShape(childTuple.Item2);
                            }

                            else if (childTuple.Item1 is Switch)
                            {
                                var switchShape = new SwitchFrontViewDrawer((Switch)childTuple.Item1, cabinetShapes[cabinetIdx]);
                                switchShape.DrawShape(childTuple.Item2);
                            }

                            else if (childTuple.Item1 is Bridge)
                            {
                                var bridgeShape = new BridgeFrontViewDrawer((Bridge)childTuple.Item1, cabinetShapes[cabinetIdx]);
                                bridgeShape.DrawShape(childTuple.Item2);
                            }

                            else
                            {
                                // Any other item type stops the whole run; RunVisioOutput catches
                                // the exception and nothing is saved.
                                throw new NotSupportedException();
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whenever the number of cabinet is almost 8, the shapes will be so small
        /// I might drop down everything to 1/2 and re-balance
        /// </summary>
        private void SetPageScale()
        {
            // Four or fewer cabinets keep the base scale and the current page limit. Six cabinets
            // give the 3/4 inch scale and 6 per page, seven give 7 per page, and eight or more
            // give 8.
            if (cabinetCount > 4)
            {
                if (cabinetCount >= 8)
                {
                    VisioUtils.ChangeScaleFor8Cabinets();
                    maxNumberofCabinetAllowedPerPage = 8;
                }
                else if (cabinetCount >= 7)
                {
                    VisioUtils.ChangeScaleFor7Cabinets();
                    maxNumberofCabinetAllowedPerPage = 7;
                }
                else
                {
                    VisioUtils.ChangeScaleTo34inchPerFoot();
                    maxNumberofCabinetAllowedPerPage = 6;
                }
            }
        }

        private void DrawCabinets()
        {
            cabinetShapes.Clear();

            for (long idx = 0; idx < cabinetCount; ++idx)
            {
                // calculate cabinet row and position manipulation
                // new scaling mapping (SCALE:1"=1' )
                long xPos = ((idx % maxNumberofCabinetAllowedPerPage) * 25) + 10; /// adding 10px to avoid bumping within the box
                int yPos = 36;

                // add a new page with breaking version
                if ((idx >= maxNumberofCabinetAllowedPerPage) && ((idx % maxNumberofCabinetAllowedPerPage) == 0))
                {
                    string pageName = "Cabinet View for " + clusterName + " (" + ((idx / maxNumberofCabinetAllowedPerPage) + 1) + ")";
                    VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(pageName, pageName, VisioEngine.Project.Name);
                    // The new page gets the same scale as the first, since cabinetCount has not
                    // changed.
                    SetPageScale();
                }

                // Cabinets go onto whichever page is current, so those after a break land on the
                // new page.
                cabinetShapes.Add(VisioUtils.MakeCabinet(xPos, yPos));
            }
        }
    }
}
