/*
 * Holds the inputs for a presentation export and lets the user pick a target file through a save
 * dialog. When the user confirms, ExportDataToFile builds an ExportPPTEngine from the stored
 * inputs and two fixed template file names. It also records the chosen path and format in FileName
 * and FileType. These three properties are the method's only output; if the dialog is cancelled
 * they keep their earlier values, which start as null and the default.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    public class ExportDataToPPT
    {
        private EnvironmentalCalculator environmentalSummaryViewModel;
        private ScenarioModel scenarioModel;
        private List<string> softwareList;
        private string serviceList;
        private List<CabinetPlaceholder> cabinets;

        /// <summary>
        /// The lists and other inputs are kept as references, without copying or checking.
        /// </summary>
        public ExportDataToPPT(EnvironmentalCalculator environmentalSummaryViewModel, ScenarioModel sm, List<string> softwareList, string serviceList, List<CabinetPlaceholder> cab)
        {
            this.environmentalSummaryViewModel = environmentalSummaryViewModel;
            this.scenarioModel = sm;
            this.cabinets = cab;
            this.softwareList = softwareList;
            this.serviceList = serviceList;
        }
        #region Properties
        public string FileName { get; private set; }
        public FileType FileType { get; private set; }
        public ExportPPTEngine Engine { get; private set; }
        #endregion

        #region Public Methodss

        /// <summary>
        /// Export the PPT
        /// </summary>
        public void ExportDataToFile()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Export to File...";
            sfd.Filter = "Powerpoint Presentation 97-2004 (*.ppt)|*.ppt|PDF (*.pdf)|*.pdf";
            // ShowDialog returns a nullable bool here, so both false and null count as a cancel.
            if (sfd.ShowDialog() == true)
            {
                // FilterIndex is 1-based and follows the order of the filter string: 1 is .ppt and
                // 2 is .pdf.
                switch (sfd.FilterIndex)
                {
                    case 1:
                        Engine = new ExportPPTEngine(environmentalSummaryViewModel, scenarioModel, softwareList, serviceList, cabinets, @"TestTemplate.ppt", @"PPTResource.ppt");
                        this.FileName = sfd.FileName;
                        this.FileType = FileType.PPT;
                        break;
                    case 2:
                        // The engine gets the same arguments for PDF as for PPT; only FileType
                        // differs.
                        Engine = new ExportPPTEngine(environmentalSummaryViewModel, scenarioModel, softwareList, serviceList, cabinets, @"TestTemplate.ppt", @"PPTResource.ppt");
                        this.FileName = sfd.FileName;
                        this.FileType = FileType.PDF;
                        break;
                    // Any other index returns without setting the properties.
                    default:
                        return;
                }
            }
        }
        #endregion
    }
}
