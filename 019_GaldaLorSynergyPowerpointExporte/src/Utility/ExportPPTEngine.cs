/*
 * Builds a storage-plan presentation by loading a template deck and a resource deck and filling
 * the template with power tables, a rack drawing, document properties, placeholder values and one
 * bill-of-materials slide per storage system. Callers resolve and check the template paths, call
 * LoadPPT to fill the shared pres and resource fields, then run the generators and CopySummaries,
 * and finally save through an export method. Placeholder text is collected in a dictionary and
 * applied to the whole deck in one pass. Every export call also logs a usage metric describing the
 * scenario's storage systems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;
using System.Text;
using System.Reflection;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using System.IO;

using GaldaLor.Synergy.Common;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using DataprotectionPlugin;
using GaldaLor.Synergy.Metrics;
using static GaldaLor.Synergy.Metrics.ReportGeneratedMetric;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    public class ExportPPTEngine
    {
        private EnvironmentalCalculator environmentalData;
        private ScenarioModel scenarioModel;
        private List<String> softwareList;
        private string serviceList;
        private List<CabinetPlaceholder> cabinets;
        private string templateFileName;
        private string resourceFileName;
        private AsposeSlidesUtil util;
        /// <summary>
        /// Maps placeholder tokens such as "&lt;_ProjectName&gt;" to their values; it is never
        /// cleared, so CopySummaries can run only once per engine, because a second Dictionary.Add
        /// of the same key throws.
        /// </summary>
        private Dictionary<string, string> dict;
        /// <summary>
        /// The deck being filled and saved; it stays null until LoadPPT runs, so every generator
        /// and export method depends on LoadPPT being called first.
        /// </summary>
        private Presentation pres;
        /// <summary>
        /// Deck of reusable shapes that the drawing factory copies from; it is never saved.
        /// </summary>
        private Presentation resource;

        public ExportPPTEngine(EnvironmentalCalculator environmentalData, ScenarioModel sm, List<string> software, string service, List<CabinetPlaceholder> cabinets, string templateFileName, string resourceFileName)
        {
            this.environmentalData = environmentalData;
            this.scenarioModel = sm;
            this.softwareList = software;
            this.serviceList = service;
            this.cabinets = cabinets;
            this.util = AsposeSlidesUtil.Instance;
            this.dict = new Dictionary<string, string>();
            // Paths are resolved once here, so CheckTemplatesExist and LoadPPT both see the same
            // absolute files.
            this.templateFileName = GetFullTemplatePath(templateFileName);
            this.resourceFileName = GetFullTemplatePath(resourceFileName);
        }

        private string GetFullTemplatePath(string filename)
        {
            // EscapedCodeBase is a URI, so going through Uri.LocalPath turns escapes such as %20
            // back into a usable file path, e.g. the templates folder becomes the assembly's
            // directory plus "DocumentTemplates".
            Uri uri = new Uri(this.GetType().Assembly.EscapedCodeBase);
            string strTemplateFolder = System.IO.Path.GetDirectoryName(uri.LocalPath);
            string strTemplateSubDirFolder = System.IO.Path.Combine(strTemplateFolder, "DocumentTemplates");
            return System.IO.Path.Combine(strTemplateSubDirFolder, filename);

        }

        /// <summary>
        /// Both files must exist; callers can use this before LoadPPT to avoid loading a missing
        /// deck.
        /// </summary>
        public bool CheckTemplatesExist()
        {
            return File.Exists(templateFileName) && File.Exists(resourceFileName);
        }

        public Presentation BuildPresentation()
        {
            Presentation presTemp = new Presentation(templateFileName);
            Presentation resourceTemp = new Presentation(resourceFileName);
            this.pres = presTemp;
            this.resource = resourceTemp;

            // These generators work on the pres and resource fields set above.
            GeneratePowerConsumptionTables();
            GenerateDrawingConcept();

            CopySummaries();

            return presTemp;

        }

        public void LoadPPT()
        {
            this.pres = new Presentation(templateFileName);
            this.resource = new Presentation(resourceFileName);
        }

        /// <summary>
        /// Document properties and placeholder values are gathered first so that
        /// SetPresentationVariables can apply the complete dictionary to the deck in one pass.
        /// </summary>
        public void CopySummaries()
        {

            AddDocumentProperties();
            CopyEnvironmentalSummary();
            CopyBOM();
            

            util.SetPresentationVariables(pres, dict);
        }

        public void GeneratePowerConsumptionTables()
        {
            PowerConsumptionTableFactory factory = new PowerConsumptionTableFactory(environmentalData, scenarioModel, cabinets);
            factory.GeneratePowerConsumptionTable(pres);
        }

        public void GenerateDrawingConcept()
        {
            PPTDrawingConceptFactory factory = new PPTDrawingConceptFactory(scenarioModel, resource);
            factory.CreateDrawing(pres);
        }

        private void AddDocumentProperties()
        {
            // The author is the login of the current Synergy user, and the version string in
            // Comments comes from the running Synergy assembly.
            pres.DocumentProperties.Author = SynergyUserCredentials.Instance.UserInfo.Login;
            pres.DocumentProperties.Company = "GaldaLor";
            pres.DocumentProperties.Category = String.Empty;
            pres.DocumentProperties.Subject = "Name of Report";
            pres.DocumentProperties.Comments = String.Format("Autogenerated PowerPoint from GaldaLor Synergy {0}", AssemblyUtil.Instance.GetSynergyVersion());
            pres.DocumentProperties.CreatedTime = DateTime.Now;
            pres.DocumentProperties.LastSavedTime = DateTime.Now;
            pres.DocumentProperties.Title = String.Format("PowerPoint for Scenario {0}", environmentalData.Scenario.Name);
        }

        private void CopyEnvironmentalSummary()
        {
            // Null or empty names become String.Empty, so the dictionary always receives a
            // non-null value for each token.
            string sProjName = (string.IsNullOrEmpty(environmentalData.Project.Name)) ? String.Empty : environmentalData.Project.Name;
            string sScenName = (string.IsNullOrEmpty(environmentalData.Scenario.Name)) ? String.Empty : environmentalData.Scenario.Name;
            string sCustomerName = (string.IsNullOrEmpty(environmentalData.Project.CustomerName)) ? String.Empty : environmentalData.Project.CustomerName;
            dict.Add("<_ProjectName>", sProjName);
            dict.Add("<_ScenarioName>", sScenName);
            dict.Add("<_CustomerName>", sCustomerName);
            // The long date format follows the current culture, so the rendered date differs
            // between machines.
            dict.Add("<_DateGenerated>", DateTime.Now.ToLongDateString());
            dict.Add("<_LineVoltage>", environmentalData.LineVoltage.ToString()); 
            dict.Add("<_ResultType>", environmentalData.ResultType);
            dict.Add("<_ResultUnit>", environmentalData.ResultUnit);

        }

        private void CopyBOM()
        {

            // Slide at position 2 is the template; each iteration inserts a clone at startLoc and
            // reads it back there, which pushes the template one position down, e.g. with two
            // systems the clones sit at 2 and 3 and the template ends at 4.
            ISlide holdingSlide = null;
            //each system is cloned from the template slide at this position
            int startLoc = 2;

            // for every system, we need to display the information.
            // delete the unused slides after
            foreach (StorageSystem ss in this.scenarioModel.StorageSystems)
            {
                // Cloning the slide currently at startLoc always copies the untouched template,
                // because the previous clones sit before it.
                pres.CloneSlide(pres.GetSlideByPosition(startLoc), startLoc);
                holdingSlide = pres.GetSlideByPosition(startLoc);
                // local variables
                ITextFrame frame;
                int j;

                // Appends the platform model to the existing first run of title text, e.g. a title
                // "BOM" becomes "BOM for" followed by the model; further formatting runs are left
                // as they are.
                frame = util.FindShape(holdingSlide, "BOM_Title").TextFrame;
                ((Paragraphs)frame.Paragraphs).First().Portions[0].Text = String.Format("{0} for {1}", ((Paragraphs)(frame.Paragraphs)).First().Portions[0].Text, ss.BoundPlatformIfKnown.PlatformModel);
                frame = util.FindShape(holdingSlide, "BOM_Body").TextFrame;
                for (j = 0; j < ((Paragraphs)frame.Paragraphs).Count; j++)
                {


                    // A paragraph is matched only when its whole text equals a token, and only its
                    // first run is replaced, so a token split across runs or surrounded by other
                    // text is left unchanged.
                    string str = ((Paragraphs)frame.Paragraphs)[j].Text;
                    switch (str)
                    {
                        case "<_HardwareInfo>":
                            ((Paragraphs)frame.Paragraphs)[j].Portions[0].Text = this.SetHardwareInfo(ss);
                            break;
                        case "<_SoftwareInfo>":
                            ((Paragraphs)frame.Paragraphs)[j].Portions[0].Text = this.SetSoftwareInfo(ss);
                            break;
                        case "<_ServiceInfo>":
                            ((Paragraphs)frame.Paragraphs)[j].Portions[0].Text = this.SetServiceInfo();
                            break;
                        case "<_ControllerHostName>":
                            // The code requires at least one controller; with two, both names are
                            // joined by a slash, e.g. "BOM for A/B".
                            if (ss.HasTwoControllers)
                            {
                                ((Paragraphs)frame.Paragraphs)[j].Portions[0].Text = string.Format("BOM for {0}/{1}"
                                    , ss.Controllers.ElementAt(0).Name
                                    , ss.Controllers.ElementAt(1).Name);
                            }
                            else
                            {
                                ((Paragraphs)frame.Paragraphs)[j].Portions[0].Text = String.Format("BOM for {0}", ss.Controllers.ElementAt(0).Name);
                            }
                            break;
                        default:
                            break;
                    }

                }

                startLoc++;
            }

            // After the loop the template sits at startLoc and is removed; with no storage systems
            // the loop never runs and the template at position 2 itself is removed.
            pres.Slides.Remove(pres.GetSlideByPosition(startLoc));
        }

        private string SetHardwareInfo(StorageSystem ss)
        {

            string strHWData = string.Empty;
            // The first line is the controller model, followed by the shelf summary lines from
            // CollapseShelf.
            strHWData = String.Format("Controller: {0}\n{1}", ss.BoundPlatformIfKnown.PlatformModel, CollapseShelf(ss));
            return strHWData;
        }

        private string CollapseShelf(StorageSystem ss)
        {
            System.Text.StringBuilder br = new StringBuilder();
            int totalShelfCount = 0;
            int totalDriveCount = 0;
            int shelfDrivecount = 0;

            //contains shelfname - x drives
            Dictionary<string, int> shelfList = new Dictionary<string, int>();
            // Groups shelves by a text description built from each shelf's first drive, so shelves
            // with identical model, capacity, type and speed are counted together; shelves with no
            // drives are skipped.
            foreach (Shelf ssshelf in ss.Shelves.ToList())
            {
                if (ssshelf.Drives.Any())
                {
                    PhysicalDrive drive = ssshelf.Drives.ToList().ElementAt(0);
                    // A speed is shown only for FC and SAS drives, formatted without decimals,
                    // e.g. a DriveSpeed of 15 gives "15k RPM"; other types get an empty speed.
                    string speed = (drive.PhysicalModelIfKnown.DriveType.ToString() == "FC" || drive.PhysicalModelIfKnown.DriveType.ToString() == "SAS") ? String.Format("{0:F0}k RPM", drive.PhysicalModelIfKnown.DriveSpeed) : string.Empty;
                    // The raw marketing capacity is cast to int, so fractional gigabytes are
                    // truncated, e.g. 599.9 becomes 599GB.
                    string strToAdd = String.Format("{0} {1}GB {2} {3}\n", ssshelf.ShelfModelIfKnown.ShelfName.ToString(), (int)drive.CapacitySummary.RawMarketingCapacity, drive.PhysicalModelIfKnown.DriveType, speed);
                    // Counts the drives actually installed in each shelf, which feeds the Total
                    // Disks line.
                    shelfDrivecount += ssshelf.Drives.Count;
                    totalDriveCount += ssshelf.ShelfModelIfKnown.DriveSlotCount;

                    if (shelfList.ContainsKey(strToAdd))
                        shelfList[strToAdd]++;
                    else
                        shelfList.Add(strToAdd, 1);
                }

            }

            foreach (KeyValuePair<string, int> kvp in shelfList)
            {
                // Each group becomes a tab-indented line with its shelf count in parentheses, e.g.
                // two matching shelves give "(2) - " followed by the shared description.
                br.AppendFormat("\t ({0}) - {1}", kvp.Value, kvp.Key);
                totalShelfCount += kvp.Value;
            }

            br.AppendFormat("\tTotal Disks: {0}", shelfDrivecount);

            return br.ToString();
        }

        private string SetSoftwareInfo(StorageSystem ss)
        {
            string strSWData = string.Empty;
            System.Text.StringBuilder sbr = new StringBuilder();
            // The first line names the operating system type and version of the bound platform;
            // the same software list from the constructor is then listed for every storage system.
            sbr.AppendFormat("{0} {1}\n", ss.BoundPlatformIfKnown.CachedOperatingSystemRelease.OperatingSystemFamilyRow.OSTypeName, ss.BoundPlatformIfKnown.CachedOperatingSystemRelease.OntapVersionNumber);
            foreach (string sw in this.softwareList)
            {
                sbr.AppendFormat("{0}\n", sw);
            }
            return sbr.ToString();

        }

        private string SetServiceInfo()
        {
            string strSVData = string.Empty;
            // The same service string is used for every storage system, with a trailing newline
            // added.
            strSVData = string.Format("{0}\n", this.serviceList);
            return strSVData;
        }

        public void ExportToPPT(string strFilename)
        {
            // The metric is logged before the lock check, so it is recorded even when the method
            // returns without writing.
            LogReportGeneratedMetric();

            if (File.Exists(strFilename))
            {
                // If the target file exists and is locked, the export returns silently and the
                // existing file is left in place.
                if (Common.Utility.Util.IsFileLocked(strFilename, true))
                {
                    return;
                }
            }
            this.pres.Write(strFilename);
        }

        public void ExportToPPTX(string strFilename)
        {
            
            LogReportGeneratedMetric();

            if (File.Exists(strFilename))
            {
                Common.Utility.Util.IsFileLocked(strFilename, true);

            }
        }

        public void ExportToPDF(string strFilename)
        {
            LogReportGeneratedMetric();

            if (File.Exists(strFilename))
            {
                if (Common.Utility.Util.IsFileLocked(strFilename, true))
                {
                    return;
                }
            }
            // PDF output uses JPEG quality 90, renders metafiles as PNG, compresses text with
            // Flate and targets PDF 1.5 compliance.
            var option = new Aspose.Slides.Export.PdfOptions();
            option.JpegQuality = 90;
            option.SaveMetafilesAsPng = true;
            option.TextCompression = Aspose.Slides.Export.PdfTextCompression.Flate;
            option.Compliance = Aspose.Slides.Export.PdfCompliance.Pdf15;
            this.pres.Save(strFilename, Aspose.Slides.Export.SaveFormat.Pdf, option);
        }

        private Boolean LogReportGeneratedMetric()
        {
            var ss = scenarioModel.StorageSystems;

            // Each flag is true when at least one system matches, so a scenario that mixes both
            // kinds sets both flags of a pair.
            bool metricsClassicDataprotection = ss.Any(s => !s.IsCMode);
            bool metricsCdot = ss.Any(s => s.IsCMode);
            bool metricsIsImported = ss.Any(s => s.IsImported);
            bool metricsIsGenerated = ss.Any(s => !s.IsImported);
            var productLine = ss.GetProductLinesString();

            // Returns the result of ReportGeneratedMetric.Log, which the export methods ignore.
            return ReportGeneratedMetric.Log(
                ReportType.DataProtection, 
                metricsClassicDataprotection, 
                metricsCdot, 
                metricsIsImported, 
                metricsIsGenerated, 
                productLine, 
                "com.galdalor.pelnevan.synergy.SynergyApp"
            );
        }
    }

}
