/*
 * Builds a report from the gathered scenario data on a fixed Word template and either writes it to
 * a Word or PDF file the user picks or opens it in a print preview. Both public methods first log
 * a report-generated metric whose flags come from the plugin's scenario storage systems, then pass
 * the same gatherer and template to EngineWordExporter.
 */
using System.Linq;
using Microsoft.Win32;
using GaldaLor.Synergy.QuickPlatformSelector.Reports;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.QuickPlatformSelector
{
    // 
    // 5.3 Save Scenario - Export/Print (single storage bundle relationships)
    // 
    public class ExportPluginDataToFile
    {
        /// <summary>
        /// Supplies the scenario's storage systems and the Id sent with each logged metric.
        /// </summary>
        private QuickPlatformSelectorPlugin myPlugin2;

        public ExportPluginDataToFile(QuickPlatformSelectorPlugin plugin)
        {
            this.myPlugin2 = plugin;
        }

        // 
        // Exports the gathered information to a Word or PDF file chosen by the user.
        // 
        public void ExportDataToFile(IGatheredEverything gatherer)
        {
            // Logged before the dialog opens, so the metric is recorded even when the user
            // cancels.
            this.LogReportGeneratedMetric(ReportGeneratedMetric.ReportType.QuickPlatformSelector);

            var dialog = new SaveFileDialog();
            dialog.Title = "Export to File...";
            dialog.Filter = "Word document (*.doc)|*.doc|PDF (*.pdf)|*.pdf";

            // ShowDialog returns a nullable bool, and export runs only when it holds true;
            // cancelling leaves nothing written.
            var result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // FilterIndex is one-based and follows the order of the filter pairs, so 1 is the
                // .doc entry and 2 the .pdf entry; reordering the filter string means these cases
                // must change too.
                switch (dialog.FilterIndex)
                {
                    case 1 :
                        EngineWordExporter exporter = new EngineWordExporter(gatherer, "QPSOutputTemplate.doc");
                        exporter.ExportToWord(dialog.FileName);
                        break;
                    case 2:
                        EngineWordExporter exporterPdf = new EngineWordExporter(gatherer, "QPSOutputTemplate.doc");
                        exporterPdf.ExportToPDF(dialog.FileName);
                        break;
                    default : // Unknown case, do nothing
                        break;
                }           
            }
        }

        // Print the constructed document 
        public void Print(IGatheredEverything gatherer)
        {
            this.LogReportGeneratedMetric(ReportGeneratedMetric.ReportType.QPSPrint);
            EngineWordExporter exporter = new EngineWordExporter(gatherer, "QPSOutputTemplate.doc");
            
            // The document is built in memory only and handed to the preview, with no file
            // written.
            var doc = exporter.BuildDocument();
            
            AsposeWordsUtil.Instance.ShowPrintPreview(doc, "Quick Platform Selector");
        }


        /// <summary>
        /// Log the QPS report generated metric.
        /// </summary>
        /// <param name="reportType">The report type.</param>
        private bool LogReportGeneratedMetric(ReportGeneratedMetric.ReportType reportType)
        {
            // Each flag below is found with Any, so an empty list of systems gives false for all
            // four.
            var systems = myPlugin2.ScenarioModel.StorageSystems;

            bool hasCModePlatform      = systems.Any(s => s.IsCMode);
            bool hasHwAssistPlatform   = systems.Any(s => s.IsCMode);
            bool hasImportedPlatform   = systems.Any(s => s.IsImported);
            bool hasNonImportedPlatform= systems.Any(s => !s.IsImported);

            // The result of Log is returned, though neither caller here uses it.
            return ReportGeneratedMetric.Log(reportType, hasCModePlatform, hasHwAssistPlatform, hasImportedPlatform, hasNonImportedPlatform, ExtendsModel.GetProductLinesString(systems), myPlugin2.Id);
        }
 
    }
}
