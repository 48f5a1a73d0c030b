// Stand-in for Telerik's RadChart (Telerik.Windows.Controls.Charting.dll): shows its title, one
// line per data point ("label: value") and a legend of the labels, built from the series mappings
// when initialisation ends, and exports what it shows as an image.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls.Charting;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Charting")]

namespace Telerik.Windows.Controls
{
    public class RadChart : ContentControl
    {
        public RadChart()
        {
            DefaultView = new ChartDefaultView();
            SeriesMappings = new SeriesMappingCollection();
            Content = DefaultView;
        }

        public ChartDefaultView DefaultView { get; private set; }

        public SeriesMappingCollection SeriesMappings { get; private set; }

        /// <summary>
        /// Data points are read only here, when initialisation ends, and each one becomes a line of
        /// text. Telerik's RadChart draws its series as shapes and redraws when the mappings or
        /// item sources change. In this stub, later changes show only after EndInit runs again.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            DefaultView.ChartArea.Items.Clear();
            DefaultView.ChartLegend.Items.Clear();
            foreach (var mapping in SeriesMappings)
            {
                foreach (var item in (mapping.ItemsSource as IEnumerable ?? new object[0]))
                {
                    var value = Field(mapping, item, DataPointMember.YValue);
                    var label = Field(mapping, item, DataPointMember.XCategory) ?? Field(mapping, item, DataPointMember.XValue);
                    DefaultView.ChartArea.Items.Add(new TextBlock { Text = label + ": " + value });
                    var legend = Field(mapping, item, DataPointMember.LegendLabel) ?? label;
                    if (legend != null)
                        DefaultView.ChartLegend.Items.Add(new TextBlock { Text = legend.ToString() });
                }
            }
        }

        public void ExportToImage(Stream stream, BitmapEncoder encoder)
        {
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(ActualWidth), (int)Math.Ceiling(ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }

        private static object Field(SeriesMapping mapping, object item, DataPointMember member)
        {
            var itemMapping = mapping.ItemMappings.FirstOrDefault(m => m.DataPointMember == member);
            var property = itemMapping == null ? null : item.GetType().GetProperty(itemMapping.FieldName);
            return property == null ? null : property.GetValue(item, null);
        }
    }
}

namespace Telerik.Windows.Controls.Charting
{
    public class ChartDefaultView : DockPanel
    {
        public ChartDefaultView()
        {
            ChartTitle = new ChartTitle();
            ChartLegend = new ChartLegend();
            ChartArea = new ChartArea();
            SetDock(ChartTitle, Dock.Top);
            ChartLegendPosition = Dock.Right;
            Children.Add(ChartTitle);
            Children.Add(ChartLegend);
            Children.Add(ChartArea);
        }

        public ChartTitle ChartTitle { get; private set; }

        public ChartLegend ChartLegend { get; private set; }

        public ChartArea ChartArea { get; private set; }

        public Dock ChartLegendPosition
        {
            get { return GetDock(ChartLegend); }
            set { SetDock(ChartLegend, value); }
        }
    }

    public class ChartTitle : ContentControl
    {
    }

    public class ChartLegend : HeaderedItemsControl
    {
    }

    public class ChartArea : ItemsControl
    {
        /// <summary>
        /// This stub keeps the value but never reads it and has nothing to animate; in Telerik's
        /// chart area it turns series animations on or off.
        /// </summary>
        public bool EnableAnimations { get; set; }
    }

    public class SeriesMappingCollection : ObservableCollection<SeriesMapping>
    {
    }

    public class SeriesMapping
    {
        public SeriesMapping()
        {
            ItemMappings = new ItemMappingCollection();
        }

        public SeriesDefinition SeriesDefinition { get; set; }

        public object ItemsSource { get; set; }

        public ItemMappingCollection ItemMappings { get; private set; }
    }

    public class ItemMappingCollection : ObservableCollection<ItemMapping>
    {
    }

    public class ItemMapping
    {
        public ItemMapping(string fieldName, DataPointMember dataPointMember)
        {
            FieldName = fieldName;
            DataPointMember = dataPointMember;
        }

        public string FieldName { get; set; }

        public DataPointMember DataPointMember { get; set; }
    }

    public enum DataPointMember
    {
        XValue,
        YValue,
        XCategory,
        LegendLabel
    }

    public enum LegendDisplayMode
    {
        None,
        SeriesLabel,
        DataPointLabel
    }

    public abstract class SeriesDefinition
    {
        /// <summary>
        /// This stub reads neither this nor ItemStyle, so the legend always lists one label per
        /// data point. Telerik's chart applies both.
        /// </summary>
        public LegendDisplayMode LegendDisplayMode { get; set; }

        public Style ItemStyle { get; set; }
    }

    public class PieSeriesDefinition : SeriesDefinition
    {
    }

    public class BarSeriesDefinition : SeriesDefinition
    {
    }

    // A bar of a bar series; the code restyles it through a Style parsed from XAML.
    public class Bar : Control
    {
        public static readonly DependencyProperty ItemActualWidthProperty = DependencyProperty.Register("ItemActualWidth", typeof(double), typeof(Bar));
        public static readonly DependencyProperty ItemActualHeightProperty = DependencyProperty.Register("ItemActualHeight", typeof(double), typeof(Bar));
        public static readonly DependencyProperty ItemStyleProperty = DependencyProperty.Register("ItemStyle", typeof(Style), typeof(Bar));

        public double ItemActualWidth
        {
            get { return (double)GetValue(ItemActualWidthProperty); }
            set { SetValue(ItemActualWidthProperty, value); }
        }

        public double ItemActualHeight
        {
            get { return (double)GetValue(ItemActualHeightProperty); }
            set { SetValue(ItemActualHeightProperty, value); }
        }

        public Style ItemStyle
        {
            get { return (Style)GetValue(ItemStyleProperty); }
            set { SetValue(ItemStyleProperty, value); }
        }
    }
}
