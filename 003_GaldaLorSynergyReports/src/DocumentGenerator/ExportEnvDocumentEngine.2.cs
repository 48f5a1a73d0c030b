/*
 * Turns an environmental calculation into a Word or PDF report by filling a template that sits
 * next to the assembly. BuildDocument opens the template, writes project, scenario, totals,
 * cabinet and cost values into named document properties, and mail-merges one row per component
 * into the "Environmentals" region. It then refreshes the fields so they show the new property
 * values. For the Letter template only, it also renders Telerik charts off-screen to PNG and drops
 * each one into a named bookmark. ExportToWord and ExportToPDF wrap BuildDocument and differ only
 * in the save format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using GaldaLor.Synergy.Common.Utility;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.MyPortfolio.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Charting;
using EnvModel = GaldaLor.Synergy.MyPortfolio.Model.Environmental;
using Aspose.Words;
using Aspose.Words.Saving;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    public class ExportEnvDocumentEngine
    {
        /// <summary>
        /// Source of every value written into the document; it is read on each build, so later
        /// changes to it show up in later exports.
        /// </summary>
        EnvironmentalCalculator environmentCalculator;

        /// <summary>
        /// Holds the full path, resolved once in the constructor, not the bare file name the caller
        /// passed.
        /// </summary>
        string templateFileName;

        public ExportEnvDocumentEngine(EnvironmentalCalculator environmentCalculator, string templateFileName)
        {
            this.environmentCalculator = environmentCalculator;
            // The name is resolved here so BuildDocument can open the file without knowing where
            // the templates are stored.
            this.templateFileName = GetFullTemplatePath(templateFileName);
        }

        private string GetFullTemplatePath(string filename)
        {
            // EscapedCodeBase is turned into a Uri so that LocalPath gives back an unescaped file
            // path, and a folder name with spaces then resolves correctly.
            Uri uri = new Uri(this.GetType().Assembly.EscapedCodeBase);
            string localPath = Path.GetDirectoryName(uri.LocalPath);
            string templateDirectory = Path.Combine(localPath, "DocumentTemplates");
            // For an assembly loaded from folder X, passing "a.docx" gives
            // X\DocumentTemplates\a.docx.
            return Path.Combine(templateDirectory, filename);
        }

        /// <summary>
        /// Build the Environmental Document by first opening the template that was requested and
        /// populate market and environmental data.
        /// </summary>
        /// <returns>Returns the newly constructed Document from Aspose.</returns>
        public Document BuildDocument()
        {
            Document doc = new Document(templateFileName);
            CopyEnvironmentalSummary(doc);
            // Fields are refreshed only after all properties are set and the merge has run;
            // refreshing earlier would leave fields that reference the properties showing the
            // template's old values.
            doc.UpdateFields();
            return doc;
        }

        private void CopyEnvironmentalSummary(Document doc)
        {
            var util = AsposeWordsUtil.Instance;
            EnvironmentalCalculator calculator = this.environmentCalculator;

            // A null or empty name becomes the empty string, so the property is always given a
            // string.
            string projectName = string.IsNullOrEmpty(calculator.Project.Name) ? string.Empty : calculator.Project.Name;
            string scenarioName = string.IsNullOrEmpty(calculator.Scenario.Name) ? string.Empty : calculator.Scenario.Name;

            util.SetDocumentProperty(doc, "_ProjectName", projectName);
            util.SetDocumentProperty(doc, "_ScenarioName", scenarioName);

            BuildEnvSummaryToDocProperties(calculator, doc);
            // The table is named "Environmentals" because the merge fills the template region
            // whose name matches the table name.
            doc.MailMerge.ExecuteWithRegions(BuildEnvOutputTable(calculator, "Environmentals"));
        }

        private static string GetEnvironmentalData(decimal value)
        {
            // Only strictly positive values are printed; for example 2.5 gives "2.5", while 0 or
            // -1 gives "n/a".
            return (value > 0) ? value.ToString() : "n/a";
        }
        

        public void ExportToWord(string strFilename)
        {
            // The lock check applies only to a file that already exists; a new path goes straight
            // to building and saving.
            if (File.Exists(strFilename))
            {
                // When the existing file reports as locked, the method returns without building
                // the document or raising an error, so the caller gets no sign that nothing was
                // written.
                if (Util.IsFileLocked(strFilename, true))
                {
                    return;
                }
            }
            // The same lock check as in ExportToWord, then the built document is saved with
            // explicit PDF options instead of a format taken from the file extension.
            Document doc1 = null;
            doc1 = BuildDocument();
            doc1.Save(strFilename);
        }

        public void ExportToPDF(string strFilename)
        {
            if (File.Exists(strFilename))
            {
                if (Util.IsFileLocked(strFilename, true))
                {
                    return;
                }
            }

            Document doc1 = BuildDocument();
            PdfSaveOptions opts = new PdfSaveOptions();
            opts.SaveFormat = SaveFormat.Pdf;

            doc1.Save(strFilename, opts);
        }

        public static DataTable BuildEnvOutputTable(EnvironmentalCalculator calculator, string tableName)
        {
            // Each calculator entry becomes one report row: ids, names, controller counts and
            // quantities are copied unchanged, and every measured value is turned into text
            // through GetEnvironmentalData.
            var environmentals = new System.Collections.ObjectModel.Collection<EnvironmentalReport>();
            calculator.Environmentals.ToList().ForEach(delegate(EnvModel env)
            {
                var env1 = new EnvironmentalReport();
                env1.ComponentId = env.ComponentId;
                env1.Component = env.Component;
                env1.ControllerCount = env.ControllerCount;
                env1.Quantity = env.Quantity;
                env1.Amps = GetEnvironmentalData(env.Amps);
                env1.Watts = GetEnvironmentalData(env.Watts);
                env1.VA = GetEnvironmentalData(env.VA);
                env1.RackUnits = GetEnvironmentalData(env.RackUnits);
                env1.Outlets = GetEnvironmentalData(env.Outlets);
                env1.BTU = GetEnvironmentalData(env.BTU);
                env1.Weight = GetEnvironmentalData(env.Weight);
                env1.KilowattsPerYear = GetEnvironmentalData(env.KiloWattsPerYear);

                environmentals.Add(env1);
            });

            // An empty Environmentals list gives a table with no rows, so the merge region
            // receives no data rows.
            return environmentals.ToDataTable(tableName);
        }


        #region .Word Document - Export to builder class for reuse or to export to different file types

        public static void BuildEnvSummaryToDocProperties(EnvironmentalCalculator calculator, Document doc)
        {
            var util = AsposeWordsUtil.Instance;
            // Public and static, so a caller with its own Document can fill the same properties
            // without an engine instance.
            util.SetDocumentProperty(doc, "_ResultsType", calculator.ResultType);
            SetTotalOfEnvironmentData(calculator, doc, util);
            SetCabinetInformation(calculator, doc, util);
            SetCostInformation(calculator, doc, util);

            // Charts are drawn only when the template's file name starts with this prefix, because
            // the chart bookmarks are expected in that template; other templates get properties
            // only.
            if (Path.GetFileName(doc.OriginalFileName).StartsWith("EnvironmentalsTemplate_en_Letter"))
            {
                GenerateEnvSummaryCharts(calculator, doc);            
            }
        }

        private static void GenerateEnvSummaryCharts(EnvironmentalCalculator calculator, Document doc)
        {
            // A single builder is shared by every chart, so each insert starts from wherever the
            // previous bookmark move left it.
            Aspose.Words.DocumentBuilder builder = new DocumentBuilder(doc);
            // The weight series is built with the same unit the totals use.
            var chartData = new BuildEnvSummaryChartSeriesData(calculator, calculator.GetSelectedResultUnitType.ToString());
            GeneratePieChart(builder, chartData.BuildAmpAlloctionsChartSeries(), "Amp Allocations", "AmpAllocationsChart");
            GeneratePieChart(builder, chartData.BuildRackUnitAllocationsChartSeries(), "Rack Unit Allocations", "RackUnitAllocations");
            GeneratePieChart(builder, chartData.BuildWeightAllocationsChartSeries(), "Weight Allocations", "WeightAllocationsChart");
            // The three cost charts for days, months and years are all drawn whatever timeframe is
            // selected; the None check only decides whether any of them appear.
            if (calculator.Timeframe != EnvironmentalCalculator.CostSummaryTimeFrame.None)
            {

                // All three cost charts share this title and are told apart only by their
                // bookmark.
                var costChartTitle = "Operating Cost " + calculator.GetCurrency();
                GenerateBarChart(builder, chartData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Days), costChartTitle, "OperatingCostsInDaysChart");
                GenerateBarChart(builder, chartData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Months), costChartTitle, "OperatingCostsInMonthsChart");
                GenerateBarChart(builder, chartData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Years), costChartTitle, "OperatingCostsInYearsChart");
            }
        }

        private static void GeneratePieChart(Aspose.Words.DocumentBuilder builder, List<ChartSeriesItem> chartSeriesData, string chartTitle, string chartBookmark)
        {
            // The chart is built in code and never shown on screen, so it has to be created on a
            // thread that WPF controls accept.
            RadChart chart = new RadChart();

            chart.BeginInit();
            chart.DefaultView.ChartArea.EnableAnimations = false; // Telerik sees rendering of chart but doesn't get a chance to take the screenshot
            chart.DefaultView.ChartLegendPosition = Dock.Bottom;
            chart.DefaultView.ChartTitle.Content = chartTitle;
            chart.DefaultView.ChartTitle.HorizontalAlignment = HorizontalAlignment.Center;
            // The size is fixed at 300 by 400, and the exported image uses this size.
            chart.Width = 300;
            chart.Height = 400;

            SeriesMapping sm1 = new SeriesMapping();
            sm1.SeriesDefinition = new PieSeriesDefinition();
            sm1.ItemsSource = chartSeriesData;
            sm1.SeriesDefinition.LegendDisplayMode = LegendDisplayMode.ItemsLabels;
            sm1.ItemMappings.Add(new ItemMapping("Value", DataPointMember.YValue));
            // In the pie, ItemName drives both the legend entry and the category, so each slice is
            // labeled by its own name.
            sm1.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.LegendItem));
            sm1.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.XCategory));
            chart.SeriesMappings.Add(sm1);

            chart.EndInit();
            InsertChartToDocumentAsImage(builder, chartBookmark, chart);
        }

        private static void GenerateBarChart(DocumentBuilder builder, List<ChartSeriesItem> chartSeriesData, string chartTitle, string chartBookmark)
        {
            RadChart chart = new RadChart();

            chart.BeginInit();
            chart.DefaultView.ChartArea.EnableAnimations = false; // Telerik sees rendering of chart but doesn't get a chance to take the screenshot
            chart.DefaultView.ChartLegendPosition = Dock.Bottom;
            chart.DefaultView.ChartTitle.Content = chartTitle;
            chart.DefaultView.ChartTitle.HorizontalAlignment = HorizontalAlignment.Center;
            chart.Width = 300;
            chart.Height = 400;

            SeriesMapping sm1 = new SeriesMapping();
            sm1.SeriesDefinition = new BarSeriesDefinition();
            // The style is added before the data is bound so the bars are drawn with this template
            // when they are exported.
            AddStyleRequiredForBarChart(sm1);

            sm1.ItemsSource = chartSeriesData;
            sm1.SeriesDefinition.LegendDisplayMode = LegendDisplayMode.ItemsLabels;
            sm1.ItemMappings.Add(new ItemMapping("Value", DataPointMember.YValue));
            sm1.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.LegendItem));
            // Unlike the pie, the category axis uses ItemLabel while the legend keeps ItemName.
            sm1.ItemMappings.Add(new ItemMapping("ItemLabel", DataPointMember.XCategory));

            chart.SeriesMappings.Add(sm1);

            chart.EndInit();
            InsertChartToDocumentAsImage(builder, chartBookmark, chart);
        }

        private static void InsertChartToDocumentAsImage(DocumentBuilder builder, string chartBookmark, RadChart chart)
        {
            // Measure and Arrange lay the chart out by hand because it is not part of any window;
            // without them its desired size stays unset and the export has nothing to draw.
            chart.Measure(new Size(chart.Width, chart.Height));
            chart.Arrange(new Rect(new Point(0, 0), chart.DesiredSize));
            MemoryStream stream = new MemoryStream();
            // The chart is written into memory as PNG, and that stream is then passed to the
            // builder to insert.
            chart.ExportToImage(stream, new PngBitmapEncoder() as BitmapEncoder);

            // The image is placed at the bookmark named by the caller, so each chart needs a
            // matching bookmark in the template.
            builder.MoveToBookmark(chartBookmark);
            builder.InsertImage(stream);
        }

        private static void AddStyleRequiredForBarChart(SeriesMapping sm)
        {
            // The parsed style gives each bar a template of three stacked rectangles in a canvas,
            // keeps the PART_ element names on those parts, and sets the animation transform's
            // ScaleY to 1.
            sm.SeriesDefinition.ItemStyle = XamlReader.Parse(@"
                    <Style x:Key=""ExportStyle"" TargetType=""telerik:Bar""
                            xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                            xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""
                            xmlns:telerik=""http://schemas.telerik.com/2008/xaml/presentation"">
                        <Setter Property=""Template"" >
                            <Setter.Value>
                                <ControlTemplate TargetType=""telerik:Bar"">
                                    <Canvas Opacity=""1"" x:Name=""PART_MainContainer"">
                                        <Rectangle x:Name=""PART_DefiningGeometry""                                    
                                            Height=""{TemplateBinding ItemActualHeight}""
                                            Width=""{TemplateBinding ItemActualWidth}""
                                            Style=""{TemplateBinding ItemStyle}""
                                            RadiusX=""0""
                                            RadiusY=""0"" />
                                        <Rectangle Height=""{TemplateBinding ItemActualHeight}""
                                            Width=""{TemplateBinding ItemActualWidth}""
                                            RadiusX=""0""
                                            RadiusY=""0""
                                            OpacityMask=""#FF000000""
                                            Stroke=""Transparent""
                                            StrokeThickness=""0"">
                                            <Rectangle.Fill>
                                                <LinearGradientBrush EndPoint=""1,0.5"" StartPoint=""0,0.5"">
                                                    <GradientStop Color=""#00FFFFFF""/>
                                                    <GradientStop Color=""#00FFFFFF"" Offset=""1""/>
                                                    <GradientStop Color=""#19FFFFFF"" Offset=""0.2""/>
                                                    <GradientStop Color=""#B2FFFFFF"" Offset=""0.2""/>
                                                </LinearGradientBrush>
                                            </Rectangle.Fill>
                                        </Rectangle>
                                        <Rectangle x:Name=""PART_SelectedState"" 
                                            Height=""{TemplateBinding ItemActualHeight}""
                                            Width=""{TemplateBinding ItemActualWidth}""
                                            RadiusX=""0""
                                            RadiusY=""0""
                                            Fill=""Transparent"" />
                                        <Canvas.RenderTransform>
                                            <ScaleTransform x:Name=""PART_AnimationTransform"" ScaleY=""1"" />
                                        </Canvas.RenderTransform>
                                    </Canvas>
                                </ControlTemplate>
                            </Setter.Value>
                        </Setter>
                    </Style>
                    ") as System.Windows.Style;

        }

        private static void SetTotalOfEnvironmentData(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
            // Each total is written with its default ToString text; only the weight gets a unit
            // attached.
            util.SetDocumentProperty(doc, "_TotalControllerCount", calculator.TotalControllerCount.ToString());
            util.SetDocumentProperty(doc, "_TotalAmps", calculator.TotalAmps.ToString());
            util.SetDocumentProperty(doc, "_TotalWatts", calculator.TotalWatts.ToString());
            util.SetDocumentProperty(doc, "_TotalVA", calculator.TotalVA.ToString());
            util.SetDocumentProperty(doc, "_TotalRU", calculator.TotalRackUnits.ToString());
            util.SetDocumentProperty(doc, "_TotalOutlets", calculator.TotalOutlets.ToString());
            util.SetDocumentProperty(doc, "_TotalBTU", calculator.TotalBTU.ToString());
            // The weight property is the total, a space, then the selected unit, which is the same
            // unit used to build the weight chart series.
            util.SetDocumentProperty(doc, "_TotalWeight", String.Format("{0} {1}", calculator.TotalWeight, calculator.GetSelectedResultUnitType));
            util.SetDocumentProperty(doc, "_TotalQuantity", calculator.TotalQuantity.ToString());
            util.SetDocumentProperty(doc, "_TotalKilowattsPerYear", calculator.TotalKilowattsPerYear.ToString());
        }

        private static void SetCabinetInformation(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
            // If the model, its preferred cabinet or that cabinet's model is missing, every
            // cabinet property is still written as empty, so the template's fields show blanks
            // instead of text left from the template.
            if (calculator.Model == null || calculator.Model.PreferredCabinet == null || calculator.Model.PreferredCabinet.CabinetModel == null)
            {
                util.SetDocumentProperty(doc, "_CabinetVendor", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetType", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetAmps", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetVolts", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetRackUnits", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetOutlets", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetWeight", string.Empty);
                util.SetDocumentProperty(doc, "_CabinetMaxWeight", string.Empty);
            }
            else
            {
                EnvCabinetConfigRow cabinetModel = calculator.Model.PreferredCabinet.CabinetModel;

                // The vendor is a fixed string, not a value read from the cabinet row.
                util.SetDocumentProperty(doc, "_CabinetVendor", "GaldaLor");
                util.SetDocumentProperty(doc, "_CabinetType", cabinetModel.CabinetName);
                // With "#.00" a value of 12 prints as "12.00", but 0.5 prints as ".50" and 0
                // prints as ".00", because no leading digit is forced.
                util.SetDocumentProperty(doc, "_CabinetAmps", cabinetModel.PDUMaxAmps.ToString("#.00"));
                util.SetDocumentProperty(doc, "_CabinetVolts", cabinetModel.PDULineVoltageDisplay.ToString("#.00"));
                util.SetDocumentProperty(doc, "_CabinetRackUnits", cabinetModel.RackUnits.ToString());
                util.SetDocumentProperty(doc, "_CabinetOutlets", cabinetModel.PDUOutlets.ToString());
                util.SetDocumentProperty(doc, "_CabinetWeight", cabinetModel.CabinetWeightEmpty.ToString("#.00"));
                util.SetDocumentProperty(doc, "_CabinetMaxWeight", cabinetModel.CabinetWeightMax.ToString("#.00"));
            }
        }

        /// <summary>
        /// When the timeframe is None this returns before writing anything, so the power cost,
        /// timeframe and cost label properties keep whatever the template already holds.
        /// </summary>
        private static void SetCostInformation(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
            // no need to continue if the TimeFrame is None
            if (calculator.Timeframe == EnvironmentalCalculator.CostSummaryTimeFrame.None) return;

            var currencyAndType = calculator.CurrencyType;
            // The currency is the text before the first space and the type runs from the first "("
            // to the end; for example "$ (USD)" gives "$" and "(USD)".
            var currency = currencyAndType.Substring(0, currencyAndType.IndexOf(" "));
            var type = currencyAndType.Substring(currencyAndType.IndexOf("("));
            // With that example and a per-kWh cost of 0.12, the property reads "$0.12 (USD)".
            util.SetDocumentProperty(doc, "_PowerCost", currency + calculator.PowerCostPerKWH + " " + type);
            util.SetDocumentProperty(doc, "_TimeFrame", calculator.Timeframe.ToString());

            // The cost pairs and the unit text for the labels both come from the calculator and
            // depend on the selected timeframe.
            var costs = calculator.CalculateCostBasedOnTimeFrame();
            var labelUnits = calculator.DurationUsedForCostingBasedOnTimeFrame();
            // Numbering starts at 1, so the properties are _CostLabel1/_CostValue1,
            // _CostLabel2/_CostValue2 and so on, following the order in which costs enumerates its
            // entries.
            var index = 1;

            foreach (var item in costs)
            {
                // Each label is the entry's key, a space, then the duration unit text.
                util.SetDocumentProperty(doc, "_CostLabel" + index.ToString(), item.Key + " " + labelUnits);
                // The "0.00" format keeps the leading zero, so a value of 0.5 prints as "0.50" and
                // a value of 0 prints as "0.00".
                util.SetDocumentProperty(doc, "_CostValue" + index.ToString(), currency + item.Value.ToString("0.00"));
                index++;
            }
        }

        #endregion
    }
}
