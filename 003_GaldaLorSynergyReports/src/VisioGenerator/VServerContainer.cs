/*
 * Lays out one VServer's volumes for a drawing as a grid of three volume boxes per row. It starts
 * a new sub container whenever the space below the current start height runs out. The constructor
 * runs the layout at once, so VServerSubContainerList is complete as soon as the object exists;
 * each AggregateSubContainer holds its positioned volume boxes and its total height. A volume with
 * LUNs or data constituents that does not fit is cut into continued pieces, first across the rest
 * of its row and then across fresh sub containers, while a volume with none is moved whole. Draw
 * only paints the outer box and its label, at a position and height the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class VServerContainer
    {
        private double width;

        private double xcordinate;

        private VServer vserver;

        private double starty;

        private List<AggregateSubContainer> vserverSubContainerList;

        public List<AggregateSubContainer> VServerSubContainerList
        {
            get { return this.vserverSubContainerList; }
        }

        public VServerContainer(VServer vserver, double starty)
        {
            this.vserver = vserver;
            // A width of 228 starting at x 18 puts the right edge at 246. That leaves 3 units
            // after the third volume column, which SetAggrCoords places from x 171 to 243.
            this.width = 228;
            this.xcordinate = 18;
            // Top y for the first sub container only; sub containers started during layout are
            // measured from 192 instead.
            this.starty = starty;
            this.vserverSubContainerList = new List<AggregateSubContainer>();
            this.LayoutSubContainers();
        }

        /// <summary>
        /// Draws a box from ycordinate down to ycordinate minus height and puts the label just
        /// below the bottom edge; isContinued appends "(Cont)" to the name.
        /// </summary>
        public void Draw(double ycordinate, double height, bool isContinued = false)
        {
            VisioUtils.DrawContainer(xcordinate, ycordinate, xcordinate + width, ycordinate - height, string.Empty, @"RGB(255,204,153)");
            string vserverLabel = "VServer:";
            var vserverName = isContinued ? vserver.Name + "(Cont)" : vserver.Name;
            VisioUtils.LabelContainer(xcordinate, ycordinate - height, width / 2, 2, "left", vserverLabel, vserverName, "6 pt");
        }

        public void LayoutSubContainers()
        {
            double pageH = 0;
            long count = 0;
            long col = 0;
            long row = 0;
            // Tallest volume height for each row of the open sub container, for rows 0 through
            // 200; it is cleared whenever a new sub container starts.
            double[] rowheight = new double[201];
            double height = 0;//total height of one subContainer
            double volheight = 0;//the height of one volume
            double tmpheight = 0;//tmpheight = temporarily the height of one volume
            double leftheight = 0;
            double tmpSumHeight = 0;
            AggregateSubContainer vserverSubContainer = new AggregateSubContainer();
            VolumeContainer volumeContainer;

            double starty = this.starty;

            int tmpNumOfLun = 0; //the num of luns on the top of the volume on the cntinuation page
            int lunIndex = 0; //the order of luns in this volume
            int numOfLun = 0; // the num of luns which is to be shown in one container;

            // Constituents are skipped because the data constituents of an InfiniteVolume are
            // handed to their parent's box instead.
            vserver.Volumes.Where(vol => !vol.IsInfiniVolConstituent).ToList().ForEach(volume =>
                {
                    // The box is sized by the number of data constituents for an InfiniteVolume
                    // and by the number of LUNs for any other volume.
                    int luncount =
                        (volume is InfiniteVolume ? (volume as InfiniteVolume).Constituents.Where(vol => vol.ConstituentRole == ConstituentRoleType.Data).Count() : volume.Luns.Count);

                    volheight = VisioUtils.GetVolumeHeight(luncount);

                    // Three columns per row: the seventh volume (count 6) lands at row 2, column
                    // 0.
                    row = (long)Math.Floor((decimal)(count / 3));
                    col = (count) % 3;

                    if (rowheight[row] < volheight)
                        rowheight[row] = volheight;

                    pageH = 0;

                    // Vertical offset of the current row from the sub container top: each earlier
                    // row adds its tallest height plus 5, so rows of 20 and 12 give 35.
                    for (long i = 0; i <= row - 1; i++)
                    {
                        pageH += rowheight[i] + 4 + 1/*arrow Height*/;
                    }

                    #region logic for container too big
                    // Takes the normal path when the box fits above the 26-unit floor or when the
                    // volume has no LUNs to split; only a volume with LUNs that overflows goes to
                    // the split branch.
                    if (!(((starty - pageH - volheight <= 26) && (luncount != 0))))//new container create
                    {
                        // A LUN-less volume that overflows closes the current sub container, with
                        // Height set to pageH plus this volume's height. It then moves whole to
                        // row 0 of a new sub container measured from 192.
                        if (((luncount == 0) && (starty - pageH - volheight <= 26)))//only one container page
                        {
                            vserverSubContainer.Height = pageH + volheight;
                            this.vserverSubContainerList.Add(vserverSubContainer);
                            vserverSubContainer = new AggregateSubContainer();

                            row = 0;
                            col = 0;
                            count = 0;
                            Array.Clear(rowheight, 0, rowheight.Length);
                            rowheight[row] = volheight;
                            pageH = 0;
                            starty = 192;
                        }
                        if (volume is InfiniteVolume)
                            volumeContainer = new VolumeContainer(volume, (volume as InfiniteVolume).Constituents.Where(vol => (vol.ConstituentRole == ConstituentRoleType.Data)), false, true);
                        else
                            volumeContainer = new VolumeContainer(volume, volume.Luns, false, true);
                        // Stores the grid slot and the offset pageH; the actual y is worked out
                        // against a start y only when VolumeContainer.Draw runs.
                        volumeContainer.SetAggrCoords(row, col, pageH);


                        vserverSubContainer.VolumeList.Add(volumeContainer);
                        count++;
                    }
                    else//Container too big,horizontal extent
                    {
                        //draw left container
                        leftheight = (starty - pageH - 20 - 3 - 2 - 1) ;
                        // leftheight is starty minus pageH minus 26, the same floor as the fit
                        // test, and the row is stretched to fill that space.
                        rowheight[row] = leftheight;
                        tmpNumOfLun = 0;
                        lunIndex = 0;
                        tmpSumHeight = 0;
                        numOfLun = 0;

                        // Fills the remaining columns of the current row with pieces of this
                        // volume, one piece per column, until the row is full or every LUN is
                        // placed.
                        while (true)
                        {

                            tmpheight = VisioUtils.GetVolumeHeight(luncount - tmpNumOfLun);
                            if (tmpheight > leftheight)
                            {
                                tmpheight = leftheight;
                                // Caps a piece at the space left: a 30-unit gap gives (30 - 0.9) /
                                // 2.8 = 10.39, so the piece holds 10 LUNs.
                                numOfLun = (int)((tmpheight - 0.5 - 0.4) / 2.8);
                            }
                            else
                            {
                                numOfLun = luncount - tmpNumOfLun;
                            }

                            col = (count) % 3;

                            // A gap too short for even one LUN places nothing in this row, so all
                            // the LUNs go to continuation sub containers.
                            if (numOfLun <= 0)
                                break;
                            else if (volume is InfiniteVolume)
                                volumeContainer = new VolumeContainer(volume, (volume as InfiniteVolume).Constituents.Where(vol => (vol.ConstituentRole == ConstituentRoleType.Data)).Skip(lunIndex).Take(numOfLun), true, true);
                            else
                                volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), true, true);

                            volumeContainer.SetAggrCoords(row, col, pageH);

                            vserverSubContainer.VolumeList.Add(volumeContainer);
                            count++;
                            tmpSumHeight += tmpheight;
                            tmpNumOfLun += numOfLun;
                            lunIndex = tmpNumOfLun;

                            // count % 3 == 0 means the third column was just used, so the row is
                            // full.
                            if ((count) % 3 == 0 || tmpNumOfLun >= luncount)
                                break;
                        }

                        bool hasContinuation = false;
                        // Each pass closes the current sub container if it holds any volume, then
                        // opens a new one whose row 0 takes up to three more pieces of the same
                        // volume.
                        while (tmpNumOfLun < luncount)
                        {
                            hasContinuation = true;

                            // Sub container height is every row's tallest height plus 5, with 3
                            // more added after the sum.
                            for (long i = 0; i <= row; i++)
                            {
                                height += rowheight[i] + 4 + 1;
                            }
                            vserverSubContainer.Height = height + 3;
                            if (!(vserverSubContainer.VolumeList.Count == 0)) this.vserverSubContainerList.Add(vserverSubContainer);
                            height = 0;
                            row = 0;
                            col = 0;
                            count = 0;
                            Array.Clear(rowheight, 0, rowheight.Length);
                            // 166 is 192 minus the 26-unit floor, the full height a fresh sub
                            // container offers; at that height a piece holds at most (166 - 0.9) /
                            // 2.8 = 58 LUNs.
                            leftheight = 166;//used to draw volume container
                            vserverSubContainer = new AggregateSubContainer();

                            // Stops once row 0 has three pieces (count reaches 3, so row becomes
                            // 1) and leaves any remaining LUNs for the next outer pass.
                            while (row == 0 && tmpNumOfLun < luncount)
                            {
                                tmpheight = VisioUtils.GetVolumeHeight(luncount - tmpNumOfLun);
                                if (tmpheight > leftheight)
                                {
                                    tmpheight = leftheight;
                                    numOfLun = (int)((tmpheight - 0.5 - 0.4) / 2.8);
                                }
                                else
                                {
                                    numOfLun = luncount - tmpNumOfLun;
                                }

                                if (volume is InfiniteVolume)
                                    volumeContainer = new VolumeContainer(volume, (volume as InfiniteVolume).Constituents.Where(vol => (vol.ConstituentRole == ConstituentRoleType.Data)).Skip(lunIndex).Take(numOfLun), true, true);
                                else
                                    volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), true, true);
                                // Continuation pieces sit at offset 0, the top of the new sub
                                // container.
                                volumeContainer.SetAggrCoords(row, col, 0);
                                vserverSubContainer.VolumeList.Add(volumeContainer);
                                count++;
                                tmpSumHeight += tmpheight;
                                tmpNumOfLun += numOfLun;
                                if (rowheight[row] < tmpheight)
                                    rowheight[row] = tmpheight;
                                row = (long)Math.Floor((decimal)(count / 3));
                                col = (count) % 3;

                                lunIndex = tmpNumOfLun;
                            }
                        }

                        // After a split, the open sub container is a continuation one, so later
                        // volumes are measured from 192; a volume whose pieces all fit in its row
                        // keeps the old start.
                        if (hasContinuation)//reset the starty coords
                        {
                            starty = 192;
                        }
                    }
                    #endregion
                });
            // Closes the last open sub container even when it is empty: a VServer with no volumes
            // still yields one sub container of height 0 + 5 + 3 = 8.
            for (long i = 0; i <= row; i++)
            {
                height += rowheight[i] + 4 + 1;
            }
            vserverSubContainer.Height = height + 3;
            this.vserverSubContainerList.Add(vserverSubContainer);
        }
    }
}
