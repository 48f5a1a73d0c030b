/*
 * Shows a stacked-column chart built by an ISeriesFactory from the current efficiency engine. When
 * the engine or the factory is missing, it shows fixed example data instead.
 * ConsumeNewSiteHardware rebuilds the chart on Load, when the factory is set, and when the base
 * class reports new engine results. Each rebuild removes the data tables, clears the series, loads
 * real or example data, recalculates the first chart area, applies the shared colors, and adds the
 * data tables again. The ChartDataTableHelper is created once and reused for every rebuild.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface.Workbench.Graphs.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Dundas.Charting.Utilities;
    using Dundas.Charting.WinControl;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;
    using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

    using ReportingChartHelper = GaldaLor.Synergy.EfficiencyPlugin.Reporting.ChartHelper;

    /// <summary>Chart control to styleize an arbitrary series from an <see cref="ISeriesFactory" /> object.</summary>
    public class SeriesFactoryChartControl : UserControlConsumingEfficiencyEngine
    {
        /// <summary><see cref="ISeriesFactory" /> associated with the chart.</summary>
        private ISeriesFactory factory;

        /// <summary>ChartHelper used for extra chart styling.</summary>
        private ChartDataTableHelper helper;

        /// <summary>Required designer variable.</summary>
        private IContainer components;

        /// <summary>The chart shown by this control.</summary>
        private Chart chart1;

        /// <summary>Initializes a new instance of the SeriesFactoryChartControl class.</summary>
        public SeriesFactoryChartControl()
            : this(null)
        {
        }

        /// <summary>Initializes a new instance of the SeriesFactoryChartControl class.</summary>
        /// <param name="factory"><see cref="ISeriesFactory" /> associated with the chart.</param>
        public SeriesFactoryChartControl(ISeriesFactory factory)
        {
            // The chart must exist before the factory is assigned, because the SeriesFactory
            // setter redraws immediately into chart1.
            this.InitializeComponent();
            this.SeriesFactory = factory;
        }

        /// <summary>Gets or sets the <see cref="ISeriesFactory" /> associated with this control.</summary>
        public ISeriesFactory SeriesFactory
        {
            get
            {
                return this.factory;
            }

            set
            {
                this.factory = value;
                this.ConsumeNewSiteHardware();
            }
        }

        /// <summary>Gets or sets the title for the chart.</summary>
        public string Title
        {
            // Title reads and writes the first chart title, which InitializeComponent adds, so it
            // must not be used before that call.
            get { return this.chart1.Titles[0].Text; }
            set { this.chart1.Titles[0].Text = value; }
        }

        /// <summary>The User Control has to implement this method.</summary>
        public override void ConsumeNewSiteHardware()
        {
            // The table helper must exist before RemoveDataTables uses it. The old tables are
            // removed before the series are cleared, and new ones are added only after the new
            // series are loaded.
            this.CreateTableHelper();
            this.RemoveDataTables();
            this.chart1.Series.Clear();
            // Real data needs both an engine and a factory. If either one is missing, the chart
            // shows the example columns.
            if (this.EfficiencyEngine != null && this.SeriesFactory != null)
            {
                this.LoadGraphWithData();
            }
            else
            {
                this.LoadGraphWithExampleData();
            }

            // The first chart area is recalculated only if one exists.
            if (this.chart1.ChartAreas.Count > 0)
            {
                this.chart1.ChartAreas[0].ReCalc();
            }

            ReportingChartHelper.ApplyGaldaLorColors(this.chart1.Series);
            // Pie charts are colored from the chart palette rather than per series, so the shared
            // colors are also set as the palette when the first series is a pie.
            if (this.chart1.Series.Count > 0 && this.chart1.Series[0].Type == SeriesChartType.Pie)
            {
                this.chart1.PaletteCustomColors = ReportingChartHelper.YieldGaldaLorColors().ToArray();
            }

            // The data tables are rebuilt for every chart area from the series just loaded.
            this.AddDataTables();
        }

        /// <summary>Load data into chart.</summary>
        public void LoadGraphWithData()
        {
            // If loading throws a NullReferenceException, every series is cleared and the title is
            // not updated, so the chart is left empty under its previous title.
            try
            {
                EfficiencySpecificChartHelper.LoadViaSeriesFactory(
                    this.chart1,
                    this.SeriesFactory,
                    this.EfficiencyEngine);
                this.Title = this.SeriesFactory.Title;
            }
            catch (NullReferenceException)
            {
                this.chart1.Series.Clear();
            }
        }

        /// <summary>Load example data into chart.</summary>
        public void LoadGraphWithExampleData()
        {
            this.Title = "(Example Chart)";
            Series s1 = ChartHelper.MakeStackedColumnSeries(
                Resources.SeriesFactoryChart_ThemFC,
                Resources.SeriesFactoryChart_Them);
            // Each example series has two points, one for each column. The "Them" group stacks
            // 12+48=60 in the first column and 24+96=120 in the second. The "Us" group stacks
            // 6+12=18 and 12+24=36, so the two groups appear side by side.
            s1.Points.AddY(12);
            s1.Points.AddY(24);
            Series s2 = ChartHelper.MakeStackedColumnSeries(
                Resources.SeriesFactoryChart_ThemSATA,
                Resources.SeriesFactoryChart_Them);
            s2.Points.AddY(48);
            s2.Points.AddY(96);
            Series s3 = ChartHelper.MakeStackedColumnSeries(
                Resources.SeriesFactoryChart_UsFC,
                Resources.SeriesFactoryChart_Us);
            s3.Points.AddY(6);
            s3.Points.AddY(12);
            Series s4 = ChartHelper.MakeStackedColumnSeries(
                Resources.SeriesFactoryChart_UsSATA,
                Resources.SeriesFactoryChart_Us);
            s4.Points.AddY(12);
            s4.Points.AddY(24);
            this.chart1.Series.Clear();
            this.chart1.Series.Add(s1);
            this.chart1.Series.Add(s2);
            this.chart1.Series.Add(s3);
            this.chart1.Series.Add(s4);
            // Only the first series gets axis labels, and that is enough because all the stacked
            // series share the same two X positions.
            s1.Points[0].AxisLabel = Resources.SeriesFactoryChart_Now;
            s1.Points[1].AxisLabel = Resources.SeriesFactoryChart_EOY1;
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>Method for user control's <see cref="UserControl.Load" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="EventArgs" /> associated with the event.</param>
        private void Control_Load(object sender, EventArgs e)
        {
            // The chart is rebuilt on Load so that a control created without a factory still shows
            // the example chart.
            this.ConsumeNewSiteHardware();
        }

        /// <summary>Create a table helper for graph styling.</summary>
        private void CreateTableHelper()
        {
            // The helper is created only on the first rebuild and reused after that.
            if (this.helper == null)
            {
                this.helper = new ChartDataTableHelper(this.chart1);
            }
        }

        /// <summary>Remove data tables from graph.</summary>
        private void RemoveDataTables()
        {
            foreach (ChartArea chartArea in this.chart1.ChartAreas)
            {
                this.helper.RemoveDataTable(chartArea.Name);
            }
        }

        /// <summary>Add data tables to graph.</summary>
        private void AddDataTables()
        {
            foreach (ChartArea chartArea in this.chart1.ChartAreas)
            {
                this.helper.AddDataTable(chartArea.Name);
            }
        }

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SeriesFactoryChartControl));
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Dundas.Charting.WinControl.Title title1 = new Dundas.Charting.WinControl.Title();
            this.chart1 = new Chart();
            ((ISupportInitialize)this.chart1).BeginInit();
            this.SuspendLayout();

            // chart1
            chartArea1.AxisX.LabelStyle.Format = "N0";
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.Name = "Default";
            this.chart1.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chart1, "chart1");
            legend1.Docking = LegendDocking.Bottom;
            legend1.EquallySpacedItems = true;
            legend1.MaxAutoSize = 100F;
            legend1.Name = "Default";
            this.chart1.Legends.Add(legend1);
            this.chart1.Name = "chart1";
            this.chart1.PaletteCustomColors = new Color[]
            {
                Color.FromArgb(0, 103, 197),
                Color.FromArgb(97, 99, 101),
                Color.FromArgb(178, 180, 179),
                Color.White,
                Color.FromArgb(206, 207, 208)
            };
            series1.BorderColor = Color.FromArgb(64, 64, 64);
            series1.ChartType = "StackedColumn";
            series1.Name = "Series1";
            series1.ShadowOffset = 1;
            series2.BorderColor = Color.FromArgb(64, 64, 64);
            series2.ChartType = "StackedColumn";
            series2.Name = "Series2";
            series2.ShadowOffset = 1;
            this.chart1.Series.Add(series1);
            this.chart1.Series.Add(series2);
            title1.Alignment = ContentAlignment.MiddleLeft;
            title1.Color = Color.FromArgb(0, 103, 197);
            title1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            title1.Name = "Title1";
            title1.Text = "Disk Requirement, Stacked, By Year";
            this.chart1.Titles.Add(title1);

            // SeriesFactoryChartControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chart1);
            this.MaximumSize = new Size(600, 450);
            this.MinimumSize = new Size(200, 200);
            this.Name = "SeriesFactoryChartControl";
            this.Load += this.Control_Load;
            ((ISupportInitialize)this.chart1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
