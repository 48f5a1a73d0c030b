/*
 * Turns the scenario model and project into a document through ExportDocumentEngine, then saves it
 * as Word or PDF, or shows it in a print preview. Both public methods first report plugin use to
 * the plugin owner with the model's metrics composition string. Only Print also logs a
 * report-generated metric. The model and project are fixed at construction, and every call builds
 * its own engine from them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.PluginBehavior;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using com.galdalor.pelnevan.synergy.plugin.util;
using Aspose.Words.Saving;
using Microsoft.Win32;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.Reports
{
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    /// <summary>
    /// Export requirement data to a file
    /// </summary>
    public class ExportRequirementDataToFile
    {
        #region Fields
        /// <summary>
        /// RWB scenario model
        /// </summary>
        private ScenarioModel model;

        /// <summary>
        /// MP project
        /// </summary>
        private Project project;
        #endregion

        #region Constructor        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">RWB scenario model</param>
        /// <param name="project">MP project</param>
        public ExportRequirementDataToFile(ScenarioModel model, Project project)
        {
            // Both references are kept as given and read later by each export or print call, so
            // changes to the model in the meantime show up in the output.
            this.model = model;
            this.project = project;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Export data into a file
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="The plugin catches all exceptions thrown to avoid crashing the plugin container")]
        public void ExportDataToFile()
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // Exits from here if user cancels file export
            dialog.Title = "Export to File...";
            // Pairs are description and pattern separated by "|", which gives two entries: Word
            // first and PDF second.
            dialog.Filter = "Word document (*.doc)|*.doc|PDF (*.pdf)|*.pdf";

            // ShowDialog returns a nullable bool, so comparing to true treats both false and null
            // as a cancel.
            if (dialog.ShowDialog() == true)
            {
                // FilterIndex is 1-based, so 1 is the Word entry and 2 is the PDF entry, as laid
                // out in the filter string.
                switch (dialog.FilterIndex)
                {
                    case 1:
                        // Usage is reported only after a format is chosen, so cancelling the
                        // dialog reports nothing.
                        RWBBehaviorFactory.PluginInstance.PluginOwner.PluginUsed(ExtendsModel.GetMetricsSystemsCompositionDataString(model));
                        ExportDocumentEngine edge;
                        edge = new ExportDocumentEngine(model, this.project);
                        edge.ExportToWord(dialog.FileName);
                        break;
                    case 2:
                        RWBBehaviorFactory.PluginInstance.PluginOwner.PluginUsed(ExtendsModel.GetMetricsSystemsCompositionDataString(model));
                        ExportDocumentEngine edge1;
                        edge1 = new ExportDocumentEngine(model, this.project);
                        edge1.ExportToPDF(dialog.FileName);
                        break;
                    // Any other index leaves the file unwritten and reports nothing.
                    default:
                        break;
                }

            }
        }

        
        /// <summary>
        /// Print file
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="The plugin catches all exceptions thrown to avoid crashing the plugin container")]
        public void Print()
        {
            RWBBehaviorFactory.PluginInstance.PluginOwner.PluginUsed(ExtendsModel.GetMetricsSystemsCompositionDataString(model));
            // The boolean result is ignored, so a failed metric log does not stop the preview.
            LogReportGeneratedMetric();

            ExportDocumentEngine edge;
            Aspose.Words.Document document = null;
            edge = new ExportDocumentEngine(model, this.project);
            document = edge.BuildDocument();

            // No file is written here; the built document goes straight to the print preview under
            // the title "Requirement Workbench".
            AsposeWordsUtil.Instance.ShowPrintPreview(document, "Requirement Workbench");
        }

        /// <summary>
        /// Logs a ReportGeneratedMetric to the plugin feature log
        /// </summary>
        /// <returns>True if logging successful, false if an exception occured</returns>
        private bool LogReportGeneratedMetric()
        {
            // The metric carries two flags, set when any storage system is imported and when any
            // is C-mode. For example, one imported system among three gives true for the first
            // flag.
            return ReportGeneratedMetric.Log(ReportGeneratedMetric.ReportType.RequirementRequestForm, model.StorageSystems.Any(s => s.IsImported), model.StorageSystems.Any(s => s.IsCMode), ExtendsModel.GetProductLinesString(model), Resources.RequirementsWorkbenchPluginId);
        }

        #endregion
    }
}
