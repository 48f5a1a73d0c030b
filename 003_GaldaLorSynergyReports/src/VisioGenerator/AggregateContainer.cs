/*
 * Splits one aggregate's volumes into AggregateSubContainer slices that each fit a page, and draws
 * the aggregate's Visio box and capacity labels. The constructor runs LayoutSubContainers right
 * away, so the slices exist before any Draw call. Layout puts volumes three to a row and records
 * the tallest volume of each row in a height table. When the space above the bottom margin runs
 * out, it splits a volume's LUNs across columns and into new slices.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using System;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
	public class AggregateContainer
	{
		private double width;
		private double xcordinate;
		private Aggregate aggregate;
		/// <summary>
		/// Top y of the first slice. Layout measures the free space downward from here, and later
		/// slices start from 192.
		/// </summary>
		private double starty;
		private List<AggregateSubContainer> aggSubContainerList;

		public List<AggregateSubContainer> AggregateSubContainerList
		{
			get { return aggSubContainerList; }
		}
		public AggregateContainer(Aggregate aggregate, double starty)
		{
			this.aggregate = aggregate;
			this.width = 228;
			this.xcordinate = 18;
			this.starty = starty;
			this.aggSubContainerList = new List<AggregateSubContainer>();
			this.LayoutSubContainers();
		}
		public void Draw(double ycordinate, double height, bool isContinued = false)
		{
			VisioUtils.DrawContainer(xcordinate, ycordinate, (xcordinate + width), ycordinate - height, string.Empty, aggregate.IsHybrid ? "RGB(223,204,129)" : "RGB(255,204,153)");

			var aggrLabel = aggregate.IsHybrid ? "Flash Pool:" : "Aggregate:";
			// Marks a slice after the first, e.g. "aggr1" becomes "aggr1(Cont)".
			var aggrName = isContinued ? aggregate.Name + "(Cont)" : aggregate.Name;

			VisioUtils.LabelContainer(xcordinate, ycordinate - height, width / 2, 2, "left", aggrLabel, aggrName, "6 pt");

			VisioUtils.LabelContainer(
				xcordinate,
				ycordinate - height - 2 - 2,
				width / 2, 2, "left", "Usable Size: ",
				string.Format("{0:F2}", VisioUtils.ConvertDisplayValueToAppropriateUnit(aggregate.SummarizeDriveCountsAndCapacities().UsableSize)),
				"6 pt");

			var aggrLabelValue = aggregate.IsHybrid ?
				string.Format("HDD: {0}; Cached Drive: {1}", GetShortDescriptionOfDriveForAggregateLabel(aggregate), GetDescriptionOfCachedDriveOfFlashPool(aggregate)) :
				GetShortDescriptionOfDriveForAggregateLabel(aggregate);

			VisioUtils.LabelContainer(xcordinate, ycordinate - height - 2, width / 2, 2, "left", string.Empty, aggrLabelValue, "6 pt");

			// Provisioned and guaranteed space come in bytes and are converted to GiB before unit
			// display, with the percentage shown to two decimals.
			VisioUtils.LabelContainer(
				xcordinate + (width / 2),
				ycordinate - height,
				width / 2, 2, "right", "Space Provisioned: ",
				String.Format(
					"{0:F2} ({1:F2}%)",
					VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(aggregate.ProvisionedSpace_Byte(), "GiB")),
					aggregate.ProvisionedSpace_Pct()),
				"6 pt");

			VisioUtils.LabelContainer(
				xcordinate + (width / 2),
				ycordinate - height - 2,
				width / 2, 2, "right", "Space Guaranteed: ",
				String.Format(
					"{0:F2} ({1:F2}%)",
					VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(aggregate.GuaranteedSpace_Byte(), "GiB")),
					aggregate.GuaranteedSpace_Pct()),
				"6 pt");

			VisioUtils.LabelContainer(
				xcordinate + (width / 2),
				ycordinate - height - 2 - 2,
				width / 2, 2, "right", "Available Size: ",
				string.Format("{0:F2}", VisioUtils.ConvertDisplayValueToAppropriateUnit(aggregate.DetermineAggregateFreeUsableCapacity(true))), "6 pt");

		}


		private static string GetShortDescriptionOfDriveForAggregateLabel(Aggregate aggr)
		{
			// A hybrid aggregate leaves out its SSD drives here; its cache is described by
			// GetDescriptionOfCachedDriveOfFlashPool instead.
			var drives = aggr.IsHybrid ? aggr.Drives.Where(d => d.DriveClass != CommonMath.DriveType.SSD) : aggr.Drives;
			if (!drives.Any())
				return "not defined";

			return drives.ToWellFormedEnglishListOfThisManyOfThat(GetShortDescriptionOfDrive);
		}

		private static string GetShortDescriptionOfDrive(Drive drive)
		{
			return string.Format("{0}", drive.ShortCapacityAndSpeedDescription);
		}

		private static string GetDescriptionOfCachedDriveOfFlashPool(Aggregate aggr)
		{
			if (aggr.IntendedCacheDriveCapacityInfo == null) return "not defined";

			// Count, capacity rounded to whole GB, then drive type: 4 drives of 400 give "4*400GB"
			// followed by the type.
			return string.Format("{0}*{1:F0}GB {2}", aggr.IntendedCacheDriveCount, (decimal)(WrappedDecimal)aggr.IntendedCacheDriveCapacityInfo.RawMarketingCapacity, aggr.IntendedCacheDriveCapacityInfo.DriveType);
		}

		/// <summary>
		/// Walks the volumes in order, where count is the number of slots filled in the current
		/// slice, row = count / 3 and col = count % 3. A row's offset is the sum of the earlier row
		/// heights plus 3 each (2 + 1 spacing). For example, count 4 gives row 1, col 1 and
		/// curHeight = rowheight[0] + 3.
		/// </summary>
		public void LayoutSubContainers()
		{
			var count = 0L; var col = 0L; var row = 0L;

			// Per-row heights for the current slice, cleared whenever a new slice starts.
			var rowheight = new double[201];
			var height = 0d;
			var volheight = 0d; var tmpheight = 0d; var leftheight = 0d;
			var tmpSumHeight = 0d;
			AggregateSubContainer aggregateSubContainer = new AggregateSubContainer();
			VolumeContainer volumeContainer;
			var starty = this.starty;
			var tmpNumOfLun = 0;
			var lunIndex = 0;
			var numOfLun = 0;

			aggregate.Volumes.ToList().ForEach(volume =>
			{
				volheight = VisioUtils.GetVolumeHeight(volume.Luns.Count);
				row = (long)Math.Floor((decimal)(count / 3));
				col = count % 3;
				if (rowheight[row] < volheight)
					rowheight[row] = volheight;
				var curHeight = 0d;
				for (var i = 0L; i <= (row - 1); i++)
					curHeight += (rowheight[i] + 2 + 1);
				// A volume is placed whole if its bottom stays more than 26 above zero, or if it
				// has no LUNs and so cannot be split.
				if ((starty - curHeight - volheight > 26) | (volume.Luns.Count == 0))
				{
					// A LUN-less volume that doesn't fit closes the current slice at this volume's
					// bottom. It then goes into a new slice at row 0, column 0.
					if (volume.Luns.Count == 0 && (starty - curHeight - volheight <= 26))
					{
						aggregateSubContainer.Height = curHeight + volheight;
						AggregateSubContainerList.Add(aggregateSubContainer);
						aggregateSubContainer = new AggregateSubContainer();
						row = 0; col = 0; count = 0;
						Array.Clear(rowheight, 0, rowheight.Length);
						rowheight[row] = volheight;
						curHeight = 0;
						// Later slices start at 192, the same top y a fresh page gets in
						// ClusterLogicalViewGenerator.
						starty = 192;
					}
					volumeContainer = new VolumeContainer(volume, volume.Luns, false);
					volumeContainer.SetAggrCoords(row, col, curHeight);
					aggregateSubContainer.VolumeList.Add(volumeContainer);
					count = count + 1;
				}
				else
				{
					// Space left for this row above the 26-unit bottom margin (20 + 3 + 2 + 1).
					// The row is given all of it.
					leftheight = starty - curHeight - 20 - 3 - 2 - 1;
					rowheight[row] = leftheight;
					tmpNumOfLun = 0;
					lunIndex = 0;
					tmpSumHeight = 0;
					numOfLun = 0;
					// Fills the rest of the current row with consecutive LUN chunks, each holding
					// as many LUNs as fit. It stops when the row is complete, the LUNs run out, or
					// not even one LUN fits.
					do
					{
						tmpheight = VisioUtils.GetVolumeHeight(volume.Luns.Count - tmpNumOfLun);
						if (tmpheight > leftheight)
						{
							tmpheight = leftheight;
							// Number of LUNs that fit the height: 30 units gives (30 - 0.9) / 2.8
							// = 10.39, so 10 LUNs.
							numOfLun = (int)((tmpheight - 0.5 - 0.4) / 2.8);
						}
						else
						{
							numOfLun = volume.Luns.Count - tmpNumOfLun;
						}
						col = count % 3;
						if (numOfLun <= 0)
						{
							break;
						}
						else
						{
							// Each chunk is a continued VolumeContainer over the next numOfLun
							// LUNs, starting at lunIndex.
							volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), isContinue: true);
							volumeContainer.SetAggrCoords(row, col, curHeight);
							aggregateSubContainer.VolumeList.Add(volumeContainer);
							count = count + 1;
						}
						tmpSumHeight += tmpheight;
						tmpNumOfLun += numOfLun;
						lunIndex = tmpNumOfLun;
					} while (((count % 3) > 0) && (tmpNumOfLun < volume.Luns.Count));

					var isParentContainerExtended = false;
					// Leftover LUNs overflow into new slices. The current slice is closed, and
					// added only if it holds a volume. Each new slice gets up to three chunks in
					// row 0 with 166 units of height, which is 58 LUNs per full chunk.
					while (tmpNumOfLun < volume.Luns.Count)
					{
						isParentContainerExtended = true;
						for (var i = 0L; i <= row; i++)
							height += (rowheight[i] + 2 + 1);
						aggregateSubContainer.Height = height + 3;
						if (aggregateSubContainer.VolumeList.Count > 0)
							AggregateSubContainerList.Add(aggregateSubContainer);
						height = 0;
						row = 0; col = 0; count = 0;
						Array.Clear(rowheight, 0, rowheight.Length);
						leftheight = 166;
						aggregateSubContainer = new AggregateSubContainer();
						// The third chunk makes row 1, which ends this slice; the outer loop opens
						// another if LUNs remain.
						while ((row == 0) && (tmpNumOfLun < volume.Luns.Count))
						{
							tmpheight = VisioUtils.GetVolumeHeight(volume.Luns.Count - tmpNumOfLun);
							if (tmpheight > leftheight)
							{
								tmpheight = leftheight;
								numOfLun = (int)((tmpheight - 0.5 - 0.4) / 2.8);
							}
							else
							{
								numOfLun = volume.Luns.Count - tmpNumOfLun;
							}
							volumeContainer = new VolumeContainer(volume, volume.Luns.Skip(lunIndex).Take(numOfLun), isContinue: true);
							volumeContainer.SetAggrCoords(row, col, 0);
							aggregateSubContainer.VolumeList.Add(volumeContainer);
							count = count + 1;
							tmpSumHeight += tmpheight;
							tmpNumOfLun += numOfLun;
							if (rowheight[row] < tmpheight)
								rowheight[row] = tmpheight;
							row = (long)Math.Floor((decimal)(count) / 3);
							col = count % 3;
							lunIndex = tmpNumOfLun;
						}
					}
					// After an overflow, later volumes measure from 192 rather than from the
					// aggregate's original start.
					if (isParentContainerExtended)
						starty = 192;
				}
			});

			// Closes the last slice, which is added even when empty: with no volumes its height is
			// 0 + 3 + 3 = 6.
			for (var i = 0L; i <= (row); i++)
				height += (rowheight[i] + 2 + 1);
			aggregateSubContainer.Height = height + 3;
			AggregateSubContainerList.Add(aggregateSubContainer);
		}
	}
}
