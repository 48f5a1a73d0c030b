/*
 * Provides shared helpers for the workbench charts. They label four yearly points from a
 * comma-separated resource string, total drive counts of one type, build bordered stacked-column
 * series, and fetch one vendor's drive summary for one year from the engine.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface.Workbench.Graphs.Controls
{
    using System.Collections.Generic;
    using System.Drawing;

    using Dundas.Charting.WinControl;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports;
    using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

    using Resources = GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties.Resources;

    /// <summary>Helper class for Dundas charts.</summary>
    public static class ChartHelper
    {
        /// <summary>Initializes static members of the <see cref="ChartHelper" /> class.</summary>
        static ChartHelper()
        {
            // The labels are split once, on comma, when the class is first used;
            // SetXAxisLabelsByYear reads them by index.
            YearAxisLabels = Resources.FourYearAxisLabels.Split(',');
        }

        /// <summary>Gets a resource string array for labels on x-axis.</summary>
        public static string[] YearAxisLabels { get; private set; }

        /// <summary>Sets X-axis labels for the series.</summary>
        /// <param name="series">The Now through Year3 data.</param>
        public static void SetXAxisLabelsByYear(Series series)
        {
            // The loop always labels exactly four points. The series must already hold at least
            // four points, and the resource string must hold at least four comma-separated
            // entries, or an index exception is thrown.
            for (int i = 0; i < 4; i++)
            {
                series.Points[i].AxisLabel = YearAxisLabels[i];
            }
        }

        /// <summary>Count drives of the given type from a collection of drive summaries.</summary>
        /// <param name="driveType">Which kind of drive (SATA, FC or SSD).</param>
        /// <param name="allDriveInfo">Collection of drive summaries.</param>
        /// <returns>Count of drives of the given type across the entire collection.</returns>
        public static int CountDrivesOfType(DriveType driveType, IEnumerable<DriveInformation> allDriveInfo)
        {
            int fcDrivesCount = 0;
            // Only entries whose capacity summary has the requested drive type are added; the
            // variable holds that type's total whatever the type is. An empty collection returns
            // 0.
            foreach (DriveInformation driveInfo in allDriveInfo)
            {
                if (driveInfo.DriveCapacitySummary.DriveType == driveType)
                {
                    fcDrivesCount += driveInfo.DriveCountSummary.TotalCount;
                }
            }

            return fcDrivesCount;
        }

        /// <summary>Make a series with equal-looking but distinguishable stacked columns.</summary>
        /// <param name="seriesName">Name for the series.</param>
        /// <param name="groupName">Column group name (may be null).</param>
        /// <returns>A series formatted to look like a column of a stacked bar.</returns>
        public static Series MakeStackedColumnSeries(string seriesName, string groupName)
        {
            Series series = new Series(seriesName);
            series.Type = SeriesChartType.StackedColumn;
            // Series that share a StackedGroupName stack together, and different group names give
            // separate stacks side by side. With no group name, the series joins the default
            // stack.
            if (groupName != null)
            {
                series["StackedGroupName"] = groupName;
            }

            series.BorderWidth = 1;

            series.BorderColor = Color.Black;
            series.BorderStyle = ChartDashStyle.Solid;
            return series;
        }

        /// <summary>Wrapper function to call 
        /// <see
        ///     cref="ResultsForYearForVendor.SummarizeDriveInformation" />
        /// method..</summary>
        /// <param name="engine">Calculation engine to use.</param>
        /// <param name="vendor">Specific vendor to report on.</param>
        /// <param name="year">Specific year to report on.</param>
        /// <returns>Information about the drives to be purchased.</returns>
        public static IEnumerable<DriveInformation> SumDriveInformationForVendorForYear(EfficiencyEngine engine, IVendor vendor, int year)
        {
            // The engine supplies the results for this vendor and year, and those results are
            // condensed into one drive-information summary.
            ResultsForYearForVendor results = engine.GetResultsForVendorForYear(vendor, year);
            return results.SummarizeDriveInformation();
        }
    }
}
