/*
 * Turns the environmental summary held by an EnvironmentalSummaryViewModel into a Word or PDF
 * file, or into a print preview. Both paths build the document with ExportEnvDocumentEngine from
 * the view model's EnvironmentCalculator and the same Letter template. Each public action logs a
 * report-generated metric tagged with its report type before doing its work.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
    using GaldaLor.Synergy.Reports.Util;
    using GaldaLor.Synergy.Reports.DocumentGenerator;
    using Microsoft.Win32;
    using Aspose.Words;
    using com.galdalor.pelnevan.synergy.plugin.util.aspose;
    using GaldaLor.Synergy.Metrics;

    public class ExportEnvironmentDataToFile
    {
        private EnvironmentalSummaryViewModel environmentalSummaryViewModel;

        public ExportEnvironmentDataToFile(EnvironmentalSummaryViewModel environmentalSummaryViewModel)
        {
            this.environmentalSummaryViewModel = environmentalSummaryViewModel;
        }
        public void ExportDataToFile()
        {
            // The metric is logged before the dialog opens, so an export the user cancels is still
            // counted.
            this.LogReportGeneratedMetric(ReportGeneratedMetric.ReportType.EXPORT);
            SaveFileDialog _fileDialog = new SaveFileDialog();
            _fileDialog.Title = "Export to File...";
            _fileDialog.Filter = "Word document (*.doc)|*.doc|PDF (*.pdf)|*.pdf";
            bool? dialogResult = _fileDialog.ShowDialog();
            // GetValueOrDefault is true only when the dialog returned true; a cancel gives false
            // or null, and then no file is written.
            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
            {
                // FilterIndex is 1-based and follows the order of entries in Filter: 1 is Word, 2
                // is PDF.
                switch (_fileDialog.FilterIndex)
                {
                    case 1:
                        ExportEnvDocumentEngine envWordExporter = new ExportEnvDocumentEngine(environmentalSummaryViewModel.EnvironmentCalculator, "EnvironmentalsTemplate_en_Letter.doc");
                        envWordExporter.ExportToWord(_fileDialog.FileName);
                        break;
                    case 2:
                        // The PDF path uses the same .doc template; only the output call differs
                        // from the Word case.
                        ExportEnvDocumentEngine envPDFExporter = new ExportEnvDocumentEngine(environmentalSummaryViewModel.EnvironmentCalculator, "EnvironmentalsTemplate_en_Letter.doc");
                        envPDFExporter.ExportToPDF(_fileDialog.FileName);
                        break;
                    default:
                        break;
                }
            }
        }

        public void Print()
        {
            this.LogReportGeneratedMetric(ReportGeneratedMetric.ReportType.PRINT);
            ExportEnvDocumentEngine envWordExporter = new ExportEnvDocumentEngine(environmentalSummaryViewModel.EnvironmentCalculator, "EnvironmentalsTemplate_en_Letter.doc");
            // Print writes no file: the document is built in memory and passed straight to the
            // print preview.
            Document wordOutputDoc = envWordExporter.BuildDocument();
            AsposeWordsUtil.Instance.ShowPrintPreview(wordOutputDoc, "Environmental Summary");
        }

        private bool LogReportGeneratedMetric(ReportGeneratedMetric.ReportType reportType)
        {
            // Records the metric against the calculator's Model under a fixed application
            // identifier.
            return Util.LogReportGenerated(reportType, this.environmentalSummaryViewModel.EnvironmentCalculator.Model, "com.galdalor.pelnevan.synergy.SynergyApp");
        }
    }
}
