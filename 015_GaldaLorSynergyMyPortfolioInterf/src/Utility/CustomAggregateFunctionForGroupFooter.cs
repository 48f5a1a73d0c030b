/*
 * Builds the text for a Telerik grid group footer from a group of Environmental rows. The
 * constructor points AggregationExpression at CustomSumFunction, which picks one total according
 * to SourceField. Each total sums one column across the group. When the first row's scenario model
 * has a preferred cabinet, the total gets a capacity figure in the form "used / capacity", where
 * capacity is a per-cabinet value times the number of distinct cabinet names in the group. A null
 * or empty group, or an unrecognised SourceField, gives an empty string.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Data.Extensions;
    using Telerik.Windows.Data;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using GaldaLor.Synergy.Model.Things;


    public class CustomAggregateFunctionForGroupFooter : AggregateFunction<Environmental, string> {
        public CustomAggregateFunctionForGroupFooter() {
            // Telerik calls this delegate with the items of each group, and its string result
            // becomes the footer value.
            AggregationExpression = items => CustomSumFunction(items);
        }

        /// <summary>
        /// Must be "Amps", "Weight", "Outlets" or "RackUnits" to match a case below; any other
        /// value, including null, leaves the footer blank.
        /// </summary>
        public string SourceField {
            get;
            set;
        }

        private string CustomSumFunction(IEnumerable<Environmental> source) {
            if (source != null && source.Count() > 0) {
                // The scenario model comes from the first item only, so every total uses that
                // model's preferred cabinet.
                ScenarioModel scenarioModel = source.First().Model;
                IEnumerable<string> cabinets = source.Select(e => e.CabinetName).Distinct();
                IEnumerable<string> sites = source.Select(e => e.ComponentSite).Distinct();
                // Rows with cabinet names A, A and B give cabinetCount 2, so every capacity figure
                // is doubled.
                int cabinetCount = cabinets.Count();

                switch (SourceField) {
                    case "Amps":
                        return CalculateAmpsTotal(source, scenarioModel, cabinetCount);
                    case "Weight":
                        return CalculateWeightTotal(source, scenarioModel, cabinetCount);
                    case "Outlets":
                        return CalculateOutletsTotal(source, scenarioModel, cabinetCount);
                    case "RackUnits":
                        return CalculateRackUnitsTotal(source, scenarioModel, cabinetCount);
                    default:
                        break;
                }
            }
            return string.Empty;
        }

        private string CalculateWeightTotal(IEnumerable<Environmental> source, ScenarioModel model, int cabinetCount) {
            // The cabinet's own weight, taken from the first item, is added once per cabinet, as the
            // maximum below is multiplied by cabinetCount.
            decimal weight = source.Sum(environmentals => environmentals.Weight) + source.First().CabinetWeightInSelectedUnit * cabinetCount;
            if (model.PreferredCabinet != null) {
                // The maximum weight comes from the first item rather than from the preferred
                // cabinet, but it is shown only when a preferred cabinet is set.
                decimal maxWeight = source.First().CabinetMaxWeightInSelectedUnit;
                maxWeight = maxWeight * cabinetCount;
                return string.Format("{0} / {1}", weight.ToString("#0.00"), maxWeight.ToString("#0.00"));
            }
            return weight.ToString("#0.00");
        }

        private string CalculateOutletsTotal(IEnumerable<Environmental> source, ScenarioModel model, int cabinetCount) {
            string outlets = source.Sum(environmentals => environmentals.Outlets).ToString();
            if (model.PreferredCabinet != null) {
                // Example: 14 outlets used across two cabinets of 12 outlets each gives "14 / 24".
                return string.Format("{0} / {1}", outlets, (model.PreferredCabinet.Outlets * cabinetCount).ToString());
            }
            return outlets;
        }

        private string CalculateRackUnitsTotal(IEnumerable<Environmental> source, ScenarioModel model, int cabinetCount) {
            string rackUnits = source.Sum(environmentals => environmentals.RackUnits).ToString();
            if (model.PreferredCabinet != null) {
                return string.Format("{0} / {1}", rackUnits, (model.PreferredCabinet.RackUnits * cabinetCount).ToString());
            }
            return rackUnits;
        }

        private string CalculateAmpsTotal(IEnumerable<Environmental> source, ScenarioModel model, int cabinetCount) {
            decimal total = source.Sum(d => d.Amps);
            // The "#.00" format drops a leading zero, so 0.5 shows as ".50", while the capacity
            // below uses "#0.00".
            string totalStr = total.ToString("#.00");
            // This is the only total that also checks the model itself for null before reading the
            // preferred cabinet.
            if (model != null && model.PreferredCabinet != null) {
                return string.Format("{0} / {1}", totalStr, (model.PreferredCabinet.Amps * cabinetCount).ToString("#0.00"));
            }
            return totalStr;
        }

    }
}
