/*
 * Fills a Word template with an environmental summary of planned equipment and saves it as Word or
 * PDF. BuildDocument opens the template and sets document properties for project, scenario,
 * totals, cabinet limits and costs. It then runs a region mail merge over a flat table built from
 * the calculator's Environmental entries, reformats that table in place and finally updates
 * fields. The flat table lists site rows, cabinet rows, item rows, subtotals and blank separators
 * in display order, and the formatting pass later finds those rows again by the words in their
 * first cell. For one template only, pie and bar charts are drawn off-screen with RadChart and
 * inserted as PNG images at bookmarks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

using Aspose.Words;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Charting;

using com.galdalor.pelnevan.synergy.plugin.util.aspose;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    using Util = GaldaLor.Synergy.Common.Utility.Util;
    /// <summary>
    /// Each instance holds one calculator and one resolved template path; the static helpers take
    /// the calculator as a parameter instead of reading the field.
    /// </summary>
    public class ExportEnvDocumentEngine
    {
        /// <summary>
        /// Source of all rows, totals, cabinet limits and cost figures; it is read on each
        /// BuildDocument call, so changes made to it between calls show in the next document.
        /// </summary>
        private EnvironmentalCalculator environmentCalculator;
        /// <summary>
        /// Holds an absolute path, because the constructor resolves the bare template file name
        /// against the assembly folder.
        /// </summary>
        private string templateFileName;

        public ExportEnvDocumentEngine(EnvironmentalCalculator environmentCalculator, string templateFileName)
        {
            this.environmentCalculator = environmentCalculator;
            // Resolution happens once here, so a missing template is not noticed until
            // BuildDocument opens it.
            this.templateFileName = GetFullTemplatePath(templateFileName);
        }

        private string GetFullTemplatePath(string filename)
        {
            // EscapedCodeBase is a URI of the assembly file; going through Uri.LocalPath turns it
            // back into a plain file path with escaped characters such as spaces decoded, which
            // Path.GetDirectoryName needs.
            var uri           = new Uri(this.GetType().Assembly.EscapedCodeBase);
            var directory     = Path.GetDirectoryName(uri.LocalPath);
            // Templates are looked up in a DocumentTemplates folder next to the assembly, not in
            // the working directory.
            var templateDir   = Path.Combine(directory, "DocumentTemplates");

            return Path.Combine(templateDir, filename);
        }

        public Document BuildDocument()
        {
            // A fresh Document is loaded from the template on every call, so repeated exports
            // never see each other's merged data.
            var doc = new Document(this.templateFileName);
            CopyEnvironmentalSummary(doc);
            // Runs last so that fields reading the document properties set during
            // CopyEnvironmentalSummary show the new values rather than those stored in the
            // template.
            doc.UpdateFields();

            return doc;
        }

        private void CopyEnvironmentalSummary(Document doc)
        {
            AsposeWordsUtil util = AsposeWordsUtil.Instance;
            EnvironmentalCalculator calculator = this.environmentCalculator;

            // Null names become empty strings so the document property is always given a string.
            var projectName = string.IsNullOrEmpty(calculator.Project.Name) ? string.Empty : calculator.Project.Name; 
            var scenarioName = string.IsNullOrEmpty(calculator.Scenario.Name) ? string.Empty : calculator.Scenario.Name;
            
            util.SetDocumentProperty(doc, "_ProjectName", projectName);
            util.SetDocumentProperty(doc, "_ScenarioName", scenarioName);

            // Execute mail merge.
            doc.MailMerge.ExecuteWithRegions(BuildEnvOutputTable(calculator, "Environmentals"));

            // These properties are set after the merge and reach the visible text only through the
            // UpdateFields call in BuildDocument; the same call also draws the charts when the
            // Letter template is used.
            BuildEnvSummaryToDocProperties(calculator, doc);    // Set document properties. Common mail merge data.
            // Formatting must follow the merge, because the heading, total and blank rows it bolds
            // and merges only exist once ExecuteWithRegions has filled the region.
            FormatEnvironmentsTableInDoc(doc, calculator);
        }

        /// <summary>
        /// Turns any zero or negative value into "n/a" so items without a figure show a marker
        /// instead of a number; for example 0 gives "n/a" and 2.5 gives "2.5". Only item rows use
        /// it, while subtotals print real sums, zeros included.
        /// </summary>
        private static string GetEnvironmentalData(decimal value)
        {
            return value > 0 ? value.ToString() : "n/a";
        }

        /// <summary>
        /// Does nothing when the target exists and Util.IsFileLocked reports it locked, so the
        /// caller gets neither an exception nor a file. Document.Save with only a path picks the
        /// output format from the file extension.
        /// </summary>
        public void ExportToWord(string strFilename)
        {
            if (File.Exists(strFilename))
            {
                if (Util.IsFileLocked(strFilename, true))
                    return;
            }

            Document document = BuildDocument();

            document.Save(strFilename);
        }

        /// <summary>
        /// Uses the same locked-file check as ExportToWord; the output is always PDF whatever the
        /// extension.
        /// </summary>
        public void ExportToPDF(string strFilename)
        {
            if (File.Exists(strFilename))
            {
                if (Util.IsFileLocked(strFilename, true))
                    return;
            }

            Document document = BuildDocument();

            // Save as standard PDF.
            PdfSaveOptions saveOptions = new PdfSaveOptions();
            saveOptions.SaveFormat = SaveFormat.Pdf;

            document.Save(strFilename, saveOptions);
        }

        /// <summary>
        /// Flattens the calculator's entries into the row order the template table shows, grouped
        /// by ComponentSite and then by CabinetName in the order GroupBy first meets each key. For
        /// one site with cabinets A and B the rows are: site row, cabinet A row, A items, A total,
        /// blank, cabinet B row, B items, B total, site total. tableName must match the merge
        /// region name in the template.
        /// </summary>
        public static DataTable BuildEnvOutputTable(EnvironmentalCalculator calculator, string tableName)
        {
            Collection<EnvironmentalReport> environmentals = new Collection<EnvironmentalReport>();     // Table to report environmentals in doc
            // Counted up front so the last site can be recognised and gets no trailing blank
            // separator.
            int sitesCount = calculator.Environmentals.GroupBy(g => g.ComponentSite).Count();  
            int siteCounter = 0;

            calculator.Environmentals.GroupBy(g => g.ComponentSite).ToList().ForEach(siteGroup => 
            {
                // Skip creating a group row if there is no site key name
                siteCounter++;
                // An empty or null site key gives neither a site row nor a site subtotal, since
                // both helpers return early on an empty key, but its cabinets and items are still
                // listed.
                string siteKeyName = string.IsNullOrEmpty(siteGroup.Key) ? string.Empty : siteGroup.Key;
                AddGroupRowForSiteOrCabinet(calculator, environmentals, siteKeyName, 0, false);             // Site row

                // Counts cabinets within this site only; it decides the blank rows between
                // cabinets, so none follows the last one.
                int cabinetsCount = siteGroup.GroupBy(g => g.CabinetName).Count();    
                int cabinetCounter = 0;

                siteGroup.ToList().GroupBy(g => g.CabinetName).ToList().ForEach(cabinetGroup =>
                {
                    string cabinetKeyName = cabinetGroup.Key; 
                    cabinetCounter++;
                    // A null or empty cabinet name likewise gives no cabinet row and no cabinet
                    // subtotal, while its items are still added under the site.
                    AddGroupRowForSiteOrCabinet(calculator, environmentals, cabinetKeyName, cabinetGroup.ToList().First().CabinetWeightInSelectedUnit, true);                      // Cabinet row

                    foreach (Environmental item in cabinetGroup)
                    {
                        // Numeric figures become strings here so "n/a" can share a column with
                        // numbers; ComponentId, Component, ControllerCount and Quantity are copied
                        // as they are.
                        EnvironmentalReport reportItem = new EnvironmentalReport();
                        reportItem.ComponentId = item.ComponentId;
                        reportItem.Component = item.Component;
                        reportItem.ControllerCount = item.ControllerCount;
                        reportItem.Quantity = item.Quantity;
                        reportItem.Amps = GetEnvironmentalData(item.Amps);
                        reportItem.Watts = GetEnvironmentalData(item.Watts);
                        reportItem.VA = GetEnvironmentalData(item.VA);
                        reportItem.RackUnits = GetEnvironmentalData(item.RackUnits);
                        reportItem.Outlets = GetEnvironmentalData(item.Outlets);
                        reportItem.BTU = GetEnvironmentalData(item.BTU);
                        reportItem.Weight = GetEnvironmentalData(item.Weight);
                        reportItem.KilowattsPerYear = GetEnvironmentalData(item.KiloWattsPerYear);
                        environmentals.Add(reportItem);
                    }

                    // The cabinet subtotal is added before the separator so it stays attached to
                    // that cabinet's rows.
                    AddSubTotalRowForGroup(calculator, environmentals, cabinetGroup);  // Subtotal row

                    if (cabinetCounter < cabinetsCount)
                        AddBlankRowAsSeparator(environmentals);      // Blank row
                });

                // The site subtotal sums every entry of the site across all its cabinets and
                // follows the last cabinet's subtotal directly, with no blank row between them.
                AddSubTotalRowForGroup(calculator, environmentals, siteGroup);  // Subtotal row

                if (siteCounter < sitesCount)
                    AddBlankRowAsSeparator(environmentals);      // Blank row
            });

            return Util.ToDataTable(environmentals, tableName);
        }

        /// <summary>
        /// Appends one "Total (key)" row summing the group's entries; it serves both cabinet and
        /// site groups, since both are IGrouping&lt;string, Environmental&gt;. An empty key gives
        /// no total row.
        /// </summary>
        private static void AddSubTotalRowForGroup(EnvironmentalCalculator calculator, Collection<EnvironmentalReport> environmentals, IGrouping<string, Environmental> group)
        {
            if (string.IsNullOrEmpty(group.Key))
                return;

            // The cabinet count for the group's entries scales both the added cabinet weight and
            // the weight limit below, so a site spanning several cabinets is compared with several
            // cabinets' capacity.
            var cabinetNumbers = calculator.GetCabinetsCount(group.ToList());
            // Without a model or preferred cabinet the totals are plain sums; with one, Amps,
            // RackUnits, Outlets and Weight read "used / limit".
            var cabinetInfo = calculator.Model != null ? calculator.Model.PreferredCabinet : null;

            EnvironmentalReport totalItem = new EnvironmentalReport();
            totalItem.Component = "Total (" + group.Key + ")";
            totalItem.ControllerCount = group.Select(row => row.ControllerCount).Sum();
            totalItem.Quantity = group.Select(row => row.Quantity).Sum();
            // "#0.00" always keeps at least one integer digit and two decimals: 0 gives "0.00" and
            // 1234.567 gives "1234.57".
            totalItem.Watts = group.Select(row => row.Watts).Sum().ToString("#0.00");
            totalItem.VA = group.Select(row => row.VA).Sum().ToString("#0.00");
            totalItem.BTU = group.Select(row => row.BTU).Sum().ToString("#0.00");
            totalItem.KilowattsPerYear = group.Select(row => row.KiloWattsPerYear).Sum().ToString("#0.00");
            if (cabinetInfo == null)
            {
                totalItem.Amps = group.Select(row => row.Amps).Sum().ToString("#0.00");
                // Rack units and outlets use "#0", so they are rounded to whole numbers.
                totalItem.RackUnits = group.Select(row => row.RackUnits).Sum().ToString("#0");
                totalItem.Outlets = group.Select(row => row.Outlets).Sum().ToString("#0");
                totalItem.Weight = group.Select(row => row.Weight).Sum().ToString("#0.00");
            }
            else {
                // The Amps, RackUnits and Outlets limits are one cabinet's values, not multiplied
                // by the cabinet count as the weight limit is.
                totalItem.Amps = group.Select(row => row.Amps).Sum().ToString("#0.00") + " / " + cabinetInfo.Amps.ToString("#0.00");
                totalItem.RackUnits = (totalItem.RackUnits = group.Select(row => row.RackUnits).Sum().ToString("#0")) + " / " +  cabinetInfo.RackUnits;
                totalItem.Outlets = group.Select(row => row.Outlets).Sum().ToString("#0") + " / " + cabinetInfo.Outlets.ToString("#0");
                // Weight adds the cabinets' own weight to the items. Example: items summing to
                // 120, a cabinet weight of 50, a max weight of 1000 and a cabinet count of 2 give
                // 120 + 50 × 2 = 220 against 1000 × 2, shown as "220.00 / 2000.00". Both cabinet
                // figures come from the group's first entry.
                totalItem.Weight = (group.Select(row => row.Weight).Sum() + group.First().CabinetWeightInSelectedUnit * cabinetNumbers).ToString("#0.00") + 
                                   " / " + (group.First().CabinetMaxWeightInSelectedUnit * cabinetNumbers).ToString("#0.00");
            }

            environmentals.Add(totalItem);
        }

        /// <summary>
        /// An EnvironmentalReport with every field unset; FormatEnvironmentsTableInDoc later
        /// recognises it by its empty first cell and merges the whole row.
        /// </summary>
        private static void AddBlankRowAsSeparator(Collection<EnvironmentalReport> environmentals)
        {
            environmentals.Add(new EnvironmentalReport());
        }

        /// <summary>
        /// Produces the heading row "Site : name" or "Cabinet : name". The words "Site" and
        /// "Cabinet" are what FormatEnvironmentsTableInDoc matches to bold and merge the row, so
        /// changing them changes that formatting.
        /// </summary>
        private static void AddGroupRowForSiteOrCabinet(EnvironmentalCalculator calculator, Collection<EnvironmentalReport> environmentals, string keyName, decimal weight, bool iscabinet)
        {
            if (string.IsNullOrEmpty(keyName))
                return;

            EnvironmentalReport groupRow = new EnvironmentalReport();
            // A null ComponentId marks the row as a heading rather than an item.
            groupRow.ComponentId = null;
            groupRow.Component = iscabinet ? "Cabinet : " + keyName : "Site : " + keyName;
            // For cabinet rows the weight shown is the passed cabinet weight, formatted "#0.00",
            // and is left empty when that value is zero or less; site rows never show a weight.
            groupRow.Weight = iscabinet && weight > 0 ? weight.ToString("#0.00") : string.Empty;
            environmentals.Add(groupRow);
        }

        /// <summary>
        /// Sets the document properties that the template's fields read; a property change shows in
        /// the text only after the fields are updated.
        /// </summary>
        public static void BuildEnvSummaryToDocProperties(EnvironmentalCalculator calculator, Document doc)
        {	
            // Build summary properties that support MailMerge fields used by template
            AsposeWordsUtil util = AsposeWordsUtil.Instance;
	        util.SetDocumentProperty(doc, "_ResultType",    calculator.ResultType);
	        util.SetDocumentProperty(doc, "_ResultUnit",    calculator.ResultUnit);
	        // LineVoltage is written with default ToString, not with the fixed formats used
	        // elsewhere.
	        util.SetDocumentProperty(doc, "_LineVoltage",   calculator.LineVoltage.ToString());
			
            SetTotalOfEnvironmentData(calculator, doc, util);
            SetCabinetInformation(calculator, doc, util);
            SetCostInformation(calculator, doc, util);

            // OriginalFileName is the path the template was loaded from, so a template file whose
            // name lacks this text gets no charts and its chart bookmarks stay empty.
            if (doc.OriginalFileName.Contains("EnvironmentalsTemplate_en_Letter"))//only generate charts for the Letter template
            {
                GenerateEnvSummaryCharts(calculator, doc);
            }

            // Needs the merge to have run already, otherwise the table search finds no summary
            // table and nothing is changed.
            FormatEnvironmentsTableInDoc(doc, calculator);
        }

        /// <summary>
        /// Finds the merged summary table among all tables in the document, nested ones included,
        /// then sets the unit in the Weight header and turns heading, total and blank rows into
        /// bold or merged rows. Rows are recognised only by the text of their first cell.
        /// </summary>
        private static void FormatEnvironmentsTableInDoc(Document doc, EnvironmentalCalculator calculator)
        {
            // Format the dynamically generated Environmental Summary table (EnvironmentalsTable)
            NodeCollection tables = doc.GetChildNodes(NodeType.Table, true);

            foreach (Table table in tables)
            {
                // Text from GetText ends with the cell end marker, so the Contains and StartsWith
                // checks below still match while an equality check would not.
                string envTableLastHeaderCell = table.FirstRow.LastCell.GetText();

                if (envTableLastHeaderCell.Contains("kWh"))  // The Environmental Summary table is the only table with that header (injected from mailmerge source data) 
                {
                    // Update table column unit type 
                    foreach (Cell cell in table.FirstRow.Cells)
                    {
                        // Only the first run of the header cell's first paragraph is replaced, so
                        // the template header must begin with "Weight" inside that run; a unit
                        // type of "lbs" gives "Weight (lbs)".
                        if (cell.GetText().StartsWith("Weight"))
                            cell.Paragraphs[0].Runs[0].Text = string.Format("Weight ({0})", calculator.GetSelectedResultUnitType);
                    }

                    // Format table rows for Cabinet, Site, Total, can be maximum 3 row per cabinet
                    foreach (Row row in table.Rows)
                    {
                        string rowFirstCellValue = row.FirstCell.GetText();

                        // Any first cell containing these words matches, so an item whose
                        // component name contains "Site", "Cabinet" or "Total" is treated the same
                        // way.
                        if (rowFirstCellValue.Contains("Cabinet") || rowFirstCellValue.Contains("Site") || rowFirstCellValue.Contains("Total"))
                        {
                            SetCellsFontToBold(row);

                            // Cabinet rows keep their last two cells separate, Site rows merge
                            // across the full row, and Total rows stay unmerged so each column
                            // keeps its sum. With 12 cells, a Cabinet row passes 10 and merges
                            // cells 1 to 9 into the first cell.
                            if (!rowFirstCellValue.Contains("Total")) // Merge cells Cabinet, Site row. We need to keep total colume seperate.
                                MergeTableCells(row, row.FirstCell.GetText().Contains("Cabinet") ? row.Cells.Count - 2:row.Cells.Count);
                        }

                        // Strips the "\a" cell end marker and spaces so a blank separator row
                        // tests as empty.
                        if (string.IsNullOrEmpty(rowFirstCellValue.Replace("\a", string.Empty).Trim()))
                            MergeTableCells(row, row.Cells.Count); //empty row as a seperator
                    }
                }
            }
        }

        /// <summary>
        /// Folds cells 1 to indexCount − 1 into the first cell, clearing each one's content first,
        /// so only the first cell's text survives; an indexCount of 1 or less changes nothing.
        /// </summary>
        private static void MergeTableCells(Row row, int indexCount)
        {
            for (int indexCell = 1; indexCell < indexCount; indexCell++)
            {
                row.Cells[indexCell].RemoveAllChildren();
                HorizontallyMergeCells(row.FirstCell, row.Cells[indexCell]);
            }
        }

        private static void SetCellsFontToBold(Row row)
        {
            // Only runs in the first cell are changed; the other cells of the row keep the
            // template's font.
            var paragraph = row.FirstCell.GetChildNodes(NodeType.Run, true);

            foreach (Run p in paragraph)
            {
                Run parentRun = p;
                Font parentRunFontObject = parentRun.Font;

                // Cabinet headings get 10 pt, while Site headings and totals get 11 pt.
                parentRunFontObject.Size = row.FirstCell.GetText().Contains("Cabinet") ? 10:11;
                parentRunFontObject.Bold = true;
            }
        }

        /// <summary>
        /// Word marks a horizontal merge with flags: the first cell is set to First and each
        /// following cell to Previous, and all the cells stay in the row.
        /// </summary>
        private static void HorizontallyMergeCells(Cell cell1, Cell cell2)
        {
            cell1.CellFormat.HorizontalMerge = CellMerge.First;

            // Move the Content from cell2 to cell1.
            foreach (Node n in cell2.ChildNodes)
            {
                cell1.AppendChild(n);
            }

            // Merge cell2 into the previous cell.
            cell2.CellFormat.HorizontalMerge = CellMerge.Previous; 
        }
        
        /// <summary>
        /// Draws three pie charts and, when a cost time frame is chosen, three bar charts of costs
        /// per day, month and year. Each chart goes to a named bookmark that must exist in the
        /// template.
        /// </summary>
        private static void GenerateEnvSummaryCharts(EnvironmentalCalculator calculator, Document doc)
        {
            var builder = new DocumentBuilder(doc);

            // Chart data is built with the same weight unit the table uses.
            BuildEnvSummaryChartSeriesData chartSeriesData = new BuildEnvSummaryChartSeriesData(calculator, calculator.GetSelectedResultUnitType);

            //pie chart
            GeneratePieChart(builder, chartSeriesData.BuildAmpAlloctionsChartSeries(), "Amp Allocations", "AmpAllocationsChart");
            GeneratePieChart(builder, chartSeriesData.BuildRackUnitAllocationsChartSeries(), "Rack Unit Allocations", "RackUnitAllocations");
            GeneratePieChart(builder, chartSeriesData.BuildWeightAllocationsChartSeries(), "Weight Allocations", "WeightAllocationsChart");

            //bar chart
            if (calculator.Timeframe != EnvironmentalCalculator.CostSummaryTimeFrame.Nothing)
            {
                string costUnit = "Operating Cost " + calculator.GetCurrency();
                GenerateBarChart(builder, chartSeriesData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Daily), costUnit, "OperatingCostsInDaysChart");
                GenerateBarChart(builder, chartSeriesData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Monthly), costUnit, "OperatingCostsInMonthsChart");
                GenerateBarChart(builder, chartSeriesData.BuildCostSummaryChartSeries(EnvironmentalCalculator.CostSummaryTimeFrame.Yearly), costUnit, "OperatingCostsInYearsChart");
            }            
        }

        /// <summary>
        /// Builds a RadChart in code only, never shown in a window, with animations turned off.
        /// Value gives the slice size, and ItemName gives both the category and the legend label.
        /// </summary>
        private static void GeneratePieChart(DocumentBuilder builder, List<ChartSeriesItem> chartSeriesData, string chartTitle, string chartBookmark)
        {
            var radChart = new RadChart();
            radChart.BeginInit();
            radChart.DefaultView.ChartArea.EnableAnimations = false;
            radChart.DefaultView.ChartLegendPosition = System.Windows.Controls.Dock.Bottom;
            radChart.DefaultView.ChartTitle.Content = chartTitle;
            radChart.DefaultView.ChartTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // The fixed 300 by 400 size is also the size InsertChartToDocumentAsImage measures the
            // chart at.
            radChart.Width = 300;
            radChart.Height = 400;

            var chartSeriesDefinition = new PieSeriesDefinition();

            var sm = new SeriesMapping();
            sm.SeriesDefinition = chartSeriesDefinition;
            sm.ItemsSource = chartSeriesData;
            sm.SeriesDefinition.LegendDisplayMode = LegendDisplayMode.DataPointLabel;
            sm.ItemMappings.Add(new ItemMapping("Value", DataPointMember.YValue));
            sm.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.XValue));
            sm.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.LegendLabel));

            radChart.SeriesMappings.Add(sm);
            radChart.EndInit();

            InsertChartToDocumentAsImage(builder, chartBookmark, radChart);
        }

        /// <summary>
        /// Same setup as GeneratePieChart but with bars, a replaced bar style and legend labels
        /// taken from ItemLabel instead of ItemName.
        /// </summary>
        private static void GenerateBarChart(DocumentBuilder builder, List<ChartSeriesItem> chartSeriesData, string chartTitle, string chartBookmark)
        {
            var radChart = new RadChart();
            radChart.BeginInit();
            radChart.DefaultView.ChartArea.EnableAnimations = false;
            radChart.DefaultView.ChartLegendPosition = System.Windows.Controls.Dock.Bottom;
            radChart.DefaultView.ChartTitle.Content = chartTitle;
            radChart.DefaultView.ChartTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            radChart.Width = 300;
            radChart.Height = 400;

            var chartSeriesDefinition = new BarSeriesDefinition();

            var sm = new SeriesMapping();
            sm.SeriesDefinition = chartSeriesDefinition;
            // The item style is applied to the series definition before the data source and
            // mappings are attached.
            AddStyleRequiredForBarChart(sm);

            sm.ItemsSource = chartSeriesData;
            sm.SeriesDefinition.LegendDisplayMode = LegendDisplayMode.DataPointLabel;
            sm.ItemMappings.Add(new ItemMapping("Value", DataPointMember.YValue));
            sm.ItemMappings.Add(new ItemMapping("ItemName", DataPointMember.XValue));
            sm.ItemMappings.Add(new ItemMapping("ItemLabel", DataPointMember.LegendLabel));

            radChart.SeriesMappings.Add(sm);
            radChart.EndInit();

            InsertChartToDocumentAsImage(builder, chartBookmark, radChart);
        }

        private static void InsertChartToDocumentAsImage(DocumentBuilder builder, string chartBookmark, RadChart chart)
        {
            // The chart sits in no window, so WPF never lays it out by itself; Measure and Arrange
            // must run before ExportToImage, or the image has no size.
            chart.Measure(new System.Windows.Size(chart.Width, chart.Height));
            chart.Arrange(new System.Windows.Rect(new System.Windows.Point(0, 0), chart.DesiredSize));

            // Save image to memory stream.
            var imageStream = new MemoryStream();

            // The chart is rendered as PNG into memory, and that stream is passed directly to
            // InsertImage.
            chart.ExportToImage(imageStream, new PngBitmapEncoder());

            // Insert stream as image.
            builder.MoveToBookmark(chartBookmark);
            builder.InsertImage(imageStream);
        }

        /// <summary>
        /// Replaces the bar template with a Style parsed from XAML for telerik:Bar: square-cornered
        /// rectangles bound to the item size plus a gradient overlay, keeping the PART_ element
        /// names. The XAML is parsed on every call, and the "as" cast yields null if the result is
        /// not a Style.
        /// </summary>
        private static void AddStyleRequiredForBarChart(SeriesMapping sm)
        {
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

        /// <summary>
        /// Totals use default decimal ToString, so they show whatever precision the calculator
        /// holds, unlike the rounded subtotals in the table; the weight also carries the selected
        /// unit.
        /// </summary>
        private static void SetTotalOfEnvironmentData(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
            util.SetDocumentProperty(doc, "_TotalControllerCount", calculator.TotalControllerCount.ToString());
            util.SetDocumentProperty(doc, "_TotalAmps", calculator.TotalAmps.ToString());
            util.SetDocumentProperty(doc, "_TotalWatts", calculator.TotalWatts.ToString());
            util.SetDocumentProperty(doc, "_TotalVA", calculator.TotalVA.ToString());
            util.SetDocumentProperty(doc, "_TotalRU", calculator.TotalRackUnits.ToString());
            util.SetDocumentProperty(doc, "_TotalOutlets", calculator.TotalOutlets.ToString());
            util.SetDocumentProperty(doc, "_TotalBTU", calculator.TotalBTU.ToString());
            util.SetDocumentProperty(doc, "_TotalWeight", string.Format("{0} {1}",calculator.TotalWeight, calculator.GetSelectedResultUnitType));
            util.SetDocumentProperty(doc, "_TotalQuantity", calculator.TotalQuantity.ToString());
            util.SetDocumentProperty(doc, "_TotalKilowattsPerYear", calculator.TotalKilowattsPerYear.ToString());
        }

        /// <summary>
        /// When no cabinet model is set, every cabinet property is set to an empty string, so the
        /// template's cabinet fields come out blank instead of keeping template values.
        /// </summary>
        private static void SetCabinetInformation(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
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
                var cabinet = calculator.Model.PreferredCabinet.CabinetModel;

                // The vendor is a fixed literal, not read from the cabinet model.
                util.SetDocumentProperty(doc, "_CabinetVendor", "GaldaLor");
                util.SetDocumentProperty(doc, "_CabinetType", cabinet.CabinetName);
                // "#.00" drops a zero integer part: 0 gives ".00" and 0.5 gives ".50".
                util.SetDocumentProperty(doc, "_CabinetAmps", cabinet.PDUMaxAmps.ToString("#.00"));
                util.SetDocumentProperty(doc, "_CabinetVolts", cabinet.PDULineVoltageDisplay.ToString("#.00"));
                util.SetDocumentProperty(doc, "_CabinetRackUnits", cabinet.RackUnits.ToString());
                util.SetDocumentProperty(doc, "_CabinetOutlets", cabinet.PDUOutlets.ToString());
                // Cabinet weights come from the calculator's first entry, so at least one
                // Environmental entry must exist here.
                util.SetDocumentProperty(doc, "_CabinetWeight", string.Format("{0} {1}",calculator.Environmentals.First().CabinetWeightInSelectedUnit.ToString("#.00"), calculator.GetSelectedResultUnitType));
                util.SetDocumentProperty(doc, "_CabinetMaxWeight", string.Format("{0} {1}",calculator.Environmentals.First().CabinetMaxWeightInSelectedUnit.ToString("#.00"), calculator.GetSelectedResultUnitType));
            }
        }

        /// <summary>
        /// Writes the power price, the time frame and numbered cost label and value pairs; with
        /// time frame None it returns before setting any of them.
        /// </summary>
        private static void SetCostInformation(EnvironmentalCalculator calculator, Document doc, AsposeWordsUtil util)
        {
            if (calculator.Timeframe == EnvironmentalCalculator.CostSummaryTimeFrame.Nothing)
                return;

            string currencyType = calculator.CurrencyType;
            // CurrencyType must contain a space and a "(": the text before the first space becomes
            // the symbol, and everything from the first "(" on becomes the code, so "S Name
            // (CODE)" gives "S" and "(CODE)". If either character is absent, Substring throws.
            string symbol = currencyType.Substring(0, currencyType.IndexOf(" "));
            string code = currencyType.Substring(currencyType.IndexOf("("));
            util.SetDocumentProperty(doc, "_PowerCost", symbol + calculator.PowerCostPerKWH + " " + code);
            util.SetDocumentProperty(doc, "_TimeFrame", calculator.Timeframe.ToString());

            // Get cost calculation
            Dictionary<int, decimal> costCalculations = calculator.CalculateCostBasedOnTimeFrame();
            string durationUsedForCostingBasedOnTimeFrame = calculator.DurationUsedForCostingBasedOnTimeFrame();
            int i = 1;
            // Entries become _CostLabel1/_CostValue1, _CostLabel2/_CostValue2 and so on in
            // dictionary enumeration order; the template needs a field for each number to show it.
            // A label joins the key and the duration text, so key 7 with text D gives "7 D".
            foreach (var avg in costCalculations)
            {
                util.SetDocumentProperty(doc, "_CostLabel" + i.ToString(), avg.Key + " " + durationUsedForCostingBasedOnTimeFrame);
                util.SetDocumentProperty(doc, "_CostValue" + i.ToString(), symbol + avg.Value.ToString("0.00"));
                i++;
            }
        }
    }
}
