/*
 * Hands a summary chart its series: the view binds each RadChart's DataContext to one of its view
 * model's series (a list of ChartSeriesItem: ItemName, Value). RadChart takes its points from
 * SeriesMapping.ItemsSource, which no binding reaches, and draws them when its initialisation
 * ends; so each new series is mapped in code, between BeginInit and EndInit, the way the report
 * engine maps the same rows.
 */
using System;
using System.Collections.Generic;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Charting;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    internal static class SummaryChart
    {
        public static void ShowDataContext(RadChart chart, Func<SeriesDefinition> definition)
        {
            chart.DataContextChanged += (sender, e) =>
            {
                chart.BeginInit();
                chart.SeriesMappings.Clear();
                var mapping = new SeriesMapping { SeriesDefinition = definition(), ItemsSource = e.NewValue as IEnumerable<ChartSeriesItem> };
                mapping.SeriesDefinition.LegendDisplayMode = LegendDisplayMode.DataPointLabel;
                mapping.ItemMappings.Add(new ItemMapping("Value", DataPointMember.YValue));
                mapping.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.XCategory));
                mapping.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.LegendLabel));
                chart.SeriesMappings.Add(mapping);
                chart.EndInit();
            };
        }
    }
}
