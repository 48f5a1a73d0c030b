/*
 * For each selected cluster, opens a new Visio page at 12 inch per foot scale and draws a fixed
 * legend. It then stacks each VServer's sub-containers down the page from y 192 and opens
 * continuation pages as needed. The pointer yptr carries across VServers, so one VServer can start
 * where the previous one ended.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Visio;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class ClusterLogicalViewGenerator
    {
        public void DoLogicalView(ISet<Cluster> selectedClusters)
        {
            selectedClusters.ToList().ForEach(cluster =>
            {
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage("Logical Storage View for Cluster: " + cluster.Name, "Logical Storage View for Cluster: " + cluster.Name, VisioEngine.Project.Name);
                VisioUtils.ChangeScaleTo12inchPerFoot();
                LogicalLegend();
                LogicalDrawVServers(cluster);
            });
        }

        /// <summary>
        /// Legend boxes sit in three columns whose first coordinate starts at 179, 205 and 231 (26
        /// apart, each 24 wide), in two rows at 11 and 8 with height 2.2. The "guarantee=none" and
        /// "unreserved" boxes cover the second half of the first column's boxes.
        /// </summary>
        public void LogicalLegend()
        {
            double yl2, yl1, ylheight, xl, xlwidth, xlh;
            yl2 = 8;
            yl1 = 179;
            ylheight = 2.2;
            xlwidth = 24;
            xl = 11;
            xlh = xlwidth + 2;

            VisioUtils.DrawContainer(null, yl1 + 0 * xlh, xl, (yl1 + xlwidth) + 0 * xlh, xl + ylheight, string.Format("{0}                   '", "Volume"), "5", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yl1 + 0 * xlh + 0.5 * xlwidth, xl, (yl1 + xlwidth) + 0 * xlh, xl + ylheight, "guarantee=none", "RGB(255,255,170)", "1.0 in", "4pt", "0");
            VisioUtils.DrawContainer(null, yl1 + 1 * xlh, xl, (yl1 + xlwidth) + 1 * xlh, xl + ylheight, "Volume Snap Reserve", "RGB(255,153,204)", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yl1 + 2 * xlh, xl, (yl1 + xlwidth) + 2 * xlh, xl + ylheight, "Mirrored Volume", "RGB(204,255,204)", "1.0 in", "5pt", "0");
            VisioUtils.DrawContainer(null, yl1 + 0 * xlh, yl2, (yl1 + xlwidth) + 0 * xlh, yl2 + ylheight, string.Format("{0}                   '", "LUN"), "RGB(18,18,255)", "1.0 in", "5pt", "1");
            VisioUtils.DrawContainer(null, yl1 + 0 * xlh + 0.5 * xlwidth, yl2, (yl1 + xlwidth) + 0 * xlh, yl2 + ylheight, string.Format("{0}", "unreserved"), "RGB(108,108,255)", "1.0 in", "4pt", "1");
            VisioUtils.DrawContainer(null, yl1 + 1 * xlh, yl2, (yl1 + xlwidth) + 1 * xlh, yl2 + ylheight, "Overwrite Space",  "RGB(51,153,102)", "1.0 in", "5pt", "1");
            VisioUtils.DrawContainer(null, yl1 + 2 * xlh, yl2, (yl1 + xlwidth) + 2 * xlh, yl2 + ylheight, "LUN Space for Snapshots", "14", "1.0 in", "5pt", "0");
            VisioUtils.LabelContainer(yl1 + 1 * xlh - 10, yl2 - 0.5, xlwidth + 20, ylheight - 0.3, string.Empty, "All Shapes are NOT Drawn to Scale", string.Empty, "4 pt");
        }

        public void LogicalDrawVServers(Cluster cluster)
        {
            // Top of the next drawing on the page; 192 is a fresh page's top.
            var yptr = 192d;

            VServerContainer vserverContainer;
            // Counted per cluster; the first continuation page is 2, titled "(Cont 2)".
            var pageNum = 1;
            bool isContinued = false;
            var contStr = "(Cont)";

            cluster.VServers.ToList().ForEach(vserver =>
            {
                vserverContainer = new VServerContainer(vserver, yptr);
                isContinued = false;

                vserverContainer.VServerSubContainerList.ToList().ForEach(vserverSubContainer =>
                {
                    // Any slice after the first of the same VServer always gets a new page.
                    // Otherwise a new page is opened only when the current page is not fresh, the
                    // slice would end below 20, and the slice is under 172 tall.
                    if ((isContinued == true) || ((yptr < 192) && (yptr - vserverSubContainer.Height < 20) && (vserverSubContainer.Height < 172)))
                    {
                        pageNum += 1;
                        if (pageNum > 1)
                            contStr = string.Format("(Cont {0})", pageNum);
                        VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(string.Format("Logical Storage View {0}{1}", cluster.Name, contStr), string.Format("Logical Storage View for {0}({1})", cluster.Name, pageNum), VisioEngine.Project.Name);
                        VisioUtils.ChangeScaleTo12inchPerFoot();
                        LogicalLegend();
                        yptr = 192;
                    }

                    // Zero-height slices are skipped and do not mark the VServer as continued.
                    if (vserverSubContainer.Height > 0)
                    {
                        vserverContainer.Draw(yptr, vserverSubContainer.Height, isContinued);
                        vserverSubContainer.DrawVolumes(yptr);
                        // Moves down by the slice height plus a 7-unit gap: at 192 with height 50,
                        // the next slice starts at 135.
                        yptr = yptr - vserverSubContainer.Height - 1 - 6;
                        isContinued = true;
                    }
                });
            });
        }
    }
}
