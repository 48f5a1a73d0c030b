/*
 * Describes one chart series as a name, a stack group, and paired values and labels, and turns
 * that description into a stacked series.
 */
using System.Collections.Generic;
using Dundas.Charting.WinControl;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public class SeriesDefinition {
        public string Name { get; set; }
        public string Group { get; set; }
        public IEnumerable<decimal> Points { get; set; }
        public IEnumerable<string> Labels { get; set; }
        public Series SeriesFactory { get; set; }

        public Series CreateSeries() {
            var series = new Series(this.Name).MakeStacked(this.Group);
            // When SeriesFactory is set, the points go into it instead of into the new series.
            var factory = this.SeriesFactory ?? series;
            var points = this.Points.GetEnumerator();
            var labels = this.Labels.GetEnumerator();
            // Values and labels pair by position and stop at the shorter sequence, and i indexes
            // the point just added, counting on from the points already present.
            int i = factory.Points.Count;
            while (points.MoveNext() && labels.MoveNext()) {
                factory.Points.AddY(1m * points.Current);
                factory.Points[i].AxisLabel = labels.Current;
                ++i;
            }
            return factory;
        }
    }
}
