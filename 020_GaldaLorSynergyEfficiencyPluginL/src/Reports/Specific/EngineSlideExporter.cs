/*
 * Turns an EfficiencyEngine into a slide presentation by loading a template and filling its tagged
 * placeholders. BuildPresentation merges the report titles into the substitutions and loads the
 * template. It then clones the tagged chart slide once per automatic series factory, renders a
 * chart into each clone's picture frame, and removes the template slide. After that it fills the
 * savings, assumptions, use case list and hardware slides, and adds a summary and a detail slide
 * per use case. Every slide is found by a tag string, so each tag must be present in the template
 * or First() throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;
using Dundas.Charting.WinControl;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core;
using Dundas.Charting.Utilities;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Properties;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    /// <summary>
    /// Provides export ability of an EfficienyEngine to and Aspose.Slides.Presentation.
    /// </summary>
    public class EngineSlideExporter : SlideExporter
    {
        /// <summary>
        /// Create a new Engine slide exporter.
        /// </summary>
        /// <param name="engine">The EfficiencyEngine to report.</param>
        /// <param name="templateFileName">The path to the presentation template.</param>
        /// <param name="substitutions">Any global replacements you want to perform on the template.</param>
        public EngineSlideExporter(EfficiencyEngine engine, string templateFileName, SlideSubstitutions substitutions)
            : base(templateFileName, substitutions)
        {
            // Kept for the whole export; every fill method reads its use cases, options and
            // results from this engine.
            EfficiencyEngine = engine;
        }

        /// <summary>
        /// The EfficiencyEngine using this exporter.
        /// </summary>
        public EfficiencyEngine EfficiencyEngine { get; private set; }

        /// <summary>
        /// Build a presentation for the Engine.
        /// </summary>
        public override Presentation BuildPresentation()
        {
            // The title tags are merged into the exporter's substitutions before
            // LoadTemplateAndSubstituteVariables runs on the next step.
            var globalSubstitutions = Substitutions;
            globalSubstitutions.UpdateWith(new SlideSubstitutions
                {
                    { "<_ReportTitle>", "Storage Efficiency Proposer Report" },
                    { "<_GraphsSectionTitle>", "Graphs" },
                    { "<_ThankYouTitle>", "Thank you." }
                });

            Presentation presentation = LoadTemplateAndSubstituteVariables();

            // The slide holding <_ChartName> serves only as a pattern; it is cloned for each chart
            // and removed once the loop ends.
            Slide chartTemplateSlide = presentation.FindSlidesContainingText("<_ChartName>").First();
            // Factories come sorted by ISeriesFactoryComparer, so that comparer decides the order
            // of the chart slides.
            foreach (ISeriesFactory seriesFactory in SeriesFactoryFinder.FindSortedAutomaticSeriesFactories())
            {
                Slide slide = presentation.CloneSlide(chartTemplateSlide, chartTemplateSlide.SlidePosition);
                // The chart image goes into the first picture frame of the clone, and that frame's
                // bitmap size sets the chart size, so the picture fills the frame exactly.
                PictureFrame pictureFrame = slide.GetPictureFrames().First();

                Chart chart = MakeChart(pictureFrame.GetBitmapSize(), seriesFactory.Title);
                chart.Series.Clear();
                EfficiencySpecificChartHelper.LoadViaSeriesFactory(chart, seriesFactory, EfficiencyEngine);
                chart.Series.ApplyGaldaLorColors();
                new ChartDataTableHelper(chart);

                // The rendered bitmap is registered with the presentation, and the frame is
                // pointed at the returned id; without this step the frame keeps the template's
                // picture.
                var bitmap = chart.RenderBitmap(chart.Size);
                int picId = presentation.Pictures.Add(new Picture(presentation, bitmap));
                pictureFrame.PictureId = picId;
                bitmap.Dispose();
                chart.Dispose();

                Slide slideFilledChart = slide;
                var substitution = new SlideSubstitutions
                    {
                        { "<_ChartName>", seriesFactory.Name }
                    };
                // Replaces the tag on this clone only; the template slide still holds
                // <_ChartName>, so the next iteration can find it.
                slideFilledChart.SubstituteVariables(substitution);
            }
            // Removed only after every factory has been cloned from it, so that no empty chart
            // slide is left in the deck.
            presentation.Slides.Remove(chartTemplateSlide);

            // These steps run after the chart loop, and each finds its own slide by a tag
            // different from <_ChartName>.
            FillHighLevelStorageSavingsSlide(presentation);
            FillOptionDetailsSlide(presentation);
            FillUseCaseListSlide(presentation);
            AddUseCaseSlides(presentation);
            FillGaldaLorHardwareSlide(presentation);
            return presentation;
        }

        /// <summary>
        /// Create a chart with a consistent look.
        /// </summary>
        /// <param name="size">The size of the chart.</param>
        /// <param name="title">The title for the chart.</param>
        public Chart MakeChart(System.Drawing.Size size, string title)
        {
            // Builds a fresh chart with one area and one legend, both named Default, and a
            // left-aligned bold blue title; callers then clear and reload its series.
            var chartArea1 = new ChartArea();
            var legend1 = new Legend();
            var title1 = new Title();
            var chart1 = new Chart();

            ((System.ComponentModel.ISupportInitialize)(chart1)).BeginInit();
            chart1.Size = size;
            // X-axis labels use N0, whole numbers with group separators, so a year value such as 3
            // shows as "3".
            chartArea1.AxisX.LabelStyle.Format = "N0";
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.Name = "Default";
            chart1.ChartAreas.Add(chartArea1);
            legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            legend1.EquallySpacedItems = true;
            legend1.MaxAutoSize = 100F;
            legend1.Name = "Default";
            chart1.Legends.Add(legend1);
            chart1.Name = "chart1";
            // The custom palette is taken from the same colour sequence that ApplyGaldaLorColors
            // uses for series.
            chart1.PaletteCustomColors = ChartHelper.YieldGaldaLorColors().ToArray();

            title1.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title1.Color = System.Drawing.Color.FromArgb(0x00, 0x67, 0xc5);
            title1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            title1.Name = "Title1";
            title1.Text = title;
            chart1.Titles.Add(title1);
            ((System.ComponentModel.ISupportInitialize)(chart1)).EndInit();

            return chart1;
        }

        /// <summary>
        /// Given a SimpleTable, create a 'Title: Value' string for all rows with header,value. 
        /// </summary>
        /// <param name="table">The table to work with.</param>
        public IEnumerable<string> MakeHeaderStyleBullets(SimpleTable table)
        {
            // Only rows with exactly two cells become bullets; for example, the row ["Nominal
            // size", "10"] gives "Nominal size: 10", while one-cell or three-cell rows are
            // dropped.
            return table.Where(row => row.Length == 2).Select(row => string.Format("{0}: {1}", row[0], row[1]));
        }

        /// <summary>
        /// Puts one bullet per use case name under &lt;_UseCaseName&gt;, in the engine's order,
        /// then replaces the title tag with "Use Cases".
        /// </summary>
        private Slide FillUseCaseListSlide(Presentation ppt)
        {
            const string titleTag = "<_UseCaseList>";
            const string bulletTag = "<_UseCaseName>";
            var slide = ppt.FindSlidesContainingText(titleTag).First();

            var names = EfficiencyEngine.UseCases.Select(u => u.Name);
            slide.SetBullets(bulletTag, names.ToList());

            const string titleText = "Use Cases";
            slide.SubstituteVariables(new SlideSubstitutions(titleTag, titleText));

            return slide;
        }

        /// <summary>
        /// Both templates are looked up before the loop, because the clones carry the same tags and
        /// would match a later search too.
        /// </summary>
        private void AddUseCaseSlides(Presentation ppt)
        {
            const string titleTag = "<_UseCaseSummary>";
            Slide summaryTemplateSlide = ppt.FindSlidesContainingText(titleTag).First();

            const string titleTag2 = "<_UseCaseDetails>";
            Slide detailTemplateSlide = ppt.FindSlidesContainingText(titleTag2).First();
            // Each use case gets a summary slide followed by its detail slide, both cloned at
            // their template's position.
            foreach (var useCase in EfficiencyEngine.UseCases)
            {
                AddUseCaseSummarySlide(ppt, summaryTemplateSlide, useCase);
                AddUseCaseDetailSlide(ppt, detailTemplateSlide, useCase);
            }

            // The templates are removed only after all use cases are done; an engine with no use
            // cases therefore leaves neither slide in the deck.
            ppt.Slides.Remove(summaryTemplateSlide);
            ppt.Slides.Remove(detailTemplateSlide);
        }

        private Slide AddUseCaseSummarySlide(Presentation ppt, Slide template, IUseCase useCase)
        {
            var slide = ppt.CloneSlide(template, template.SlidePosition);

            // Turns the snapshot and SnapVault flags into the localized Yes and No strings.
            Func<bool, string> yesNo = b => b ? Resources.Option_Yes : Resources.Option_No ;

            // Four fixed rows of label and value; the nominal size is formatted through
            // UseCaseDetailsSlide_SizeFormat from NominalSize_TiB.
            var details = new SimpleTable
                {
                    new[] { Resources.UseCaseDetailsSlide_NominalSize, string.Format(Resources.UseCaseDetailsSlide_SizeFormat, useCase.NominalSize_TiB) },
                    new[] { Resources.UseCaseDetailsSlide_SnapShotsEnabled, yesNo(useCase.WorkloadProvisioningOptions.GaldaLor_SnapshotsEnabled) },
                    new[] { Resources.UseCaseDetailsSlide_SnapVaultEnabled, yesNo(useCase.WorkloadProvisioningOptions.GaldaLor_SnapVaultEnabled) },
                    new[] { Resources.UseCaseDetailsSlide_SnapVaultMirrored, yesNo(useCase.WorkloadProvisioningOptions.GaldaLor_SnapVaultMirrored) },
                };
            slide.SetTableContents("<_UseCaseDetailsTable>", details);

            Slide slideComplete = slide;
            {
                var substitutions = new SlideSubstitutions
                {
                    { "<_UseCaseSummary>", "Summary" },
                    { "<_UseCaseName>", useCase.Name },
                };
                // The clone's title tag becomes "Summary", and every <_UseCaseName> is replaced by
                // this use case's name.
                slideComplete.SubstituteVariables(substitutions);
                return slide;
            }
        }

        private Slide AddUseCaseDetailSlide(Presentation ppt, Slide template, IUseCase useCase)
        {
            var slide = ppt.CloneSlide(template, template.SlidePosition);

            // Use case properties are read with the flag set to false, and provisioning options
            // with it set to true; only rows with two cells survive MakeHeaderStyleBullets.
            slide.SetBullets("<_UseCaseOptions>", MakeHeaderStyleBullets(SimpleTable.BuildFromProperties(useCase, false)).ToList());
            slide.SetBullets("<_ProvisioningOptions>", MakeHeaderStyleBullets(SimpleTable.BuildFromProperties(useCase.WorkloadProvisioningOptions, true)).ToList());

            Slide slideComplete = slide;
            var substitutions = new SlideSubstitutions
                {
                    { "<_UseCaseDetails>", "Details" },
                    { "<_UseCaseName>", useCase.Name },
                };
            slideComplete.SubstituteVariables(substitutions);
            return slide;
        }

        private void FillGaldaLorHardwareSlide(Presentation p)
        {
            // Uses the results for year 3, which matches the "(EOY3)" in the slide title.
            var results = EfficiencyEngine.GetResultsForYearForGaldaLor(3);
            // The describer turns the hardware of all sites into bullet strings for the slide.
            var versusHardwareLogger = new SiteHardwareDescriber(results.SiteHardwareForAllSites);
            var siteInfoBullets = versusHardwareLogger.Bullets;

            var titleSlide = p.FindSlidesContainingText("<_GaldaLorHardwareTitle>").First();
            titleSlide.SubstituteVariables(new SlideSubstitutions("<_GaldaLorHardwareTitle>", "GaldaLor Hardware (EOY3)"));
            titleSlide.SetBullets("<_GaldaLorHardwareBullets>", siteInfoBullets);
        }

        private void FillHighLevelStorageSavingsSlide(Presentation p)
        {
            // A fixed 600 by 450 size is used, because these charts are built only to read their
            // values and are never rendered.
            var size = new System.Drawing.Size(600, 450);

            // Create a bunch of charts to get their values.
            MakeChart(size, new FourYearCoolingRequirement()).Dispose();
            MakeChart(size, new FourYearDiskRole()).Dispose();
            MakeChart(size, new YearOneDiskRole()).Dispose();
            var diskTypeChart = MakeChart(size, new FourYearDiskType());
            if (EfficiencyEngine.Options != null) MakeChart(size, new FourYearCostOfEnvironment(EfficiencyEngine.Options.CostBasis.CurrencyDisplayStr)).Dispose();
            var rackSpaceChart = MakeChart(size, new FourYearRackSpaceRequirement());
            var shelfCountChart = MakeChart(size, new FourYearShelfCount());
            var storageSystemChart = MakeChart(size, new FourYearStorageSystemCount());

            // Fill in our bullet points.
            var slide = p.FindSlidesContainingText("<_3YearDriveSavings>").First();
            // Each tag gets the year-3 difference between the unoptimized and optimized series of
            // its chart, formatted as a whole number.
            slide.SubstituteVariables(new SlideSubstitutions("<_3YearDriveSavings>", Get3YearSavingsValue(diskTypeChart)));
            slide.SubstituteVariables(new SlideSubstitutions("<_3YearShelfSavings>", Get3YearSavingsValue(shelfCountChart)));
            slide.SubstituteVariables(new SlideSubstitutions("<_3YearStorageSystemSavings>", Get3YearSavingsValue(storageSystemChart)));
            slide.SubstituteVariables(new SlideSubstitutions("<_3YearRackSavings>", Get3YearSavingsValue(rackSpaceChart)));
            diskTypeChart.Dispose();
            rackSpaceChart.Dispose();
            shelfCountChart.Dispose();
            storageSystemChart.Dispose();
        }

        /// <summary>
        /// Formats with N0, which rounds to a whole number and adds group separators; for example,
        /// 1234.6 becomes "1,235" in an en-US culture.
        /// </summary>
        private string Get3YearSavingsValue(Chart chart)
        {
            double savings = Get3YearSavings(chart);
            return string.Format("{0:N0}", savings);
        }

        /// <summary>
        /// Reads the point at index 3, the fourth point, of every series, so each series needs at
        /// least four points. A series whose name contains "un-opt" (case-sensitive) adds to the
        /// unoptimized sum, and every other series adds to the optimized sum. For example, "Drives
        /// un-opt" = 120 and "Drives" = 80 give 120 - 80 = 40. With fewer than two series, the
        /// result is 0.
        /// </summary>
        private double Get3YearSavings(Chart chart)
        {
            double savings = 0;

            if( chart.Series.Count >= 2)
            {
                double sumOfOptimized = 0;
                double sumOfUnOptimized = 0;

                for (int i = 0; i < chart.Series.Count; i++)
                {
                    double y = chart.Series[i].Points[3].YValues[0];

                    if (chart.Series[i].Name.IndexOf("un-opt") >= 0)
                        sumOfUnOptimized += y;
                    else
                        sumOfOptimized += y;
                }

                savings = sumOfUnOptimized - sumOfOptimized;
            }
            return savings;
        }

        /// <summary>
        /// Runs the same steps as the chart loop in BuildPresentation: build the styled chart,
        /// clear its series, load them from the factory, then colour them.
        /// </summary>
        private Chart MakeChart(System.Drawing.Size size, ISeriesFactory factory)
        {
            Chart chart = MakeChart(size, factory.Title);
            chart.Series.Clear();
            EfficiencySpecificChartHelper.LoadViaSeriesFactory(chart, factory, EfficiencyEngine);
            chart.Series.ApplyGaldaLorColors();
            new ChartDataTableHelper(chart);
            return chart;
        }

        private void FillOptionDetailsSlide(Presentation p)
        {
            var slide = p.FindSlidesContainingText("<_OperatingExpensesAssumptions>").First();
            slide.SubstituteVariables(new SlideSubstitutions("<_OperatingExpensesAssumptions>", "Operating Expenses Assumptions"));

            // When Options is null, the <_OptionsDetails> table is left as it is in the template;
            // only the heading tag is replaced.
            if (EfficiencyEngine.Options != null)
            {
                SimpleTable details = SimpleTable.BuildFromProperties(EfficiencyEngine.Options, false);
                slide.SetTableContents("<_OptionsDetails>", details);
            }
        }
    }
}
