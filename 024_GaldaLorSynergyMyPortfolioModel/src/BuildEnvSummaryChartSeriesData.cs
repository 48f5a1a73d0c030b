/*
 * Turns an EnvironmentalCalculator's component list into chart series for amps, weight, rack units
 * and cost. The constructor walks the Environmentals once and totals each measure into
 * per-category fields for controllers, shelves and switches. The Build methods then only read
 * those totals, so later changes to the calculator's Environmentals are not reflected unless a new
 * instance is made. Cost series are the exception: they call back into the calculator on every
 * request.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    public class BuildEnvSummaryChartSeriesData {
        /// <summary>
        /// Kept after construction because the amp, rack-unit and cost series read the model's
        /// preferred cabinet and the timeframe from it at call time.
        /// </summary>
        private EnvironmentalCalculator environmentCalculator;
        private decimal sumOfAmpsController;
        private decimal sumOfAmpsShelf;
        private decimal sumOfAmpsSwitch;
        private decimal sumOfRUsController;
        private decimal sumOfRUsShelf;
        private decimal sumOfRUsSwitch;
        private decimal sumOfWeightController;
        private decimal sumOfWeightShelf;
        private decimal sumOfWeightSwitch;

        /// <summary>
        /// Delegates with an empty weight unit; the unit is only stored and is not used by the
        /// series builders here.
        /// </summary>
        public BuildEnvSummaryChartSeriesData(EnvironmentalCalculator environmentCalculator)
            : this(environmentCalculator, string.Empty)
        {

        }
        public BuildEnvSummaryChartSeriesData(EnvironmentalCalculator environmentCalculator, string cabinetWeightUnit) {
            this.environmentCalculator = environmentCalculator;
            CabinetWeightUnit = cabinetWeightUnit;
            foreach(Environmental env in this.environmentCalculator.Environmentals) {
                // Negative readings are clamped to zero so they cannot lower a category total; for
                // example, amps of 2, -1 and 3 on three shelves sum to 5.
                decimal amps = env.Amps < 0 ? 0 : env.Amps;
                decimal weight = env.Weight < 0 ? 0 : env.Weight;
                decimal rackUnits = env.RackUnits < 0 ? 0 : env.RackUnits;
                // Both controller types fall into one Controller bucket; component types not
                // listed here are skipped and add to no total.
                switch(env.ComponentType) {
                    case Environmental.Type.Controller:
                    case Environmental.Type.ControllerWithInternalDrives: {
                            this.sumOfAmpsController += amps;
                            this.sumOfRUsController += rackUnits;
                            this.sumOfWeightController += weight;
                            break;
                        }
                    case Environmental.Type.Shelf: {
                            this.sumOfAmpsShelf += amps;
                            this.sumOfRUsShelf += rackUnits;
                            this.sumOfWeightShelf += weight;
                            break;
                        }
                    case Environmental.Type.Switch: {
                            this.sumOfAmpsSwitch += amps;
                            this.sumOfRUsSwitch += rackUnits;
                            this.sumOfWeightSwitch += weight;
                            break;
                        }
                }
            }
        }

        public string CabinetWeightUnit {
            get;
            set;
        }

        /// <summary>
        /// Returns the three component totals in the fixed order Controller, Shelf, Switch, and
        /// appends a fourth Cabinet entry only when the model has a preferred cabinet.
        /// </summary>
        public List<ChartSeriesItem> BuildAmpAlloctionsChartSeries() {
            List<ChartSeriesItem> data = new List<ChartSeriesItem>();
            data.Add(new ChartSeriesItem() { ItemName = "Controller", Value = this.sumOfAmpsController });
            data.Add(new ChartSeriesItem() { ItemName = "Shelf", Value = this.sumOfAmpsShelf });
            data.Add(new ChartSeriesItem() { ItemName = "Switch", Value = this.sumOfAmpsSwitch });
            if (environmentCalculator.Model.PreferredCabinet != null) {
                data.Add(new ChartSeriesItem() { ItemName = "Cabinet", Value = environmentCalculator.Model.PreferredCabinet.Amps });
            }
            return data;
        }

        public List<ChartSeriesItem> BuildWeightAllocationsChartSeries() {
            // Don't show cabinet weight. As the configuration is changed the weight will also change. So weight of controller, shelf & switch is a more informative.
            // Also reduces any confusion due to multiple values for cabinet (single rack, multiple racks)
            List<ChartSeriesItem> data = new List<ChartSeriesItem>() { 
                new ChartSeriesItem() { ItemName = "Controller", Value = this.sumOfWeightController }, 
                new ChartSeriesItem() { ItemName = "Shelf", Value = this.sumOfWeightShelf }, 
                new ChartSeriesItem() { ItemName = "Switch", Value = this.sumOfWeightSwitch } 
            };
            return data;
        }

        /// <summary>
        /// Same shape as the amp series: three totals plus an optional Cabinet entry taken from the
        /// preferred cabinet's rack units.
        /// </summary>
        public List<ChartSeriesItem> BuildRackUnitAllocationsChartSeries() {
            List<ChartSeriesItem> data = new List<ChartSeriesItem>();
            data.Add(new ChartSeriesItem() { ItemName = "Controller", Value = this.sumOfRUsController });
            data.Add(new ChartSeriesItem() { ItemName = "Shelf", Value = this.sumOfRUsShelf });
            data.Add(new ChartSeriesItem() { ItemName = "Switch", Value = this.sumOfRUsSwitch });
            if (environmentCalculator.Model.PreferredCabinet != null) {
                data.Add(new ChartSeriesItem() { ItemName = "Cabinet", Value = environmentCalculator.Model.PreferredCabinet.RackUnits });
            }
            return data;
        }

        /// <summary>
        /// Uses the calculator's current Timeframe, read at call time.
        /// </summary>
        public List<ChartSeriesItem> BuildCostSummaryChartSeries() {
            return BuildCostSummaryChartSeries(environmentCalculator.Timeframe);
        }
        public List<ChartSeriesItem> BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame timeFrame) {
            List<ChartSeriesItem> series = new List<ChartSeriesItem>();
            // Each key becomes both the item name and the start of the label, with the
            // calculator's duration text appended, so key 3 yields name "3" and a label of "3", a
            // space, then that duration.
            Dictionary<int, decimal> summarySeries = environmentCalculator.CalculateCostBasedOnTimeFrame(timeFrame);
            foreach(var item in summarySeries) {
                series.Add(new ChartSeriesItem() { ItemName = item.Key.ToString(), Value = item.Value , ItemLabel = string.Format("{0} {1}", item.Key, environmentCalculator.DurationUsedForCostingBasedOnTimeFrame(timeFrame))});
            }
            return series;
        }
    }

    /// <summary>
    /// One point of a chart series: a category name, its numeric value and an optional display
    /// label, which only the cost series fills.
    /// </summary>
    public class ChartSeriesItem {
        public string ItemName { get; set; }
        public decimal Value { get; set; }
        public string ItemLabel { get; set; }
    }
}
