using GaldaLor.Synergy.Core.ModelSupport.Tabular;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.Util;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace GaldaLor.Synergy.Reports.BOMOutput
{
    /// <summary>
    /// Generates BOM output for the given model
    /// </summary>
    public class BOMOutputEngine
    {
        ScenarioModel scenarioModel;
        string folderPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="BOMOutputEngine"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="folderPath">The folder path.</param>
        public BOMOutputEngine(ScenarioModel model, string folderPath)
        {
            this.scenarioModel = model;
            this.folderPath = folderPath;
        }

        /// <summary>
        /// generates the BOM report.
        /// </summary>
        /// <returns></returns>
        public bool Generate()
        {
            // The metric is logged before the file is written, so it is recorded even if writing
            // fails.
            LogReportGeneratedMetric();
            try
            {
                GenerateBOMOutput();
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Generates the BOM output.
        /// </summary>
        private void GenerateBOMOutput()
        {
            string partlistFileName = Path.Combine(this.folderPath, "PartsList" + ".txt");
            // Any old list is removed first, so a stale file never survives a run that produces
            // nothing.
            this.DeleteFileIfAlreadyExist(partlistFileName);
            using (StreamWriter writer = new StreamWriter(partlistFileName))
            {
                string stringContainingPartList = GenerateBOMString(this.scenarioModel);
                // WriteLine adds a line break, so the file length is above zero even when the list
                // text is empty.
                writer.WriteLine(stringContainingPartList);
            }
            // A file with no bytes is deleted, leaving no parts list at all.
            this.DeleteEmptyFile(partlistFileName);
        }

        /// <summary>
        /// Deletes the file if already exist.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void DeleteFileIfAlreadyExist(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Deletes the empty file if there are no parts in it.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void DeleteEmptyFile(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Length == 0)
            {
                this.DeleteFileIfAlreadyExist(fileName);
            }
        }

        private bool LogReportGeneratedMetric()
        {
            return Reports.Util.Util.LogReportGenerated(Metrics.ReportGeneratedMetric.ReportType.BOMReport, this.scenarioModel, "com.example.SynergyApp");
        }

        /// <summary>
        /// Generates BOM string for the given Model
        /// </summary>
        /// <param name="model">Model for which BOM output is needed.</param>
        /// <returns></returns>
        public static string GenerateBOMString(ScenarioModel model)
        {
            StringBuilder bomOutputString = new StringBuilder();
            bomOutputString.AppendLine(AutoTabulate.ConvertToTSV(model.StorageSystems, true));
            // Only switches not tied to a storage system are listed separately; the others are
            // part of their storage system rows.
            var switches = model.Switches.Where(s => s.StorageSystem == null);
            if (switches.Count() > 0)
            {
                bomOutputString.AppendLine(string.Empty);
                bomOutputString.AppendLine("==================================================================");
                // The false flag is passed for the switch table, where the storage system table
                // gets true.
                bomOutputString.AppendLine(AutoTabulate.ConvertToTSV(switches, false));
            }
            return bomOutputString.ToString();
        }
    }
}
