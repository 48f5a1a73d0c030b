using System.Collections.Generic;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Tests.Common;
using Xunit;

namespace GaldaLor.Synergy.Tests.MyPortfolio
{
    /// <summary>
    /// The environmental calculator's totals, energy and cost figures over its rows. The rows are
    /// put in place directly: building them from a scenario ends in a WPF grouped view, which does
    /// not run under Mono.
    /// </summary>
    [Collection("SynergySettings")]
    public class EnvironmentalCalculatorTests
    {
        private static EnvironmentalCalculator CalculatorWithRows(string resultUnits, params Environmental[] rows)
        {
            var snapshot = new SettingsSnapshot("Options/ResultUnits");
            try
            {
                SynergySettings.Instance.SetValue("Options", "ResultUnits", resultUnits);
                var calculator = new EnvironmentalCalculator();
                typeof(EnvironmentalCalculator).GetProperty("Environmentals").SetValue(calculator, new ObservableCollection<Environmental>(rows));
                return calculator;
            }
            finally
            {
                snapshot.Restore();
            }
        }

        [Fact]
        public void TotalsEnergyAndCostOfTheRows()
        {
            var calculator = CalculatorWithRows("English",
                new Environmental { Watts = 500, BTU = 1706, Quantity = 2, CabinetName = "Cabinet 1", ComponentSite = "" },
                new Environmental { Watts = 250, BTU = 853, Quantity = 1, CabinetName = "Cabinet 2", ComponentSite = "" });
            calculator.PowerCostPerKWH = 0.10m;

            Assert.Equal(750m, calculator.TotalWatts);
            Assert.Equal(3m, calculator.TotalQuantity);
            Assert.Equal(4380.00m + 2190.00m, calculator.TotalKilowattsPerYear);

            // A day costs 0.10 × 24 h × 2559 BTU/h × 0.00029307107 kWh/BTU = 1.80; weekly points are 1, 4, 8, 12, 26 weeks.
            Dictionary<int, decimal> weekly = calculator.CalculateCostBasedOnTimeFrame(EnvironmentalCalculator.CostSummaryTimeFrame.Weekly);
            Assert.Equal(new[] { 1, 4, 8, 12, 26 }, weekly.Keys);
            Assert.Equal(new[] { 12.60m, 50.40m, 100.80m, 151.19m, 327.59m }, weekly.Values);
            Assert.Empty(calculator.CalculateCostBasedOnTimeFrame(EnvironmentalCalculator.CostSummaryTimeFrame.Nothing));
            Assert.Equal("Week", calculator.DurationUsedForCostingBasedOnTimeFrame(EnvironmentalCalculator.CostSummaryTimeFrame.Weekly));
        }

        [Fact]
        public void WeightsConvertOnlyFromTheOtherUnitAndCabinetsCountPerSite()
        {
            var metric = CalculatorWithRows("Metric");
            Assert.Equal("kg", metric.GetSelectedResultUnitType);
            Assert.Equal(45.36m, metric.GetWeightInSelectedUnit(100m, "lbs"));
            Assert.Equal(100m, metric.GetWeightInSelectedUnit(100m, "kg"));
            Assert.Equal(100m, metric.GetWeightInSelectedUnit(100m, null));

            var english = CalculatorWithRows("English");
            Assert.Equal(110.23m, english.GetWeightInSelectedUnit(50m, "kg"));

            // Cabinet names restart in every site: A has cabinets 1 and 2, B has cabinet 1.
            var rows = new List<Environmental>
            {
                new Environmental { ComponentSite = "A", CabinetName = "Cabinet 1" },
                new Environmental { ComponentSite = "A", CabinetName = "Cabinet 1" },
                new Environmental { ComponentSite = "A", CabinetName = "Cabinet 2" },
                new Environmental { ComponentSite = "B", CabinetName = "Cabinet 1" },
            };
            Assert.Equal(3, english.GetCabinetsCount(rows));
        }

        /// <summary>A calculator over no storage systems has no scenario model, so its totals name no cabinet capacity.</summary>
        [Fact]
        public void TotalsWithoutAScenarioModelShowNoCabinetCapacity()
        {
            var calculator = CalculatorWithRows("English",
                new Environmental { Amps = 2.5m, RackUnits = 4, Outlets = 2, Weight = 60, CabinetName = "Cabinet 1", ComponentSite = "" });

            Assert.Null(calculator.Model);
            Assert.Equal("2.50", calculator.TotalAmps);
            Assert.Equal("4", calculator.TotalRackUnits);
            Assert.Equal("2", calculator.TotalOutlets);
            Assert.Equal("60.00", calculator.TotalWeight);
        }

        /// <summary>The weight column is headed in the unit the weights are computed in, from the start.</summary>
        [Fact]
        public void WeightHeaderFollowsTheResultUnitSetting()
        {
            Assert.Equal("Weight (kg)", CalculatorWithRows("Metric").WeightHeader);
            Assert.Equal("Weight (lbs)", CalculatorWithRows("English").WeightHeader);
        }

        /// <summary>The power setters announce their change (the aspect's job, written out here).</summary>
        [Fact]
        public void RowAnnouncesPowerChanges()
        {
            var row = new Environmental();
            var changed = new List<string>();
            row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            row.Watts = 190;
            row.Weight = 10;

            Assert.Equal(new[] { "Watts", "Weight" }, changed);
        }
    }
}
