namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// Class ClusterLogicalViewGenerator as a driver class of Diagram Generation
    /// Clusters -> VServers -> Volumes -> Qtrees
    /// </summary>
    public class ClusterLogicalViewGenerator
    {
        /// <summary>
        /// Function to trigger the start of the Drawer program
        /// </summary>
        /// <param name="selectedClusters">selectedClusters</param>
        public void DoLogicalView(ISet<Cluster> selectedClusters)
        {
            // Each cluster gets its own first page, scale and legend before its virtual servers
            // are laid out.
            selectedClusters.ToList().ForEach(cluster =>
            {
                // Make the first visual page
                VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage("Logical Storage View for Cluster: " + cluster.Name, "Logical Storage View for Cluster: " + cluster.Name, VisioEngine.Project.Name);

                VisioUtils.ChangeScaleTo12inchPerFoot();
                this.LogicalLegend();
                this.LogicalDrawVServers(cluster);
            });
        }

        /// <summary>
        /// Function to Legend of the diagram page 
        /// </summary>
        public void LogicalLegend()
        {
            // The legend occupies the top-right area in a three-column grid: each column is 24
            // wide and steps 26 (box plus a 2 gap). Row y0 (11) holds volume swatches and row y1
            // (8) holds LUN swatches.
            double y1 = 8, x0 = 190, boxwidth = 2.2, boxheight = 24, y0 = 11, gap = boxheight + 2;

            VisioUtils.DrawContainer(null, x0 + (0 * gap), y0, x0 + boxheight + (0 * gap), y0 + boxwidth, "Volume                   '", "5", "5", "0", "0");
            // The half-width overlay splits the volume swatch to show guarantee=none inside it.
            VisioUtils.DrawContainer(null, x0 + (0 * gap) + (0.5 * boxheight), y0, x0 + boxheight + (0 * gap), y0 + boxwidth, "guarantee=none", "RGB(255,255,170)", "4", "0", "0");

            VisioUtils.DrawContainer(null, x0 + (1 * gap), y0, x0 + boxheight + (1 * gap), y0 + boxwidth, "Volume Snap Reserve", "RGB(255,153,204)", "5", "0", "0");

            VisioUtils.DrawContainer(null, x0 + (2 * gap), y0, x0 + boxheight + (2 * gap), y0 + boxwidth, "Mirrored Volume", "RGB(204,255,204)", "5", "5 pt", "0");

            VisioUtils.DrawContainer(null, x0 + (0 * gap), y1, x0 + boxheight + (0 * gap), y1 + boxwidth, "LUN                   '", "RGB(18,18,255)", "5", "1", "0");
            VisioUtils.DrawContainer(null, x0 + (0 * gap) - 20 + (0.5 * boxheight), y1, x0 + boxheight + (0 * gap), y1 + boxwidth, "unreserved", "RGB(108,108,255)", "4", "1", "0");

            VisioUtils.DrawContainer(null, x0 + (1 * gap) + 10, y1, x0 + boxheight + (1 * gap), y1 + boxwidth, "Overwrite Space", "RGB(51,153,102)", "5", "1", "0");

            VisioUtils.DrawContainer(null, x0 + (2 * gap) - 10, y1, x0 + boxheight + (2 * gap), y1 + boxwidth, "LUN Space for Snapshots", "14", "5", "5 pt", "0");

            VisioUtils.LabelContainer(x0 + (1 * gap), y1 - 0.2, boxheight + 20, boxwidth - 0.3, string.Empty, "All Shapes are NOT Drawn to Scale", string.Empty, "4");
        }

        /// <summary>
        /// Function to Draw the VServers of the selected clusters
        /// </summary>
        /// <param name="cluster">cluster</param>
        public void LogicalDrawVServers(Cluster cluster)
        {
            // The page cursor starts at the top of the usable area (180) and moves downward as
            // sub-containers are drawn.
            double yptr = 180;
            VServerContainer vserverContainer = null;
            int pageNum = 1;
            bool isContinued = false;
            string contStr = "(Cont)";
            cluster.VServers.ToList().ForEach(vserver =>
            {
                vserverContainer = new VServerContainer(vserver, yptr);
                isContinued = false;

                vserverContainer.VServerSubContainerList.ToList().ForEach(vserverSubContainer =>
                {
                    // A new page is started when this sub-container continues a split server, or
                    // when it would come within 20 units of the bottom of a page already in use.
                    // Sub-containers of 160 or more are not moved, since they wrap anyway.
                    if (isContinued || ((yptr < 180) && ((yptr - vserverSubContainer.Height) < 20 /* should be some reserved amount like the width of the chevrons */) && vserverSubContainer.Height < 160 /* so that if it's huge and wraps anyway, we don't draw another meaningless new page before the wrapped one... because we need to now have space to draw at any height */))
                    {
                        pageNum++;
                        if (pageNum > 1)
                        {
                            // The page title carries the continuation index, for example "(Cont
                            // 3)" for the third page of a cluster.
                            contStr = string.Format("(Cont {0})", pageNum);
                        }

                        VisioEngine.CurrentPageObj = VisioUtils.MakeNewPage(
                            string.Format("Logical Storage View {0}{1}", cluster.Name, contStr),
                            string.Format("Logical Storage View for {0}({1})", cluster.Name, pageNum),
                            VisioEngine.Project.Name);

                        VisioUtils.ChangeScaleTo12inchPerFoot();
                        this.LogicalLegend();
                        yptr = 180;
                    }

                    // Sub-containers with zero height are skipped, so no empty server frame is
                    // drawn.
                    if (vserverSubContainer.Height > 0)
                    {
                        vserverContainer.Draw(yptr, vserverSubContainer.Height, isContinued);
                        vserverSubContainer.DrawVolumes(yptr);
                        // Advances past the drawn block plus 7 units: 1 of spacing and 6 for the
                        // labels below the frame.
                        yptr = yptr - vserverSubContainer.Height - 1 - 6;
                        isContinued = true;
                    }
                });
            });
        }
    }
}
