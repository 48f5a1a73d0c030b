// Stand-in for the chart elements of Dundas.Charting.WinControl (Dundas Chart for Windows Forms):
// areas with their axes, series with their data points, legends and titles, and their collections.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// Only four chart types exist here, whereas Dundas Chart's SeriesChartType has many more, such
    /// as Line and Area.
    /// </summary>
    public enum SeriesChartType { Column, StackedColumn, StackedBar100, Pie }

    public enum ChartDashStyle { NotSet, Solid }

    public enum LegendDocking { Right, Bottom }

    /// <summary>A collection whose items can also be looked up by name, as the chart's collections can.</summary>
    public abstract class NamedCollection<T> : Collection<T>
    {
        protected abstract string NameOf(T item);

        public T this[string name]
        {
            get { return this.FirstOrDefault(i => NameOf(i) == name); }
        }
    }

    public class ChartAreaCollection : NamedCollection<ChartArea>
    {
        protected override string NameOf(ChartArea item) { return item.Name; }
    }

    public class SeriesCollection : NamedCollection<Series>
    {
        protected override string NameOf(Series item) { return item.Name; }
    }

    public class LegendCollection : NamedCollection<Legend>
    {
        protected override string NameOf(Legend item) { return item.Name; }
    }

    public class TitleCollection : NamedCollection<Title>
    {
        protected override string NameOf(Title item) { return item.Name; }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            Name = "Default";
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }

        /// <summary>Set by ChartDataTableHelper: a table of the values is drawn under the area.</summary>
        internal bool ShowDataTable { get; set; }

        /// <summary>Recalculates the axes from the data; here the scale is worked out at each paint.</summary>
        public void ReCalc() { }
    }

    public class Axis
    {
        public Axis()
        {
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            Maximum = double.NaN;
            Interval = double.NaN;
        }

        public string Title { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public double Maximum { get; set; }
        public double Interval { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Grid
    {
        public Grid() { Enabled = true; }
        public bool Enabled { get; set; }
    }

    /// <summary>Named in the code for a LINQ cast helper.</summary>
    public class CustomLabelsCollection : System.Collections.IEnumerable
    {
        private readonly List<string> labels = new List<string>();

        public System.Collections.IEnumerator GetEnumerator() { return labels.GetEnumerator(); }
    }

    public class Series
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        public Series() : this(string.Empty) { }

        public Series(string name)
        {
            Name = name;
            ChartArea = "Default";
            Points = new DataPointCollection();
            Color = Color.Empty;
            BorderWidth = 1;
        }

        public string Name { get; set; }
        public SeriesChartType Type { get; set; }

        /// <summary>The chart type by name, as the designer writes it.</summary>
        public string ChartType
        {
            get { return Type.ToString(); }
            // A name outside the four types, such as "Line", makes Enum.Parse throw
            // ArgumentException in this stub, while Dundas Chart accepts it.
            set { Type = (SeriesChartType)System.Enum.Parse(typeof(SeriesChartType), value); }
        }

        /// <summary>Custom attributes such as "StackedGroupName".</summary>
        public string this[string name]
        {
            get { string v; return attributes.TryGetValue(name, out v) ? v : null; }
            set { attributes[name] = value; }
        }

        public string ChartArea { get; set; }
        public DataPointCollection Points { get; private set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderStyle { get; set; }
        public int ShadowOffset { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddY(object yValue)
        {
            Add(new DataPoint(System.Convert.ToDouble(yValue)));
            return Count - 1;
        }

        public int AddXY(object xValue, object yValue)
        {
            var point = new DataPoint(System.Convert.ToDouble(yValue));
            point.AxisLabel = System.Convert.ToString(xValue);
            Add(point);
            return Count - 1;
        }
    }

    public class DataPoint
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        internal DataPoint(double yValue)
        {
            YValues = new[] { yValue };
        }

        public double[] YValues { get; set; }
        public string AxisLabel { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }

        /// <summary>
        /// Attributes stored here are never read by the drawing, so they change nothing shown,
        /// unlike Dundas Chart, where point custom attributes affect how the point is drawn.
        /// </summary>
        public void SetAttribute(string name, string value)
        {
            attributes[name] = value;
        }
    }

    public class Legend
    {
        public Legend() { Name = "Default"; }

        public string Name { get; set; }
        public LegendDocking Docking { get; set; }
        public bool EquallySpacedItems { get; set; }
        public float MaxAutoSize { get; set; }
    }

    public class Title
    {
        public Title()
        {
            Color = Color.Black;
            Font = new Font("Arial", 9.75f);
            Alignment = ContentAlignment.MiddleCenter;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }
        public Font Font { get; set; }
        public ContentAlignment Alignment { get; set; }
    }
}
