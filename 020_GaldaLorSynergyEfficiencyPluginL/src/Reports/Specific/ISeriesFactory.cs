namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    using System.Collections.Generic;
    using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

    /// <summary>
    /// An interface for a creator of series to chart. 
    /// The series in question are not GaldaLorChart series, they are EMT series. Any EMT series can be placed into
    /// any GaldaLorChart. Adding new charts is simply a matter of adding to the list of chart creators built in 
    /// the top level report generator of the efficiency tool.
    /// </summary>
    public interface ISeriesFactory
    {
        /// <summary>
        /// Gets the name of the series creator
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the title of the creator. Perhaps the title of the output you're trying to create?
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the chart index.
        /// </summary>
        ISeriesChartIndex ChartIndex { get; }

        /// <summary>
        /// Creates series for the saving benefit report.
        /// </summary>
        /// <param name="engine">Information necessary to make savings reports, for example.</param>
        /// <returns>The series</returns>
        IEnumerable<SeriesDefinition> GetSeries(EfficiencyEngine engine);
    }
}
