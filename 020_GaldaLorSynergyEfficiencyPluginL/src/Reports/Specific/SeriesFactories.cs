/*
 * The charts of the efficiency report. Each makes, for every vendor of the engine, series over the
 * four years Now..EOY3 (or year one alone) from that vendor's results; a year whose hardware could
 * not be determined counts as zero. Series of the un-optimized vendor carry its name ("un-opt"),
 * which the savings slide reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    /// <summary>
    /// Base for the charts that plot one point per year per vendor; subclasses supply Name, Title
    /// and ChartIndex and usually override Measure, while the static counters here are shared by
    /// the other factories.
    /// </summary>
    public abstract class FourYearSeriesFactory : ISeriesFactory
    {
        /// <summary>
        /// Labels for year indexes 0 to 3, in the same order as the points built from
        /// Enumerable.Range(0, 4).
        /// </summary>
        public static readonly string[] YearLabels = { "Now", "EOY1", "EOY2", "EOY3" };

        /// <summary>Typical draw of a drive, a shelf and a controller, in watts.</summary>
        public const decimal WattsPerDrive = 12m, WattsPerShelf = 90m, WattsPerController = 350m;

        public abstract string Name { get; }
        public abstract string Title { get; }
        public abstract ISeriesChartIndex ChartIndex { get; }

        /// <summary>
        /// A lazy iterator, so definitions are built only as the caller enumerates, one per vendor
        /// in engine.Vendors order; the series name is "&lt;Name&gt; &lt;vendor&gt;" and Group is
        /// the vendor name, e.g. "Shelves un-opt".
        /// </summary>
        public virtual IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine)
        {
            foreach (IVendor vendor in engine.Vendors)
            {
                // The lambda captures this copy, and ToList computes all four points while this
                // definition is built, so each definition holds its own vendor's values.
                IVendor v = vendor;
                yield return new SeriesDefinition
                {
                    Name = string.Format("{0} {1}", Name, v.Name),
                    Group = v.Name,
                    Labels = YearLabels,
                    Points = Enumerable.Range(0, 4).Select(year => ValueOrZero(engine.GetResultsForVendorForYear(v, year), engine)).ToList(),
                };
            }
        }

        /// <summary>
        /// Null results mean that year's hardware could not be determined; they chart as 0 and
        /// Measure is not called.
        /// </summary>
        private decimal ValueOrZero(ResultsForYearForVendor results, EfficiencyEngine engine)
        {
            return results == null ? 0m : Measure(results, engine);
        }

        /// <summary>
        /// Default for factories that build their own series instead; a subclass that uses the base
        /// GetSeries without overriding this plots all zeros.
        /// </summary>
        protected virtual decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine)
        {
            return 0m;
        }

        /// <summary>
        /// Sums the shelf counts over the summary, skipping null entries.
        /// </summary>
        public static int CountShelves(ResultsForYearForVendor results)
        {
            return results.SummarizeShelfInformation().Where(s => s != null).Sum(s => s.TotalShelfCount);
        }

        public static int CountSystems(ResultsForYearForVendor results)
        {
            return results.SummarizeStorageSystemInformation().Sum(s => s.TotalCount);
        }

        public static int CountDrives(ResultsForYearForVendor results)
        {
            // Sums the drive totals over the summary, skipping null entries.
            return results.SummarizeDriveInformation().Where(d => d != null).Sum(d => d.DriveCountSummary.TotalCount);
        }

        /// <summary>
        /// Draw in watts: drives × 12 + shelves × 90 + controllers × 350, where controllers are
        /// each system line's count times its platform model's controller count. Each system
        /// summary's Tag must be a BoundPlatformOSRow for the cast. Example: 24 drives, 2 shelves
        /// and 1 system of a 2-controller model give 288 + 180 + 700 = 1168 W.
        /// </summary>
        public static decimal CalculateWatts(ResultsForYearForVendor results)
        {
            int controllers = results.SummarizeStorageSystemInformation()
                .Sum(s => s.TotalCount * ((Data.DM.BoundPlatformOSRow)s.Tag).PlatformModelRow.GetControllerCount());
            return CountDrives(results) * WattsPerDrive + CountShelves(results) * WattsPerShelf + controllers * WattsPerController;
        }
    }

    [Automatic]
    public class FourYearStorageSystemCount : FourYearSeriesFactory
    {
        public override string Name { get { return "Storage systems"; } }
        public override string Title { get { return "Storage System Count, By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearStorageSystemCount; } }
        protected override decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine) { return CountSystems(results); }
    }

    [Automatic]
    public class FourYearShelfCount : FourYearSeriesFactory
    {
        public override string Name { get { return "Shelves"; } }
        public override string Title { get { return "Disk Shelf Count, By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearShelfCount; } }
        protected override decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine) { return CountShelves(results); }
    }

    [Automatic]
    public class FourYearRackSpaceRequirement : FourYearSeriesFactory
    {
        public override string Name { get { return "Rack units"; } }
        public override string Title { get { return "Rack Space Requirement (RU), By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearRackSpaceRequirement; } }
        protected override decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine) { return new RackSpace(results).GetCalculatedRackSpaceRequirement(); }
    }

    [Automatic]
    public class FourYearCoolingRequirement : FourYearSeriesFactory
    {
        public override string Name { get { return "BTU/hr"; } }
        public override string Title { get { return "Cooling Requirement (BTU/hr), By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearCoolingRequirement; } }
        /// <summary>
        /// 3.412 converts watts to BTU/hr, so the 1168 W example becomes 3985.216 BTU/hr.
        /// </summary>
        protected override decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine) { return CalculateWatts(results) * 3.412m; }
    }

    /// <summary>
    /// A year's power (times the power usage effectiveness) and floor space for the racks used,
    /// at the options' prices.
    /// </summary>
    [Automatic]
    public class FourYearCostOfEnvironment : FourYearSeriesFactory, ICostEstimator
    {
        /// <summary>
        /// Currency label fixed at construction; null lets Title fall back to the engine's cost
        /// basis.
        /// </summary>
        private readonly string currencyDisplayStr;
        /// <summary>
        /// Options of the last engine passed to GetSeries or Measure. GetAnnualCost reads every
        /// price from it, so it has to be set before GetAnnualCost is called directly.
        /// </summary>
        private SolutionOptions options;

        public FourYearCostOfEnvironment() : this(null) { }

        public FourYearCostOfEnvironment(string currencyDisplayStr)
        {
            this.currencyDisplayStr = currencyDisplayStr;
        }

        public override string Name { get { return "Cost"; } }
        /// <summary>
        /// The constructor's currency is used first, then the engine's currency once GetSeries has
        /// run, and "$" otherwise.
        /// </summary>
        public override string Title { get { return string.Format("Annual Cost of Environment ({0}), By Year", currencyDisplayStr ?? (options == null ? "$" : options.CostBasis.CurrencyDisplayStr)); } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearCostOfEnvironment; } }
        public string CostName { get { return Name; } }

        /// <summary>
        /// This override is not itself an iterator, so options is set at the call, even though the
        /// base series are built lazily afterwards.
        /// </summary>
        public override IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine)
        {
            options = engine.Options;
            return base.GetSeries(engine);
        }

        protected override decimal Measure(ResultsForYearForVendor results, EfficiencyEngine engine)
        {
            // Set again on each call, so the points use the prices of the engine passed in.
            options = engine.Options;
            return GetAnnualCost(results).Amount;
        }

        public CostEstimate GetAnnualCost(ResultsForYearForVendor results)
        {
            // Dividing watts by 1000 gives kW, and × 24 × 365 gives kWh per year; that is then
            // scaled by PUE and the price per kWh. For example, 1168 W gives 10231.68 kWh, which
            // is 2046.336 at PUE 2 and 0.10 per kWh.
            decimal power = CalculateWatts(results) / 1000m * 24m * 365m * options.PowerUsageEffectiveness * options.CostOfPower_perKwH;
            // Decimal division keeps racks fractional: 21 RU at 42 RU per rack is 0.5 rack.
            decimal racks = new RackSpace(results).GetCalculatedRackSpaceRequirement() / options.RackUnitPerRack;
            // The monthly floor-space price times 12 gives the annual cost.
            decimal floorSpace = racks * options.FloorSpacePerRack * options.CostOfFloorSpace_perSquareMetre_perMonth * 12m;
            return new CostEstimate(power + floorSpace, options.CostBasis.CurrencyDisplayStr);
        }
    }

    /// <summary>Drives by type (FC/SAS, SATA...), one series per vendor and type.</summary>
    [Automatic]
    public class FourYearDiskType : FourYearSeriesFactory
    {
        public override string Name { get { return "Drives"; } }
        public override string Title { get { return "Disk Requirement by Type, By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearDiskType; } }

        public override IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine)
        {
            foreach (IVendor vendor in engine.Vendors)
            {
                // The four years' results are fetched once and reused, both to find the drive
                // types and to build the points.
                var years = Enumerable.Range(0, 4).Select(year => engine.GetResultsForVendorForYear(vendor, year)).ToList();
                // Types are gathered across all four years and made distinct, so each type's
                // series covers every year; years without that type plot 0.
                var types = years.Where(r => r != null).SelectMany(r => r.SummarizeDriveInformation())
                    .Where(d => d != null).Select(d => d.DriveCapacitySummary.DriveType).Distinct().ToList();
                foreach (DriveType type in types)
                {
                    DriveType t = type;
                    yield return new SeriesDefinition
                    {
                        Name = string.Format("{0} {1}", t, vendor.Name),
                        Group = vendor.Name,
                        Labels = YearLabels,
                        Points = years.Select(r => r == null ? 0m : r.SummarizeDriveInformation().Where(d => d != null && d.DriveCapacitySummary.DriveType == t).Sum(d => (decimal)d.DriveCountSummary.TotalCount)).ToList(),
                    };
                }
            }
        }
    }

    /// <summary>Drives by role (data, parity, spare), one series per vendor and role.</summary>
    [Automatic]
    public class FourYearDiskRole : FourYearSeriesFactory
    {
        /// <summary>
        /// This order sets the order of the series and the axis labels of YearOneDiskRole.
        /// </summary>
        protected static readonly string[] Roles = { "Data", "Parity", "Spare" };

        public override string Name { get { return "Drive roles"; } }
        public override string Title { get { return "Disk Requirement by Role, By Year"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.FourYearDiskRole; } }

        /// <summary>
        /// Any role other than "Data" or "Parity" counts spares, so "Spare" reads TotalSpareCount;
        /// null results count 0.
        /// </summary>
        public static decimal CountRole(ResultsForYearForVendor results, string role)
        {
            if (results == null)
            {
                return 0m;
            }
            return results.SummarizeDriveInformation().Where(d => d != null).Sum(d =>
                role == "Data" ? d.DriveCountSummary.DataCount
                : role == "Parity" ? d.DriveCountSummary.ParityCount
                : d.DriveCountSummary.TotalSpareCount);
        }

        public override IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine)
        {
            foreach (IVendor vendor in engine.Vendors)
            {
                var years = Enumerable.Range(0, 4).Select(year => engine.GetResultsForVendorForYear(vendor, year)).ToList();
                // Three series per vendor, named "<role> <vendor>", e.g. "Parity un-opt".
                foreach (string role in Roles)
                {
                    string r = role;
                    yield return new SeriesDefinition
                    {
                        Name = string.Format("{0} {1}", r, vendor.Name),
                        Group = vendor.Name,
                        Labels = YearLabels,
                        Points = years.Select(y => CountRole(y, r)).ToList(),
                    };
                }
            }
        }
    }

    /// <summary>Year one's drives by role, one series per vendor.</summary>
    [Automatic]
    public class YearOneDiskRole : FourYearDiskRole
    {
        public override string Name { get { return "Year one drive roles"; } }
        public override string Title { get { return "Disk Requirement by Role, Year One"; } }
        public override ISeriesChartIndex ChartIndex { get { return ISeriesChartIndex.YearOneDiskRole; } }

        /// <summary>
        /// Roles replace years on the axis: there is one series per vendor, named just by the
        /// vendor, with three points.
        /// </summary>
        public override IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine)
        {
            foreach (IVendor vendor in engine.Vendors)
            {
                // Index 1 is the year labelled EOY1 in the four-year charts; null results give
                // three zeros through CountRole.
                var results = engine.GetResultsForVendorForYear(vendor, 1);
                yield return new SeriesDefinition
                {
                    Name = vendor.Name,
                    Group = vendor.Name,
                    Labels = Roles,
                    Points = Roles.Select(r => CountRole(results, r)).ToList(),
                };
            }
        }
    }
}
