/*
 * Shows a scenario's storage systems as environmental figures. After construction, LoadForm must
 * run: it builds the controls, creates the calculator from the scenario's storage systems, fills
 * the totals label and three per-cabinet column charts, then picks default choices that draw the
 * cost chart. UpdateCosts is the one handler for price, currency and time-frame changes; each call
 * builds a new CostChartHelper and keeps it in a field. BuildReport hands that helper and the
 * three allocation charts to the mail-merge callback, which merges them with a one-row table into
 * the template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Words;
using Dundas.Charting.WinControl;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.plugins.greenVisualizer
{
    /// <summary>
    /// The Green Visualizer: the scenario's power, BTU, weight and rack units (from the
    /// EnvironmentalCalculator), their allocation per cabinet, the operating cost over time for a
    /// price per kWh and currency, and a Word report of it all.
    /// </summary>
    public class frmGreenVisualizer : UserControl
    {
        private const string TEMPLATE_NAME = "GreenVisualizerTemplate.doc";

        private static readonly string[] currencyTypes = { "$  US Dollars  (USD)", "€  Euros  (EUR)", "£  UK Pounds  (GBP)",
            "$  Canadian Dollars  (CAD)", "$  Australian Dollars  (AUD)", "¥  Japanese Yen  (JPY)", "₨  Indian Rupees  (INR)",
            "$  New Zealand Dollars  (NZD)", "CHF  Swiss Francs  (CHF)", "R  South African Rand  (ZAR)" };

        /// <summary>
        /// UpdateCosts matches these strings literally ("Weekly"), so renaming one changes the cost
        /// chart.
        /// </summary>
        private static readonly string[] timeFrames = { "Daily", "Weekly", "Monthly", "Yearly" };

        private readonly GreenVisualizerPlugin myPlugin;
        private readonly ScenarioModel scenarioModel;
        private readonly IPluginContext owner;
        /// <summary>
        /// Stays null until LoadForm runs; every handler and BuildReport read it.
        /// </summary>
        private EnvironmentalCalculator calculator;

        private Label lblTotals;
        private NumericUpDown nudCostPerKWH;
        private ComboBox cbCurrency;
        private ComboBox cbTimeFrame;
        private Button btnReport;
        private Chart chartAmpAllocations;
        private Chart chartRackUnitAllocations;
        private Chart chartWeightAllocations;
        private Chart chartOperatingCosts;
        private CostChartHelper costChartHelper;

        public frmGreenVisualizer(GreenVisualizerPlugin plugin, ScenarioModel scenarioModel, IPluginContext owner)
        {
            this.myPlugin = plugin;
            this.scenarioModel = scenarioModel;
            this.owner = owner;
        }

        /// <summary>
        /// Builds the controls and fills them for the scenario.
        /// </summary>
        public void LoadForm()
        {
            this.SuspendLayout();
            this.InitializeComponent();
            // The calculator must exist before the default selections below, because setting
            // SelectedIndex raises SelectedIndexChanged, which runs UpdateCosts against it.
            this.calculator = new EnvironmentalCalculator(this.scenarioModel.StorageSystems);
            this.lblTotals.Text = string.Format("Amps: {0}    Watts: {1:N0}    BTU/hr: {2:N0}    Weight ({3}): {4}    Rack units: {5}",
                this.calculator.TotalAmps, this.calculator.TotalWatts, this.calculator.TotalBTU,
                this.calculator.GetSelectedResultUnitType, this.calculator.TotalWeight, this.calculator.TotalRackUnits);
            this.FillAllocationChart(this.chartAmpAllocations, e => e.Amps);
            this.FillAllocationChart(this.chartRackUnitAllocations, e => e.RackUnits);
            this.FillAllocationChart(this.chartWeightAllocations, e => e.Weight);
            // Here the time frame is still unselected, so the UpdateCosts that this setter
            // triggers returns early; the next line's setter draws the chart.
            this.cbCurrency.SelectedIndex = 0;
            this.cbTimeFrame.SelectedIndex = 0;
            // Draws again even though the time-frame setter already has, so the chart is drawn
            // whether or not that event fired.
            this.UpdateCosts(this, EventArgs.Empty);
            this.ResumeLayout();
        }

        private void InitializeComponent()
        {
            this.lblTotals = new Label { Location = new Point(8, 8), AutoSize = true };
            this.nudCostPerKWH = new NumericUpDown { Location = new Point(8, 36), Width = 80, DecimalPlaces = 2, Increment = 0.01m, Maximum = 1000m, Value = 0.10m };
            this.cbCurrency = new ComboBox { Location = new Point(96, 36), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbCurrency.Items.AddRange(currencyTypes);
            this.cbTimeFrame = new ComboBox { Location = new Point(324, 36), Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbTimeFrame.Items.AddRange(timeFrames);
            this.btnReport = new Button { Location = new Point(432, 35), Width = 120, Text = "Word Report..." };
            this.chartAmpAllocations = NewChart("Amp Allocations", new Point(8, 68));
            this.chartRackUnitAllocations = NewChart("Rack Unit Allocations", new Point(316, 68));
            this.chartWeightAllocations = NewChart("Weight Allocations", new Point(8, 276));
            this.chartOperatingCosts = NewChart("Operating Costs", new Point(316, 276));
            this.chartOperatingCosts.Series[0].Name = "Costs";
            this.chartOperatingCosts.Titles.Add(new Title { Name = "Subtitle" });

            this.nudCostPerKWH.ValueChanged += this.UpdateCosts;
            this.cbCurrency.SelectedIndexChanged += this.UpdateCosts;
            this.cbTimeFrame.SelectedIndexChanged += this.UpdateCosts;
            this.btnReport.Click += this.btnReport_Click;

            this.Controls.AddRange(new Control[] { this.lblTotals, this.nudCostPerKWH, this.cbCurrency, this.cbTimeFrame, this.btnReport,
                this.chartAmpAllocations, this.chartRackUnitAllocations, this.chartWeightAllocations, this.chartOperatingCosts });
            this.AutoScroll = true;
            this.Size = new Size(630, 490);
        }

        private static Chart NewChart(string strTitle, Point location)
        {
            // Each chart gets one column series on the "Default" area; FillAllocationChart and the
            // cost chart's renaming both reach it as Series[0].
            Chart chart = new Chart { Location = location, Size = new Size(300, 200) };
            chart.ChartAreas.Add(new ChartArea { Name = "Default" });
            chart.Titles.Add(new Title { Name = "Title", Text = strTitle });
            chart.Series.Add(new Series("Allocations") { Type = SeriesChartType.Column, ChartArea = "Default" });
            return chart;
        }

        /// <summary>
        /// One column per cabinet with the sum of the value over the equipment in it.
        /// </summary>
        private void FillAllocationChart(Chart chart, Func<Environmental, decimal> value)
        {
            Series series = chart.Series[0];
            series.Points.Clear();
            // Equipment with no cabinet name is grouped under the empty string, so it forms one
            // column with a blank label.
            foreach (var cabinet in this.calculator.Environmentals.GroupBy(e => e.CabinetName ?? string.Empty))
            {
                // AddXY returns the new point's index, used to set the axis label; the decimal sum
                // is cast to double for the chart.
                int index = series.Points.AddXY(cabinet.Key, (double)cabinet.Sum(value));
                series.Points[index].AxisLabel = cabinet.Key;
            }
        }

        /// <summary>
        /// Redraws the operating cost chart for the price, currency and time frame chosen.
        /// </summary>
        private void UpdateCosts(object sender, EventArgs e)
        {
            // Skips drawing while either box is unselected, which happens during LoadForm before
            // both defaults are set.
            if (this.cbCurrency.SelectedItem == null || this.cbTimeFrame.SelectedItem == null)
                return;
            string strTimeFrame = (string)this.cbTimeFrame.SelectedItem;
            // A fresh helper on every change; keeping it in the field lets BuildReport pass the
            // latest one to the mail merge.
            this.costChartHelper = new CostChartHelper(this.chartOperatingCosts, (double)this.calculator.TotalBTU,
                (double)this.nudCostPerKWH.Value, (string)this.cbCurrency.SelectedItem, strTimeFrame == "Weekly");
            this.costChartHelper.UpdateChart(strTimeFrame);
        }

        /// <summary>
        /// Merges the figures and the charts into the report template and saves the document where
        /// the user chooses.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Word documents (*.doc)|*.doc|PDF files (*.pdf)|*.pdf", FileName = "GreenVisualizer.doc" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Nothing is built or saved on Cancel; the metric is logged only after Save
                    // returns, so a failed save logs nothing.
                    Document doc = this.BuildReport();
                    // Aspose.Words picks the output format from the file extension, so a ".pdf"
                    // name from the second filter yields a PDF.
                    doc.Save(dialog.FileName);
                    this.myPlugin.LogReportGeneratedMetric(ReportGeneratedMetric.ReportType.GreenVis_Export);
                }
            }
        }

        public Document BuildReport()
        {
            // The template is looked up in a DocumentTemplates folder next to the executing
            // assembly, not the working directory.
            string strTemplateDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DocumentTemplates");
            Document doc = new Document(Path.Combine(strTemplateDir, TEMPLATE_NAME));

            DataTable table = new DataTable("GreenVisualizer");
            table.Columns.Add("TotalAmps");
            table.Columns.Add("TotalWatts");
            table.Columns.Add("TotalBTU");
            table.Columns.Add("TotalWeight");
            table.Columns.Add("TotalRackUnits");
            table.Columns.Add("CostPerKWH");
            table.Columns.Add("Currency");
            // Values go in column order; watts and BTU are formatted with N0 and price with N2, as
            // in the totals label.
            table.Rows.Add(this.calculator.TotalAmps, this.calculator.TotalWatts.ToString("N0"), this.calculator.TotalBTU.ToString("N0"),
                this.calculator.TotalWeight, this.calculator.TotalRackUnits, this.nudCostPerKWH.Value.ToString("N2"), this.cbCurrency.SelectedItem);

            doc.MailMerge.FieldMergingCallback = new MailMergeImageHelper(this.chartAmpAllocations, this.chartRackUnitAllocations,
                this.chartWeightAllocations, this.costChartHelper);
            // ExecuteWithRegions fills the template region named after the table,
            // "GreenVisualizer".
            doc.MailMerge.ExecuteWithRegions(table);
            // The report leaves the cost chart on its yearly figures: show the chosen ones again.
            this.UpdateCosts(this, EventArgs.Empty);
            return doc;
        }
    }
}
