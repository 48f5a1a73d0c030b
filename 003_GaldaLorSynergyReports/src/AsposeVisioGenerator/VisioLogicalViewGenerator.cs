/*
 * Builds Visio pages that show the logical storage layout of each controller in the selected
 * storage systems. DoLogicalView opens one page per controller, sets its scale, draws the legend
 * and passes the controller to LogicalDrawAggregates. LogicalDrawAggregates stacks each
 * aggregate's sub-containers downward from y=180 and opens continuation pages, each with the same
 * scale and legend. Every page is stored in the shared VisioEngine.CurrentPageObj before the scale
 * change and the drawing calls that follow it.
 */
using System.IO.IsolatedStorage;
using System.Linq;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
  public class VisioLogicalViewGenerator
  {
    /// <summary>
    /// Walks the systems in collection order, then each system's controllers, iterating over ToList
    /// copies. Each controller gets its own first page before LogicalDrawAggregates runs. An empty
    /// collection produces no pages.
    /// </summary>
    public void DoLogicalView(System.Collections.ObjectModel.ObservableCollection<StorageSystem> selectedSystems)
    {
      selectedSystems.ToList().ForEach(system => system.Controllers.ToList().ForEach(controller =>
                                                                                     {
                                                                                       // put controller name in page name
                                                                                       VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(
                                                                                         "Logical Storage View for " + controller.Name,
                                                                                         "Logical Storage View for " + controller.Name,
                                                                                         VisioEngine.Project.Name);
                                                                                       // Continuation pages in LogicalDrawAggregates repeat
                                                                                       // this order: new page, then scale, then legend.
                                                                                       VisioUtils.ChangeScaleTo12inchPerFoot();
                                                                                       LogicalLegend();
                                                                                       LogicalDrawAggregates(controller);

                                                                                     }));


    }

    public void LogicalLegend()
    {
      // Legend geometry: boxes are 24 wide and 2.2 high, in columns dw=26 apart starting at x=179.
      // The columns therefore start at 179, 205 and 231, with a gap of 2 between them. The top row
      // sits at y=11 and the second row at yLine1=8.
      double yLine1 = 8.0;
      double dw = (24.0 + 2.0) ;
      double xLeg = 11.0 + 168;
      double vertexHeight = 2.2;
      double vertexWidth = 24.0;

      VisioUtils.DrawContainer(null, xLeg + 0.0 * dw, 11.0, xLeg + vertexWidth + 0.0 * dw, 11.0 + vertexHeight, "Volume                   '", "5", "1", "5", "0");
      // This box starts at the middle of the Volume box (179 + 12 = 191) and shares its right edge
      // at 203, so it covers the right half of the Volume box's area.
      VisioUtils.DrawContainer(null, xLeg + 0.0 * dw + 0.5 * vertexWidth, 11.0, xLeg + vertexWidth + 0.0 * dw, 11.0 + vertexHeight, "guarantee=none", "RGB(255,255,170)", "1", "4", "0");
      VisioUtils.DrawContainer(null, xLeg + 1.0 * dw, 11.0, xLeg + vertexWidth + 1.0 * dw, 11.0 + vertexHeight, "Volume Snap Reserve", "RGB(255,153,204)", "1", "5", "0");
      VisioUtils.DrawContainer(null, xLeg + 2.0 * dw, 11.0, xLeg + vertexWidth + 2.0*dw, 11.0 + vertexHeight, "Mirrored Volume", "RGB(204,255,204)", "1", "5", "0");

      VisioUtils.DrawContainer(null, xLeg + 0.0*dw, yLine1, xLeg + vertexWidth + 0.0*dw, yLine1 + vertexHeight, "LUN                   '", "RGB(18,18,255)", "1", "5","1");
      // Like guarantee=none above, this box spans the right half of the LUN box, from x 191 to
      // 203.
      VisioUtils.DrawContainer(null, xLeg + 0.0 * dw + 0.5 * vertexWidth, yLine1, xLeg + vertexWidth + 0.0 * dw, yLine1 + vertexHeight, "unreserved", "RGB(108,108,255)", "1", "4","1");             
      VisioUtils.DrawContainer(null, xLeg + 1.0*dw, yLine1, xLeg + vertexWidth + 1.0*dw, yLine1 + vertexHeight, "Overwrite Space", "RGB(51,153,102)", "1", "5","1");
      VisioUtils.DrawContainer(null, xLeg + 2.0 * dw, yLine1, xLeg + vertexWidth + 2.0 * dw, yLine1 + vertexHeight, "LUN Space for Snapshots", "14", "1", "5", "0");
      // The caption starts at x = 179 + 26 - 10 = 195 and is 24 + 20 = 44 wide, so it spans 195 to
      // 239 under the legend. It sits at y 7.5 with height 1.9, just below the LUN row.
      VisioUtils.LabelContainer(xLeg + 1.0 * dw-10, yLine1-0.5, vertexWidth+20, vertexHeight-0.3, string.Empty, "All Shapes are NOT Drawn to Scale", string.Empty, "4");

    }

    public void LogicalDrawAggregates(Controller controller)
    {
      // yptr is the top edge for the next box, and 180 is the top of a fresh page. pageNum starts
      // at 1 for the page DoLogicalView already made.
      double yptr = 0.0;
      int pageNum = 1;
      bool isContinued = false;
      var contStr = "(Cont)"; 

      yptr = 180.0;
      controller.Aggregates.ToList().ForEach(aggregate =>
                                             {
                                               // The container is built with yptr as it stands now,
                                               // before any page break for its first sub-container.
                                               // Resetting isContinued lets that first
                                               // sub-container break only for lack of space.
                                               AggregateContainer aggregateContainer = new AggregateContainer(aggregate, yptr);
                                               isContinued = false;
                                               aggregateContainer.AggregateSubContainerList.ToList().ForEach(aggregateSubContainer =>
                                                                                                             {
                                                                                                               // A new page starts in two cases. One is when this
                                                                                                               // aggregate already drew a sub-container, so each
                                                                                                               // further one begins a fresh page. The other is when
                                                                                                               // the page is not fresh, the box would reach below
                                                                                                               // 20, and it is under 160 tall. Example: at yptr
                                                                                                               // 133, height 120 gives 13 < 20, so it breaks.
                                                                                                               // Height 170 stays on the current page, since 180 -
                                                                                                               // 170 = 10 would not clear 20 on a fresh page
                                                                                                               // either.
                                                                                                               if ((isContinued) || 
                                                                                                                   ((yptr<180.0) &&  
                                                                                                                    ((yptr - aggregateSubContainer.Height)<20.0) &&
                                                                                                                    (aggregateSubContainer.Height < 160.0)))
                                                                                                               {
                                                                                                                 // pageNum is not reset between aggregates, so
                                                                                                                 // numbering runs across the whole controller. The
                                                                                                                 // first break gives 2 and "(Cont 2)", which makes a
                                                                                                                 // page named "Logical Storage View X(Cont 2)" titled
                                                                                                                 // "Logical Storage View for X(2)".
                                                                                                                 pageNum +=1;
                                                                                                                 if (pageNum > 1)
                                                                                                                 {
                                                                                                                   contStr = string.Format("(Cont {0})", pageNum);
                                                                                                                 }
                                                                                                                 VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(
                                                                                                                   string.Format("Logical Storage View {0}{1}",controller.Name, contStr),
                                                                                                                   string.Format("Logical Storage View for {0}({1})",controller.Name, pageNum),
                                                                                                                   VisioEngine.Project.Name);
                                                                                                                 VisioUtils.ChangeScaleTo12inchPerFoot();
                                                                                                                 LogicalLegend();
                                                                                                                 // A continuation page starts again at the top,
                                                                                                                 // y=180.
                                                                                                                 yptr = 180.0;
                                                                                                               }
                                                                                                               // Sub-containers with no positive height draw
                                                                                                               // nothing and leave yptr unchanged, though they can
                                                                                                               // still trigger the page break above.
                                                                                                               if (aggregateSubContainer.Height > 0.0)
                                                                                                               {
                                                                                                                 aggregateContainer.Draw(yptr, aggregateSubContainer.Height, isContinued);
                                                                                                                 aggregateSubContainer.DrawVolumes(yptr);
                                                                                                                 // Moves down by the box height plus a fixed gap of
                                                                                                                 // 7. Example: from 180, a box of height 40 leaves
                                                                                                                 // yptr at 133.
                                                                                                                 yptr = yptr - aggregateSubContainer.Height - 1.0 - 2.0 - 2.0 - 2.0;
                                                                                                                 isContinued = true;
                                                                                                               }

                                                                                                             });
                                             });
    }

  }
}
