/*
 * Lays out the front (cabinet) view. For each cluster it gets rack positions from
 * DetermineRackPosition.BuildRackMaps with 42 units per cabinet, creates a page, scales it for the
 * cabinet count and draws empty cabinets. It then drops each controller, shelf, switch or bridge
 * into its cabinet through the matching drawer. The fields carry per-cluster state from
 * DoFrontView to SetPageScale and DrawCabinets, so these run in that order for each cluster.
 * Cabinets beyond the per-page limit spill onto extra pages.
 */
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class VisioFrontViewGenerator
    {
        string clusterName;
        /// <summary>
        /// Filled by DrawCabinets; entry i is the cabinet for the i-th key in ascending cabinet-key
        /// order.
        /// </summary>
        List<Shape> cabinetShapes = new List<Shape>();
        /// <summary>
        /// SetPageScale changes this only when a cluster has more than four cabinets, so smaller
        /// clusters keep the value left by the previous cluster, which starts at 7.
        /// </summary>
        int maxNumberofCabinetAllowedPerPage = 7;
        int cabinetCount = 1;

        public void DoFrontView(ObservableCollection<StorageSystem> selectedSystems)
        {
            var positionMaps = DetermineRackPosition.BuildRackMaps(selectedSystems, 42);
            foreach (var clusterName in positionMaps.Keys)
            {
                var sortedPositionMap = positionMaps[clusterName];

                this.clusterName = clusterName;
                cabinetCount = sortedPositionMap.Keys.Count();
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage("Cabinet View for " + clusterName, "Cabinet View for " + clusterName, VisioEngine.Project.Name);
                SetPageScale();
                DrawCabinets();
                // Cabinet keys are visited in ascending order so that cabinetIndex lines up with
                // the shapes DrawCabinets created.
                var orderedSortedPositionMap = sortedPositionMap.OrderBy(kv => kv.Key);
                var cabinetIndex = 0;
                foreach (var aKeyValuePair in orderedSortedPositionMap)
                {
                    foreach (var tuple in sortedPositionMap[aKeyValuePair.Key])
                    {
                        // A position above 42 does not fit the cabinet, so that item and every
                        // later item in the same cabinet's list are skipped.
                        if (tuple.Item2 > 42)
                            break;
                        if (tuple.Item1 is Controller)
                        {
                            var cotrollerdrawer = new ControllerFrontViewDrawer((Controller)tuple.Item1, cabinetShapes[cabinetIndex]);
                            cotrollerdrawer.DrawShape(tuple.Item2);
                        }
                        else if (tuple.Item1 is Shelf)
                        {
                            var diskdrawer = new ShelfFrontViewDrawer((Shelf)tuple.Item1, cabinetShapes[cabinetIndex]);
                            diskdrawer.DrawShape(tuple.Item2);
                        }
                        else if (tuple.Item1 is Switch)
                        {
                            var switchdrawer = new SwitchFrontViewDrawer((Switch)tuple.Item1, cabinetShapes[cabinetIndex]);
                            switchdrawer.DrawShape(tuple.Item2);
                        }
                        else if (tuple.Item1 is Bridge)
                        {
                            var bridgedrawer = new BridgeFrontViewDrawer((Bridge)tuple.Item1, cabinetShapes[cabinetIndex]);
                            bridgedrawer.DrawShape(tuple.Item2);
                        }
                        else throw new NotImplementedException();
                    }
                    cabinetIndex++;
                }
            }
        }

        private void SetPageScale()
        {
            if (cabinetCount > 4)
            {
                // Five or six cabinets use the 3/4 inch per foot scale with 6 per page, seven
                // cabinets fit 7 per page, and eight or more fit 8 per page.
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
            for (long cabinetNumber = 0; cabinetNumber < cabinetCount; cabinetNumber++)
            {
                // Cabinets are 25 units apart starting at x = 10. With 7 per page, cabinet 6 sits
                // at 160 and cabinet 7 wraps back to 10 on the next page.
                long cabinetSpace = (cabinetNumber%maxNumberofCabinetAllowedPerPage) * 25 + 10;
                
                var cabinetCoordinateY = 36;
                if (cabinetNumber < maxNumberofCabinetAllowedPerPage)
                {
                    // Cabinets on the first page go onto the cluster's main page, which
                    // DoFrontView created.
                    if (VisioEngine.PagesObj["Cabinet View for " + clusterName] != null)
                    {
                        VisioEngine.CurrentPageObj = VisioEngine.PagesObj["Cabinet View for " + clusterName];
                    }
                }
                else if (cabinetNumber % maxNumberofCabinetAllowedPerPage == 0)
                {
                    // The first cabinet of each further page opens a page whose name ends with the
                    // page number, e.g. "_1" for cabinets 7 to 13 with 7 per page. The lookup
                    // throws when that page does not exist, so the catch creates it.
                    var newPageName = string.Format("Cabinet View for {0}_{1}", clusterName, (cabinetNumber / maxNumberofCabinetAllowedPerPage));
                    try
                    {
                        VisioEngine.CurrentPageObj = VisioEngine.PagesObj[newPageName];
                    }
                    catch
                    {
                        VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(newPageName, "Cabinet View for " + clusterName, VisioEngine.Project.Name);
                    }
                   
                    // The cabinet count is unchanged, so the new page gets the same scale and
                    // per-page limit.
                    SetPageScale();
                }

                // Cabinets that do not start a page go onto whatever page is current; MakeCabinet
                // receives a 1-based cabinet number.
                cabinetShapes.Add(VisioUtils.MakeCabinet(cabinetSpace, cabinetCoordinateY, cabinetNumber + 1));
            }
        }
    }
}
