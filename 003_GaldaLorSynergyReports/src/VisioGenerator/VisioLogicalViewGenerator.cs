/*
 * Draws Visio pages that show, for each controller of the chosen storage systems, its aggregates
 * stacked down the page beside a fixed colour legend. DoLogicalView opens a page per controller,
 * sets its scale and legend, then passes the controller to LogicalDrawAggregates. That method
 * moves a shared vertical cursor down from the top of the page, opening further pages with the
 * same scale and legend when content would run past the bottom. The page, scale and legend steps
 * share the current page held in VisioEngine.CurrentPageObj, so a new page must be made before
 * anything is drawn on it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using Microsoft.Office.Interop.Visio;
using Microsoft.CSharp.RuntimeBinder;

namespace GaldaLor.Synergy.Reports.VisioGenerator 
{
    public class VisioLogicalViewGenerator
    {
        /// <summary>
        /// Each controller gets its own first page; its aggregates may add further pages after it.
        /// </summary>
        public void DoLogicalView(ObservableCollection<StorageSystem> selectedSystems)
        {
            selectedSystems.ToList().ForEach(system =>
            {
                system.Controllers.ToList().ForEach(controller =>
                {
                    VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage("Logical Storage View for " + controller.Name, "Logical Storage View for " + controller.Name, VisioEngine.Project.Name);
                    VisioUtils.ChangeScaleTo12inchPerFoot();
                    LogicalLegend();
                    LogicalDrawAggregates(controller);
                });
            });
        }
        /// <summary>
        /// Draws eight legend boxes in three columns 26 units apart, at 179, 205 and 231, and two
        /// rows at 11 and 8. The half-width boxes start at 179 + 12 = 191 and are drawn after the
        /// full-width box in their row, so they sit over its right half.
        /// </summary>
        public void LogicalLegend()
        {
            double yPos0 = 8.0;
            double yPos1 = 179.0;
            double legendHeight = 2.2;
            double legendWidth = 24.0;
            double marginX = 11.0;
            double spaceWidth = legendWidth + 2;

            VisioUtils.DrawContainer(null, yPos1 + 0.0 * spaceWidth, marginX, yPos1 + legendWidth + 0.0 * spaceWidth, marginX + legendHeight, "Volume                   '", "5", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yPos1 + 0.0 * spaceWidth + 0.5 * legendWidth, marginX, yPos1 + legendWidth + 0.0 * spaceWidth, marginX + legendHeight, "guarantee=none", "RGB(255,255,170)", "1.0 in", "4pt", "0");
            VisioUtils.DrawContainer(null, yPos1 + 1.0 * spaceWidth, marginX, yPos1 + legendWidth + 1.0 * spaceWidth, marginX + legendHeight, "Volume Snap Reserve", "RGB(255,153,204)", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yPos1 + 2.0 * spaceWidth, marginX, yPos1 + legendWidth + 2.0 * spaceWidth, marginX + legendHeight, "Mirrored Volume", "RGB(204,255,204)", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yPos1 + 0.0 * spaceWidth, yPos0, yPos1 + legendWidth + 0.0 * spaceWidth, yPos0 + legendHeight, "LUN                   '", "RGB(18,18,255)", "1.0 in", "5pt", "1");
            VisioUtils.DrawContainer(null, yPos1 + 0.0 * spaceWidth + 0.5 * legendWidth, yPos0, yPos1 + legendWidth + 0.0 * spaceWidth, yPos0 + legendHeight, "unreserved", "RGB(108,108,255)", "1.0 in", "4pt", "1");
            VisioUtils.DrawContainer(null, yPos1 + 1.0 * spaceWidth, yPos0, yPos1 + legendWidth + 1.0 * spaceWidth, yPos0 + legendHeight, "Overwrite Space", "RGB(51,153,102)", "1.0 in", "5pt", "1");
            VisioUtils.DrawContainer(null, yPos1 + 2.0 * spaceWidth, yPos0, yPos1 + legendWidth + 2.0 * spaceWidth, yPos0 + legendHeight, "LUN Space for Snapshots", "14", "1.0 in", "5pt", "0");
            // The note starts at 205 - 10 = 195, 20 units wider than a legend box, just below the
            // lower row at 8 - 0.5 = 7.5.
            VisioUtils.LabelContainer(yPos1 + 1.0 * spaceWidth - 10, yPos0 - 0.5, legendWidth + 20, legendHeight - 0.3, string.Empty, "All Shapes are NOT Drawn to Scale", string.Empty, "4 pt");
        }


        /// <summary>
        /// Boxes are placed by a cursor, yptr, that falls from 192 as each sub-container is drawn;
        /// pageNum and contStr name the continuation pages.
        /// </summary>
        public void LogicalDrawAggregates(Controller controller)
        {
            double yptr = 0;
            yptr = 192.0; // The top of the visible part of the page in ChangeScaleTo12inchPerFoot().
            AggregateContainer aggregateContainer = null;
            var pageNum = 1;
            var isContinued = false;
            var contStr = "(Cont)";

            controller.Aggregates.ToList().ForEach(aggregate =>
            {
                // Each aggregate starts as not continued and is built at the current cursor.
                aggregateContainer = new AggregateContainer(aggregate, yptr);
                isContinued = false;
                aggregateContainer.AggregateSubContainerList.ToList().ForEach(aggregateSubContainer =>
                {
                    // Start a new page if we are already on the second Page as a Continued or if
                    // this AggregateSubContainer would push us partially off the page,
                    // but this SubContainer itself is not too large to fit on a single page.
                    if (isContinued || (yptr < 192 && (yptr - aggregateSubContainer.Height) < 20 && aggregateSubContainer.Height < 172))
                    {
                        pageNum++;
                        if (pageNum > 1)
                        {
                            // pageNum is at least 2 here, so the page name reads "(Cont 2)",
                            // "(Cont 3)" and so on.
                            contStr = string.Format("(Cont {0})", pageNum);
                        }
                        VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Logical Storage View {0}{1}", controller.Name, contStr), string.Format("Logical Storage View for {0}({1})", controller.Name, pageNum), VisioEngine.Project.Name);
                        VisioUtils.ChangeScaleTo12inchPerFoot();
                        LogicalLegend();
                        yptr = 192.0; // The top of the visible part of the page in ChangeScaleTo12inchPerFoot().
                    }
                    // A sub-container with zero height draws nothing and leaves the cursor and
                    // continuation flag as they were.
                    if (aggregateSubContainer.Height > 0)
                    {
                        aggregateContainer.Draw(yptr, aggregateSubContainer.Height, isContinued);
                        aggregateSubContainer.DrawVolumes(yptr);
                        // The cursor falls by the height plus 5 more units, for example 192 - 50 -
                        // 5 = 137.
                        yptr = yptr - aggregateSubContainer.Height - 1.0 /* height of Aggregate name box */ - 2.0 /* vertical margins of Aggregate */ - 2.0 /* vertical margins between Aggregates */;
                        isContinued = true;
                    }
                });
            });
        }
    }
}
