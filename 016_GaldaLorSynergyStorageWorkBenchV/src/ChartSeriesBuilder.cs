/*
 * Builds the name and value lists that feed capacity and drive-count charts. Each call makes a
 * fresh list, adds entries in a fixed order, and leaves some entries out when their value is zero.
 * The capacity builders put the usable, estimated or configured figures first and the marketed
 * figure last. The drive-count builder turns one summary's counts into labelled slices, and
 * nothing is kept between calls.
 */
namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System;
    using System.Collections.Generic;
    using GaldaLor.Synergy.CommonMath;

    public static class ChartSeriesBuilder
    {
        public static List<ChartSeriesItem> BuildCapacityChartSeriesForSingleSystem(decimal marketCapacity, decimal usableCapacity, bool hasAggregate, string unit = "TB")
        {
            List<ChartSeriesItem> chartSeries = new List<ChartSeriesItem>();

            // The first entry's label depends only on hasAggregate, while its value is always
            // usableCapacity; for example hasAggregate false with unit "TB" gives "Estimated
            // (TB)".
            string estimatedOrConfigured = hasAggregate ? "Configured" : "Estimated";

            chartSeries.Add(
                new ChartSeriesItem
                {
                    ItemName = String.Format("{0} ({1})", estimatedOrConfigured, unit),
                    Value = usableCapacity
                }
            );

            chartSeries.Add(
                new ChartSeriesItem
                {
                    ItemName = String.Format("Marketed (TB)"),
                    Value = marketCapacity
                }
            );

            return chartSeries;
        }

        public static List<ChartSeriesItem> BuildCapacityChartSeries(decimal marketCapacity, decimal estimatedCapacity, decimal configuredCapacity, string unit = "TB")
        {
            List<ChartSeriesItem> chartSeries = new List<ChartSeriesItem>();

            // Estimated and configured entries are each added only when strictly positive, so zero
            // or negative values drop out; with estimated 0 and configured 12 the list is
            // "Configured (TB)" then "Marketed (TB)".
            if (estimatedCapacity > 0)
            {
                chartSeries.Add(
                    new ChartSeriesItem
                    {
                        ItemName = String.Format("{0} ({1})", "Estimated", unit),
                        Value = estimatedCapacity
                    }
                );
            }

            if (configuredCapacity > 0)
            {
                chartSeries.Add(
                    new ChartSeriesItem
                    {
                        ItemName = String.Format("{0} ({1})", "Configured", unit),
                        Value = configuredCapacity
                    }
                );
            }

            // The marketed entry is added unconditionally, so this list always holds one to three
            // items.
            chartSeries.Add(
                new ChartSeriesItem
                {
                    ItemName = String.Format("Marketed (TB)"),
                    Value = marketCapacity
                }
            );

            return chartSeries;
        }

        public static List<ChartSeriesItem> BuildDiskCountChartSeries(DriveCountSummary driveCountSummary, bool showDedicatedEvenNoDedicatedDrive = true)
        {
            // A null summary is replaced with one built from (0, 0), so the member reads below run
            // without a null check.
            if (driveCountSummary == null)
            {
                driveCountSummary = new DriveCountSummary(0, 0);
            }
            List<ChartSeriesItem> chartSeries = new List<ChartSeriesItem>();

            chartSeries.Add(new ChartSeriesItem
            {
                ItemName = "Data",
                Value = driveCountSummary.DataCount
            });

            // Data, Parity and Spares are always present, while reserved spares and Mirrored
            // appear only for counts above zero.
            if (driveCountSummary.VolumeGroupSpareCount > 0)
                chartSeries.Add(new ChartSeriesItem
                {
                    ItemName = "DDP reserved spares",
                    Value = driveCountSummary.VolumeGroupSpareCount
                });

            chartSeries.Add(new ChartSeriesItem
            {
                ItemName = "Parity",
                Value = driveCountSummary.ParityCount
            });

            // Shelf-rounding and policy-based spares are summed into one slice, so counts of 2 and
            // 1 give a Spares value of 3.
            chartSeries.Add(new ChartSeriesItem
            {
                ItemName = "Spares",
                Value = driveCountSummary.ShelfRoundingSpareCount + driveCountSummary.PolicyBasedSpareCount
            });

            // Dedicated is shown by default even at zero, and passing false hides it unless its
            // count is positive.
            if (showDedicatedEvenNoDedicatedDrive || driveCountSummary.DedicatedCount > 0)
                chartSeries.Add(new ChartSeriesItem
                {
                    ItemName = "Dedicated",
                    Value = driveCountSummary.DedicatedCount
                });

            if (driveCountSummary.MirrorCount > 0)
                chartSeries.Add(new ChartSeriesItem
                {
                    ItemName = "Mirrored",
                    Value = driveCountSummary.MirrorCount
                });

            return chartSeries;
        }
    }

    public class ChartSeriesItem
    {
        public string ItemName { get; set; }

        public decimal Value { get; set; }
    }
}
