/*
 * Lays out an aggregate's volumes in a grid of three columns per row and splits them into
 * sub-containers that each fit a panel height. It also draws the aggregate's frame and capacity
 * labels through VisioUtils. The constructor runs the layout at once, so AggregateSubContainerList
 * is filled as soon as the object exists. Each sub-container carries a height, which Draw takes
 * along with a y position. When a volume's LUNs do not fit in the remaining height, they are cut
 * into chunks that spill into further sub-containers, and each of those starts with a budget of
 * 180 units.
 */
namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.CommonMath.Units;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// Viso generator container for Aggregates  
    /// </summary>
    public class AggregateContainer
    {
        private double width;
        private double xcordinate;
        private Aggregate aggregate;
        /// <summary>
        /// Vertical budget for the first sub-container only; every sub-container after a break uses
        /// 180 instead.
        /// </summary>
        private double starty;
        /// <summary>
        /// Filled in order by LayoutSubContainers; the last entry holds whatever was placed after
        /// the final break.
        /// </summary>
        private List<AggregateSubContainer> aggSubContainerList;

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateContainer" /> class.
        /// </summary>
        /// <param name="aggregate">aggregate</param>
        /// <param name="starty">start position</param>
        public AggregateContainer(Aggregate aggregate, double starty)
        {
            this.aggregate = aggregate;
            this.width = 750;
            this.xcordinate = 30;
            this.starty = starty;
            this.aggSubContainerList = new List<AggregateSubContainer>();
            // Runs after the fields are set because it reads aggregate and starty. It appends to
            // the list without clearing it, so calling LayoutSubContainers again adds duplicate
            // entries.
            this.LayoutSubContainers();
        }

        /// <summary>
        /// Gets AggregateSubContainerList.
        /// </summary>
        public List<AggregateSubContainer> AggregateSubContainerList { get { return this.aggSubContainerList; } }

        /// <summary>
        /// Function to create and Draw Container for Aggregate subcontainers
        /// </summary>
        /// <param name="ycordinate">y coordinate</param>
        /// <param name="height">height</param>
        /// <param name="isContinued">whether to continue</param>
        public void Draw(double ycordinate, double height, bool isContinued = false)
        {
            // Aggregate label
            VisioUtils.DrawContainer(this.xcordinate, ycordinate, this.xcordinate + this.width, ycordinate - height, string.Empty, this.aggregate.IsHybrid ? "1" : "RGB(245,222,179)");
            string labelAggregate = this.aggregate.IsHybrid ? "Flash Pool:" : "Aggregate:";
            // "(Cont)" is appended with no space, giving for example "aggr1(Cont)".
            string labelAggregate_Name = isContinued ? this.aggregate.Name + "(Cont)" : this.aggregate.Name;
            // Labels sit under the frame in rows at y-height, y-height-2 and y-height-4. The
            // right-hand column starts at x+width/2, which is 30+375=405.
            VisioUtils.LabelContainer(this.xcordinate, ycordinate - height, this.width / 2, 2, "left", labelAggregate, labelAggregate_Name, "5");
            VisioUtils.LabelContainer(this.xcordinate, ycordinate - height - 2 - 2, this.width / 3, 2, "left", "Usable Size: ", string.Format("{0:F2}", VisioUtils.ConvertDisplayValueToAppropriateUnit(GaldaLor.Synergy.Model.Things.ExtendsModelObjectsToProvideCapacitySummaries.SummarizeDriveCountsAndCapacities(this.aggregate).UsableSize)), "5");
            string driveLabel = this.aggregate.IsHybrid
                ? string.Format("HDD: {0}; Cached Drive: {1}", GetShortDescriptionOfDriveForAggregateLabel(this.aggregate), GetDescriptionOfCachedDriveOfFlashPool(this.aggregate))
                : GetShortDescriptionOfDriveForAggregateLabel(this.aggregate);
            VisioUtils.LabelContainer(this.xcordinate, ycordinate - height - 2, this.width / 3, 2, "left", string.Empty, driveLabel, "5");
            // Provisioned bytes are converted to GiB, then to a display unit, and shown with the
            // percentage to two decimals.
            VisioUtils.LabelContainer(this.xcordinate + (this.width / 2), ycordinate - height, this.width / 3, 2, "right", "Space Provisioned: ", string.Format("{0:F2} ({1:F2}%)", VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(ExtendAggregate.ProvisionedSpace_Byte(this.aggregate), "GiB")), ExtendAggregate.ProvisionedSpace_Pct(this.aggregate)), "5");
            VisioUtils.LabelContainer(this.xcordinate + (this.width / 2), ycordinate - height - 2, this.width / 3, 2, "right", "Space Guaranteed: ", string.Format("{0:F2} ({1:F2}%)", VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(ExtendAggregate.GuaranteedSpace_Byte(this.aggregate), "GiB")), ExtendAggregate.GuaranteedSpace_Pct(this.aggregate)), "5");
        }

        /// <summary>
        /// get drive short info for aggregate label
        /// </summary>
        /// <param name="aggr">aggregate</param>
        /// <returns>string to display</returns>
        private static string GetShortDescriptionOfDriveForAggregateLabel(Aggregate aggr)
        {
            // For a hybrid aggregate, SSDs are excluded so the HDD part leaves out cache drives;
            // otherwise every drive is listed.
            var drivesForDescription = aggr.IsHybrid ? aggr.Drives.Where(d => d.DriveClass != GaldaLor.Synergy.CommonMath.DriveType.SSD) : aggr.Drives;
            return drivesForDescription.Any()
                       ? GaldaLor.Synergy.Core.ViewModelSupport.ListJoiningHelper.ToWellFormedEnglishListOfThisManyOfThat(drivesForDescription, GetShortDescriptionOfDrive)
                       : "not defined";
        }

        private static string GetShortDescriptionOfDrive(Drive drive)
        {
            return string.Format("{0}", drive.ShortCapacityAndSpeedDescription);
        }

        private static string GetDescriptionOfCachedDriveOfFlashPool(Aggregate aggr)
        {
            // Produces "count*capacityGB type" with the capacity rounded to no decimals; for
            // example, count 4 and capacity 400 give "4*400GB " followed by the drive type.
            return (null == aggr.IntendedCacheDriveCapacityInfo)
                       ? "not defined"
                       : string.Format("{0}*{1:F0}GB {2}", aggr.IntendedCacheDriveCount, (decimal)(WrappedDecimal)aggr.IntendedCacheDriveCapacityInfo.RawMarketingCapacity, aggr.IntendedCacheDriveCapacityInfo.DriveType);
        }

        /// <summary>
        /// Layout the sub containers to split when there is not enough space  
        /// </summary>
        public void LayoutSubContainers()
        {
            long count = 0;
            long col = 0, row = 0;
            // Tallest height seen in each row of the current sub-container, covering rows 0 to
            // 200; it is cleared whenever a new sub-container starts.
            double[] rowheight = new double[201];
            double height = 0, volheight = 0, tmpheight = 0, leftheight = 0, tmpSumHeight = 0;
            AggregateSubContainer aggregateSubContainer = new AggregateSubContainer();
            VolumeContainer volumeContainer = null;
            // Local budget for the current sub-container; it is reset to 180 after each break so
            // later volumes get a full panel.
            double starty = this.starty;
            int tmpNumOfLun = 0, lunIndex = 0, numOfLun = 0;

            this.aggregate.Volumes.ToList().ForEach(volume =>
            {
                volheight = VisioUtils.GetVolumeHeight(volume.Luns.Count);
                // count/3 is already integer division, so count 7 gives row 2 and column 1.
                row = (long)Math.Floor((decimal)(count / 3));
                col = count % 3;
                if (rowheight[row] < volheight)
                {
                    rowheight[row] = volheight;
                }

                double heightStatistic = 0;
                // Sums the rows above plus 3 units of gap each; rows of 40 and 50 above give 96.
                for (long i = 0; i <= row - 1; i++)
                {
                    heightStatistic += rowheight[i] + 2 + 1;
                }

                // A volume fits if at least 26 units are left below it. For example, 180-96-50=34
                // fits, but a volume of height 60 would not. Volumes without LUNs are always
                // placed whole.
                if (starty - heightStatistic - volheight > 26 || 0 == volume.Luns.Count)
                {
                    // A LUN-less volume that does not fit closes the current sub-container, with
                    // its height recorded as the rows above plus this volume. It then starts over
                    // at row 0 with a 180 budget.
                    if (0 == volume.Luns.Count && starty - heightStatistic - volheight <= 26)
                    {
                        aggregateSubContainer.Height = heightStatistic + volheight;
                        this.aggSubContainerList.Add(aggregateSubContainer);
                        aggregateSubContainer = new AggregateSubContainer();
                        row = 0;
                        col = 0;
                        count = 0;
                        Array.Clear(rowheight, 0, rowheight.Length);
                        rowheight[row] = volheight;
                        heightStatistic = 0;
                        starty = 180;
                    }

                    volumeContainer = new VolumeContainer(volume, volume.Luns, false, false);
                    // Offsets the volume by the height of the rows above it in this sub-container.
                    volumeContainer.SetAggrCoords(row, col, heightStatistic);
                    aggregateSubContainer.VolumeList.Add(volumeContainer);
                    count++;
                }
                else
                {
                    bool isContinued = false;

                    // Remaining room after the rows above and the same 26-unit margin (20+3+2+1).
                    // The current row is forced to that height.
                    leftheight = starty - heightStatistic - 20 - 3 - 2 - 1;
                    rowheight[row] = leftheight;

                    tmpNumOfLun = 0;
                    lunIndex = 0;
                    tmpSumHeight = 0;
                    numOfLun = 0;
                    // Fills the rest of the current row with LUN chunks until the row has three
                    // cells or the LUNs run out.
                    do
                    {
                        tmpheight = VisioUtils.GetVolumeHeight(volume.Luns.Count - tmpNumOfLun);
                        if (tmpheight > leftheight)
                        {
                            tmpheight = leftheight;
                            // Fits as many 15-unit LUNs as the clamped height allows; leftheight
                            // 100 gives (100-0.9)/15=6.6, so 6 LUNs.
                            numOfLun = (int)((tmpheight - 0.5 - 0.4) / 15);
                        }
                        else
                        {
                            numOfLun = volume.Luns.Count - tmpNumOfLun;
                        }

                        col = count % 3;
                        // When under 15.9 units remain, not even one LUN fits. The loop stops and
                        // leaves every remaining LUN to the continuation loop below.
                        if (numOfLun <= 0)
                        {
                            break;
                        }

                        // LUNs are sliced in order; lunIndex always points at the first unplaced
                        // LUN.
                        volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), true, false);
                        volumeContainer.SetAggrCoords(row, col, heightStatistic);
                        aggregateSubContainer.VolumeList.Add(volumeContainer);
                        count++;
                        tmpSumHeight += tmpheight;
                        tmpNumOfLun += numOfLun;
                        lunIndex = tmpNumOfLun;
                    }
                    while (count % 3 > 0 && tmpNumOfLun < volume.Luns.Count);

                    // draw other containers
                    while (tmpNumOfLun < volume.Luns.Count)
                    {
                        isContinued = true;
                        // Closes the current sub-container: rows through the current one plus 3
                        // each, plus a further 3.
                        for (long i = 0; i <= row; i++)
                        {
                            height += rowheight[i] + 2 + 1;
                        }

                        aggregateSubContainer.Height = height + 3;

                        // A sub-container that received nothing is dropped rather than added.
                        if (aggregateSubContainer.VolumeList.Count > 0)
                        {
                            this.aggSubContainerList.Add(aggregateSubContainer);
                        }

                        height = 0;
                        row = 0;
                        col = 0;
                        count = 0;
                        Array.Clear(rowheight, 0, rowheight.Length);
                        leftheight = 154; // 180-20-3-2-1; 180:panel height; 20:reserved for chevron

                        aggregateSubContainer = new AggregateSubContainer();

                        // Only row 0 is filled here. With a budget of 154, a clamped chunk holds
                        // (154-0.9)/15=10.2, so 10 LUNs. After three chunks the row becomes 1 and
                        // the loop exits, and the outer loop closes that sub-container if LUNs
                        // remain.
                        while (row == 0 && tmpNumOfLun < volume.Luns.Count)
                        {
                            tmpheight = VisioUtils.GetVolumeHeight(volume.Luns.Count - tmpNumOfLun);

                            if (tmpheight > leftheight)
                            {
                                tmpheight = leftheight;
                                numOfLun = (int)((tmpheight - 0.5 - 0.4) / 15);
                            }
                            else
                            {
                                numOfLun = volume.Luns.Count - tmpNumOfLun;
                            }

                            volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), true, false);
                            // A zero offset places the chunk at the top of the new sub-container.
                            volumeContainer.SetAggrCoords(row, col, 0 /* new container for "tail" volumes has no data above in the container, so starty=0 */);
                            aggregateSubContainer.VolumeList.Add(volumeContainer);
                            count++;
                            tmpSumHeight += tmpheight;
                            tmpNumOfLun += numOfLun;

                            if (rowheight[row] < tmpheight)
                            {
                                rowheight[row] = tmpheight;
                            }
                            row = (long)Math.Floor((decimal)count / 3);
                            col = count % 3;

                            lunIndex = tmpNumOfLun;
                        }
                    }

                    if (isContinued)
                    {
                        // Later volumes get a full 180 budget. count is not reset, so they
                        // continue the grid after the tail chunks.
                        starty = 180;
                    }
                }
            });

            // Closes the last sub-container the same way, but with 5 extra units instead of 3.
            // With no volumes, this yields one empty sub-container of height 3+5=8.
            for (long i = 0; i <= row; i++)
            {
                height += rowheight[i] + 2 + 1;
            }

            aggregateSubContainer.Height = height + 5;
            this.AggregateSubContainerList.Add(aggregateSubContainer);
        }
    }
}
