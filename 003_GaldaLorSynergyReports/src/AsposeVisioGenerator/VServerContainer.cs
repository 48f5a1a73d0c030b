/*
 * Lays out a vserver's volumes for a Visio diagram as a grid three columns wide and splits them
 * into AggregateSubContainer pages, each sized to fit the remaining vertical space. The
 * constructor runs LayoutSubContainers once. It walks the volumes that are not InfiniteVol
 * constituents, places each through VolumeContainer.SetAggrCoords and closes the current
 * sub-container when space runs out. A volume with too many LUNs or data constituents is cut into
 * continued slices that spread across columns and later sub-containers. Draw only paints the outer
 * vserver box and its label, at a position and height the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class VServerContainer
    {
        private double width;
        private double xcordinate;        
        private VServer vserver;
        private double starty;
        /// <summary>
        /// Filled once by the constructor's layout pass; the last entry is always added, so the
        /// list is never empty.
        /// </summary>
        private List<AggregateSubContainer> vserverSubContainerList;
        public List<AggregateSubContainer> VServerSubContainerList
        {
            get { return this.vserverSubContainerList; }
        }
        public VServerContainer(VServer vserver, double starty)
        {
            this.vserver = vserver;
            this.width = 350;
            this.xcordinate = 30;            
            this.starty = starty;
            this.vserverSubContainerList = new List<AggregateSubContainer>();
            this.LayoutSubContainers();
        }

        /// <summary>
        /// Draws from ycordinate downward to ycordinate - height, with the label on the bottom
        /// edge; isContinued appends "(Cont)" to the vserver name.
        /// </summary>
        public void Draw(double ycordinate, double height, bool isContinued = false)
        {
            VisioUtils.DrawContainer(this.xcordinate, ycordinate, this.xcordinate + this.width, ycordinate - height, string.Empty, "RGB(255,204,153)");
            string vServerLabel = "VServer:";
            string vServerName = isContinued ? this.vserver.Name + "(Cont)" : this.vserver.Name;
            VisioUtils.LabelContainer(this.xcordinate, ycordinate - height, this.width / 2, 2, "left", vServerLabel, vServerName, "5");
            return;
        }

        /// <summary>
        /// Uses count for the cells used in the current sub-container, rowheight for the tallest
        /// volume per row, and starty for the space still available above the cut-off.
        /// </summary>
        public void LayoutSubContainers()
        {
            long count = 0, col = 0, row = 0;
            double[] rowheight = new double[201];
            double height = 0.0; double volheight = 0.0;
            double tmpheight = 0.0, leftheight = 0.0, tmpSumHeight = 0.0;
            AggregateSubContainer vserverSubContainer = new AggregateSubContainer();
            VolumeContainer volumeContainer;
            double starty = this.starty;
            int tmpNumOfLun = 0, lunIndex = 0, numOfLun = 0;
            // LUN-based volumes and InfiniteVolumes share the layout; for an InfiniteVolume, only
            // Data constituents count as rows.
            this.vserver.Volumes.Where(vol => !vol.IsInfiniVolConstituent).ToList().ForEach(volume =>
            {
                var numOfLuns = volume is GaldaLor.Synergy.Model.Things.InfiniteVolume ?
                    ((volume as GaldaLor.Synergy.Model.Things.InfiniteVolume).Constituents.Where(vol => vol.ConstituentRole == ConstituentRoleType.Data)).Count() : volume.Luns.Count;
                volheight = VisioUtils.GetVolumeHeight(numOfLuns);
                // count / 3 is long division, so cells fill left to right: count 4 gives row 1,
                // col 1.
                row = (long)Math.Floor((decimal)(count / 3));
                col = count % 3;

                // A row is as tall as its tallest volume.
                if (rowheight[row] < volheight)
                    rowheight[row] = volheight;

                // Offset of this row from the sub-container top: each earlier row's height plus a
                // gap of 5.
                double heightv = 0;
                for (long i = 0; i <= row - 1; i++)
                {
                    heightv += rowheight[i] + 4d + 1d;
                }   
                // A volume is placed whole if it leaves more than 26 units free below it. A volume
                // with no LUNs is never split.
                if (((starty - heightv - volheight) > 26d || numOfLuns == 0))
                {
                    // An empty volume that does not fit closes the current sub-container. It then
                    // becomes the first cell of a fresh one whose height budget is 180.
                    if (numOfLuns == 0 &&
                        ((starty - heightv - volheight) <= 26d))
                    {
                        vserverSubContainer.Height = heightv + volheight;
                        this.vserverSubContainerList.Add(vserverSubContainer);
                        vserverSubContainer = new AggregateSubContainer();
                        row = 0;
                        col = 0;
                        count = 0;
                        Array.Clear(rowheight, 0, rowheight.Length);
                        rowheight[row] = volheight;
                        heightv = 0;
                        starty = 180;
                    }
                    if (volume is GaldaLor.Synergy.Model.Things.InfiniteVolume)
                    {
                        volumeContainer = (new VolumeContainer(volume, (volume as GaldaLor.Synergy.Model.Things.InfiniteVolume).Constituents.Where(
                        vol => vol.ConstituentRole == ConstituentRoleType.Data), false,true));
                    }
                    else
                    {
                        volumeContainer = (new VolumeContainer(volume, volume.Luns,false,true));
                    }
                    volumeContainer.SetAggrCoords(row, col, heightv);
                    vserverSubContainer.VolumeList.Add(volumeContainer);
                    count++; 
                }
                else
                {
                    // Space left for a slice in the current row after 26 units of margin. The row
                    // is forced to that height so the slices line up.
                    leftheight = (starty - heightv - 20d - 3d - 2d - 1d);
                     
                        rowheight[row] = leftheight;
                        tmpNumOfLun = 0;
                        lunIndex = 0;
                        tmpSumHeight = 0.0;
                        numOfLun = 0;
                        // Fills the remaining columns of the current row with slices of this
                        // volume. The loop runs at least once.
                        do
                        {
                            tmpheight = VisioUtils.GetVolumeHeight(numOfLuns - tmpNumOfLun);
                            if (tmpheight > leftheight)
                            {
                                tmpheight = leftheight;
                                // Each LUN row takes 15 units after a 0.9 margin. With leftheight
                                // 154 that gives (154 - 0.9) / 15 = 10 LUNs.
                                numOfLun = (int)((tmpheight - 0.5 - 0.4) / 15d);
                            }
                            else
                            {
                                numOfLun = (int)(numOfLuns - tmpNumOfLun);
                            }
                            col = count % 3;
                            // Stops when not even one LUN fits in the remaining height.
                            if (numOfLun <= 0) break;
                            if (volume is GaldaLor.Synergy.Model.Things.InfiniteVolume)
                                volumeContainer = (new VolumeContainer(volume, (volume as GaldaLor.Synergy.Model.Things.InfiniteVolume).Constituents.Where(vol => vol.ConstituentRole == ConstituentRoleType.Data).Skip(lunIndex).Take(numOfLun),true,true));
                            else
                                volumeContainer = (new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun),true,true));
                            volumeContainer.SetAggrCoords(row, col, heightv);
                            vserverSubContainer.VolumeList.Add(volumeContainer);
                            count++;
                            tmpSumHeight = tmpSumHeight + tmpheight;
                            tmpNumOfLun = tmpNumOfLun + numOfLun;
                            lunIndex = tmpNumOfLun;

                        } while (count % 3 > 0 && tmpNumOfLun < numOfLuns);

                        // Set when at least one sub-container was closed while splitting this
                        // volume, so the budget of 180 applies afterward.
                        bool isOneRowFinished = false;
                        // While LUNs remain, each pass closes the current sub-container and fills
                        // row 0 of a new one with up to three slices.
                        while (tmpNumOfLun < numOfLuns)
                        {                           
                            isOneRowFinished = true;
                            for (long i = 0; i <= row; i++)
                            {
                                height += rowheight[i] + 4d + 1d;
                            }
                            // The height is the sum of the rows with their gaps plus 3. Empty
                            // sub-containers are not kept.
                            vserverSubContainer.Height = height + 3;
                            if(vserverSubContainer.VolumeList.Count > 0)
                                this.vserverSubContainerList.Add(vserverSubContainer);
                            height = 0;
                            row = 0;
                            col = 0;
                            count = 0;
                            Array.Clear(rowheight, 0, rowheight.Length);
                            // New sub-containers start with a fixed slice height of 154, which
                            // holds 10 LUNs per slice.
                            leftheight = 154d;
                            vserverSubContainer = new AggregateSubContainer();

                            while (row == 0 && tmpNumOfLun < numOfLuns)
                            {
                                tmpheight = VisioUtils.GetVolumeHeight(numOfLuns - tmpNumOfLun);
                                if (tmpheight > leftheight)
                                {
                                    tmpheight = leftheight;
                                    numOfLun = (int)((tmpheight - 0.5 - 0.4) / 15d);
                                }
                                else
                                {
                                    numOfLun = (int)(numOfLuns - tmpNumOfLun);
                                }
                                if (volume is GaldaLor.Synergy.Model.Things.InfiniteVolume)
                                    volumeContainer = (new VolumeContainer(volume, (volume as GaldaLor.Synergy.Model.Things.InfiniteVolume).Constituents.Where(vol => vol.ConstituentRole == ConstituentRoleType.Data).Skip(lunIndex).Take(numOfLun),true,true));
                                else
                                    volumeContainer = (new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun),true,true));
                                volumeContainer.SetAggrCoords(row, col, 0);
                                vserverSubContainer.VolumeList.Add(volumeContainer);
                                count++;
                                tmpSumHeight = tmpSumHeight + tmpheight;
                                tmpNumOfLun = tmpNumOfLun + numOfLun;
                                if (rowheight[row] < tmpheight)
                                    rowheight[row] = tmpheight;
                                // When count reaches 3, row becomes 1 and the inner loop ends. Any
                                // LUNs still left trigger another sub-container.
                                row = (long)Math.Floor((decimal)count / 3);
                                col = count % 3;
                                lunIndex = tmpNumOfLun;
                            }
                        }
                    if (isOneRowFinished)
                            starty = 180; 
                }               
            });
            // Closes the last sub-container. With no volumes it still gets added, with height 0 +
            // 5 + 3 = 8.
            for (long i = 0; i <= row; i++)
            {
                height += rowheight[i] + 4d + 1d;
            }
            vserverSubContainer.Height = height + 3;
            this.vserverSubContainerList.Add(vserverSubContainer);
        }

    }
}
